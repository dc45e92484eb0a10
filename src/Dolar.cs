/*
 * Adds money once while the player stays inside, then destroys itself.
 */
using UnityEngine;

public class Dolar : MonoBehaviour {

	bool taken;

	void OnTriggerStay2D(Collider2D coll){
		if (coll.gameObject.tag == "Player" && !taken) {			
			taken = true;
			UILogik.instance.AddMoney();
			Destroy(this.gameObject);
		}
	}
}
