using UnityEngine;

public class Tutorial1 : MonoBehaviour {

	public static Tutorial1 instance;

	void Awake () {
		instance = this;
	}

	public void Enemy () { // конец обучения, когда звезда разбила всех врагов
		if (GetComponent<Tutorial> ().starUdar <= 0) {
			SPlayerPrefs.SetInt ("Tutorial1", 1);
			Application.LoadLevel ("Level 1");
		}
	}
}
