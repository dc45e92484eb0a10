using UnityEngine;

public class CameraBackground : MonoBehaviour {

	public int rand; // погода: 0 - ясно, 1 - дождь, 2 - снег

	void Awake () {
		rand = Random.Range (0, 3);
	}
}
