using UnityEngine;
using UnityEngine.UI;

public class Pack2 : MonoBehaviour {
	public GameObject Level, BackGround;	
	// окно с уровнями и окно с фоном, которые показывают что пак закрыт
	public Text Zoloto;
	private int sumaZoloto;
	public AudioClip Buy;
	public AudioClip Block;
	private int money;
	private Text Money;
	private int difficulty;

	void Start () {
		Money = GameObject.Find ("TextMoney").GetComponent<Text>();
		money = SPlayerPrefs.GetInt ("Money");
		Money.text = money - RebonsPlay.key + string.Empty;
		difficulty = SPlayerPrefs.GetInt ("Difficulty");

		if (difficulty == 0) {//-----Нормальная сложность------
			// Counts gold medals (value 3) over levels 1–60, using the current difficulty's keys.
			for (int i = 0; i < 60; i++) {		//считаем сколько пройдено всех уровней
				if (SPlayerPrefs.GetInt ("MedalLevel " + (i + 1)) == 3)
					sumaZoloto++;
			}
			if (SPlayerPrefs.GetInt ("Pack2") == 1) {	//если куплен, то окно с уровнями виден, а с фоном - нет
				Level.SetActive (true);
				BackGround.SetActive (false);
			}
		} else {
			for (int i = 0; i < 60; i++) {
				if (SPlayerPrefs.GetInt ("MedalLevelEasy " + (i + 1)) == 3)
					sumaZoloto++;
			}
			if (SPlayerPrefs.GetInt ("Pack2Easy") == 1) {
				Level.SetActive (true);
				BackGround.SetActive (false);
			}
		}

		Zoloto.text = sumaZoloto + "/15";		// писать сколько осталось до открытия пака
		// This runs on every Start while the count is 15 or more, even if the pack flag is already
		// set.
		if (sumaZoloto >= 15) {				//если уровни пройдены, то само окно открывается и для достижения передаем номер награды
			OpenPack ();
			RebonsPlay.instance.LogEvent ("Open", "Pack 2", "Open", money - RebonsPlay.key);
		}
	}

	private void OpenPack(){
		RebonsPlay.instance.Achievement (3);
		if (difficulty == 0) 
			SPlayerPrefs.SetInt ("Pack2", 1);
		else
			SPlayerPrefs.SetInt ("Pack2Easy", 1);
		Level.SetActive (true);
		BackGround.SetActive (false);
	}

	/// <summary>
	/// Price.text must hold a plain integer, or int.Parse throws.
	/// </summary>
	public void ButtonOpenPack(Text Price){	//когда нажимаем кнопку покупки пака, то передаем цену пака из описания (Price)
		int price = int.Parse (Price.text);
		money = SPlayerPrefs.GetInt ("Money");
		// The check uses the shown balance, while the stored money keeps the offset. For example,
		// stored 150, key 50 and price 100 gives shown 100, which is affordable; stored becomes 50
		// and shown becomes 0.
		if (money - RebonsPlay.key >= price) {	//если хватает денег на покачку
			AudioManager.instance.EfectSound (Buy);	// звук игрового автомата
			money -= price;							// отнимаем цену пака из денег
			SPlayerPrefs.SetInt ("Money", money);	//  записываем сколько осталось денег
			Money.text = money - RebonsPlay.key + string.Empty;
			RebonsPlay.instance.LogEvent ("Buy", "Pack 2", "Buy", money - RebonsPlay.key);
			RebonsPlay.instance.Achievement (3);
			// A purchase unlocks both difficulties, unlike the gold-medal unlock, which sets only
			// the current one.
			SPlayerPrefs.SetInt ("Pack2", 1);
			SPlayerPrefs.SetInt ("Pack2Easy", 1);
			Level.SetActive (true);
			BackGround.SetActive (false);
		} else {
			AudioManager.instance.EfectSound (Block);
			GameObject.Find ("Vkladka").GetComponent<Vkladka> ().Shop ();
		}
	}
}
