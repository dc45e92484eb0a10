using UnityEngine;
using UnityEngine.UI;

public class Pack1 : MonoBehaviour {
	public GameObject Level, BackGround;
	// окно с уровнями и окно с фоном, которые показывают что пак закрыт
	private int money;
	private Text Money;

	void Start () {
		Money = GameObject.Find ("TextMoney").GetComponent<Text>();
		money = SPlayerPrefs.GetInt ("Money");
		// Shown coins are the stored value minus RebonsPlay.key. The stored value keeps the
		// offset.
		Money.text = money - RebonsPlay.key + string.Empty;
		if (SPlayerPrefs.GetInt ("Pack1") == 1) {
			Level.SetActive (true);
			BackGround.SetActive (false);
		}
	}

	public void OpenPack(){
		SPlayerPrefs.SetInt ("Pack1", 1);
		Level.SetActive (true);
		BackGround.SetActive (false);
	}
}
