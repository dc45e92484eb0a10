using UnityEngine;

public class Port1 : MonoBehaviour {
	public Transform Out1;	// порт телепортации 1
	public Transform port2;	// 2 порт
	private Vector2 dir;
	private Vector2 velo;
	public AudioClip teleport;
	private Transform Camera;

	void Start () {
		// The exit direction points from the other portal toward this portal's exit.
		dir = Out1.position - port2.position;
		dir.Normalize ();	// направление движения из-за второго порта (направление в первый порт)
		Camera = GameObject.Find ("Main Camera").GetComponent<Transform> ();
	}

	void OnTriggerEnter2D(Collider2D coll){	// проигрывается при наступлении в область телепорта (триггера)
		if (coll.gameObject.tag == "Player") {
			AudioManager.instance.EfectSound (teleport);	// проигрывание звука телепорта
			// The camera jumps to the exit instead of smoothing across the gap.
			Camera.position = Out1.position;	// координаты камеры = координатам выхода из портала
			velo = new Vector2 (Mathf.Abs (coll.GetComponent<Rigidbody2D> ().velocity.x), Mathf.Abs (coll.GetComponent<Rigidbody2D> ().velocity.y));
			coll.transform.position = new Vector3 (Out1.position.x, Out1.position.y, coll.transform.position.z);
			// Both axes take the larger speed, then follow dir: velocity (3,-5) with dir (0.6,0.8)
			// leaves at (3,4).
			if (velo.x >= velo.y) {		// выравнивание скорости по х и по у
				velo.y = velo.x;
			} else {
				velo.x = velo.y;
			}
			coll.GetComponent<Rigidbody2D> ().velocity = new Vector2 (velo.x * dir.x, velo.y * dir.y);	// задаем скорости в определнном порядке
		}
	}
		
}
