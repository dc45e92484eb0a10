/*
 * Finishes the level through the UI object when the player enters.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Player") {
			GameObject.Find ("UI").GetComponent<UILogik> ().Finish ();
		}
	}
}
