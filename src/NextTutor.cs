/*
 * Calls the UI Tutorial's Tutor(false) on each physics step while anything stays inside.
 */
using UnityEngine;

public class NextTutor : MonoBehaviour {

	void OnTriggerStay2D(Collider2D coll){ // стоповый кран обучения
		Tutorial tut = GameObject.Find ("UI").GetComponent<Tutorial> ();
		tut.Tutor (false);
	}
}
