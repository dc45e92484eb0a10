/*
 * Plays two one-shot sounds through one AudioSource and loads the Menu scene when called.
 */
using UnityEngine;

public class Loader : MonoBehaviour {
	public AudioClip red; // sound
	public AudioClip rebons; // sound
	public AudioSource AL;//аудио
	void Load(){
		Application.LoadLevel("Menu"); 
	}
	void Red(){
		AL.PlayOneShot(red);//воспроизвести
	}
	void Enabled(){
		AL.PlayOneShot(rebons);//воспроизвести
	}
}
