using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour {

	public Text fps; // вывод значения фпс
	public int sec; // задержка

	void Update () {
		sec++;
		if (sec >= 50){
			fps.text = Mathf.Round(1/Time.deltaTime) +string.Empty; // расчет значения фпс
			sec = 0;
		}
	}
}
