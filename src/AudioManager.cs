using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static AudioManager instance;
	AudioSource source; // источник звука на этом объекте

	void Awake () {
		if (instance != null) { // уже есть с прошлой сцены
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		source = GetComponent<AudioSource> ();
	}

	public void EfectSound (AudioClip clip) {
		source.PlayOneShot (clip);
	}
}
