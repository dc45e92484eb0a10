using UnityEngine;

public class Tutorial : MonoBehaviour {

	public int tutori; // попытки до подсказки
	public int starUdar; // сколько врагов еще должна разбить звезда
	public GameObject hint; // окно подсказки

	public void Tutor (bool show) {
		hint.SetActive (show && tutori <= 0); // показываем, когда попытки кончились
	}
}
