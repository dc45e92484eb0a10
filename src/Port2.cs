/*
 * Teleports a Player-tagged body from this trigger to Out2 and snaps the camera there too. The
 * exit velocity uses the larger speed component on both axes, scaled by the unit direction from
 * port1 to Out2.
 */
using UnityEngine;

public class Port2 : MonoBehaviour {
	public Transform Out2;
	public Transform port1;
	private Vector2 dir;
	private Vector2 velo;
	public AudioClip teleport;
	private Transform Camera;

	void Start () {
		dir = Out2.position - port1.position;
		dir.Normalize ();
		Camera = GameObject.Find ("Main Camera").GetComponent<Transform> ();
	}

	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "Player") {
			AudioManager.instance.EfectSound (teleport);
			Camera.position = Out2.position;
			velo = new Vector2 (Mathf.Abs (coll.GetComponent<Rigidbody2D> ().velocity.x), Mathf.Abs (coll.GetComponent<Rigidbody2D> ().velocity.y));
			coll.transform.position = new Vector3 (Out2.position.x, Out2.position.y, coll.transform.position.z);
			// Example: velocity (-3, 1) becomes (3, 3), and with dir (0.6, 0.8) the exit velocity
			// is (1.8, 2.4).
			if (velo.x >= velo.y) {
				velo.y = velo.x;
			} else {
				velo.x = velo.y;
			}
			coll.GetComponent<Rigidbody2D> ().velocity = new Vector2 (velo.x * dir.x, velo.y * dir.y);
		}
	}
}
