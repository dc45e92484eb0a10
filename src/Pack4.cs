using UnityEngine;
using UnityEngine.UI;

public class Pack4 : MonoBehaviour {
	public GameObject Level, BackGround;	
	// окно с уровнями и окно с фоном, которые показывают что пак закрыт
	public Text Zoloto;		
	private int sumaZoloto;
	public AudioClip Buy;
	public AudioClip Block;
	private int money;
	private Text Money;

	void Start () {
		Money = GameObject.Find ("TextMoney").GetComponent<Text>();
		money = SPlayerPrefs.GetInt ("Money");
		Money.text = money - RebonsPlay.key + string.Empty;
		if (SPlayerPrefs.GetInt ("Pack4") == 1) {	//если куплен, то окно с уровнями виден, а с фоном - нет
			Level.SetActive (true);
			BackGround.SetActive (false);
		}

		// Only normal-difficulty medals are read, whatever difficulty is selected, and the single
		// "Pack4" flag serves both.
		for (int i = 0; i < 60; i++) {		//считаем сколько пройдено всех уровней
			if (SPlayerPrefs.GetInt ("MedalLevel " + (i + 1)) == 3)
				sumaZoloto++;
		}

		Zoloto.text = sumaZoloto + "/55";		// писать сколько осталось до открытия пака
		// Needs 55 gold medals; this reruns on every Start while the count holds.
		if (sumaZoloto >= 55) {				//если уровни пройдены, то само окно открывается
			OpenPack ();
		}
	}

	private void OpenPack(){
		SPlayerPrefs.SetInt ("Pack4", 1);
		Level.SetActive (true);
		BackGround.SetActive (false);
	}

	public void ButtonOpenPack(Text Price){	//когда нажимаем кнопку покупки пака, то передаем цену пака из описания (Price)
		int price = int.Parse (Price.text);
		money = SPlayerPrefs.GetInt ("Money");
		if (money - RebonsPlay.key >= price) {	//если хватает денег на покачку
			AudioManager.instance.EfectSound (Buy);	// звук игрового автомата
			money -= price;							// отнимаем цену пака из денег
			SPlayerPrefs.SetInt ("Money", money);	//  записываем сколько осталось денег
			Money.text = money - RebonsPlay.key + string.Empty;
			// Buying this pack logs no event and grants no achievement.
			OpenPack ();
		} else {
			AudioManager.instance.EfectSound (Block);
			GameObject.Find ("Vkladka").GetComponent<Vkladka> ().Shop ();
		}
	}
}
