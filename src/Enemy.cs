/*
 * Reports every trigger entry, by any collider, to the tutorial.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D coll){		
		Tutorial1.instance.Enemy();
	}
}
