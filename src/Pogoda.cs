/*
 * Sets this sprite to Norm, Doz or Snow for CameraBackground rand values 0, 1 or 2; any other
 * value leaves it unchanged.
 */
using UnityEngine;

public class Pogoda : MonoBehaviour {

    public Sprite Doz, Snow, Norm;	//установка фона в зависимости от погоды

	void Start () {
		switch(GameObject.Find("Main Camera").GetComponent<CameraBackground>().rand){
		case 0: gameObject.GetComponent<SpriteRenderer>().sprite = Norm;break;
		case 1: gameObject.GetComponent<SpriteRenderer>().sprite = Doz;break;
		case 2: gameObject.GetComponent<SpriteRenderer>().sprite = Snow;break;
		}
	}
}
