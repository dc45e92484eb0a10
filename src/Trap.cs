/*
 * Releases the assigned Enemy body from kinematic when a Player-tagged collider enters.
 */
using UnityEngine;

public class Trap : MonoBehaviour {

	public Rigidbody2D Enemy;

	void OnTriggerEnter2D(Collider2D coll)
	{



		if (coll.gameObject.tag == "Player" && Enemy != null) {
			this.Enemy.isKinematic = false;
		}
	
	}
	
}
