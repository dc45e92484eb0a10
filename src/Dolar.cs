using UnityEngine;

public class Dolar : MonoBehaviour {

	void OnTriggerStay2D(Collider2D coll){
		if (coll.gameObject.tag == "Player") {			
			UILogik.instance.AddMoney();
			Destroy(this.gameObject);
		}
	}
}
