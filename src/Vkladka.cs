using UnityEngine;

public class Vkladka : MonoBehaviour {

	public GameObject AdsDialog, ShopDialog; // окно закрытого уровня и окно магазина
	int level; // уровень, который открываем за видео

	public void Ads (int level) {
		this.level = level;
		AdsDialog.SetActive (true);
	}

	public void Shop () {
		ShopDialog.SetActive (true);
	}

	public void View () { // кнопка "Смотреть"
		if (RebonsPlay.instance.isLoadAd ()) {
			RebonsPlay.instance.AdsFortune ();
			UILogik.SetLevelWin (level - 1);
			Application.LoadLevel ("Level " + level);
		} else {
			RebonsPlay.instance.Error ();
		}
	}

	public void Get () { // кнопка "Получить"
		RebonsPlay.instance.LoadLevelFade ("Shop3");
	}

	public void Close () {
		AdsDialog.SetActive (false);
		ShopDialog.SetActive (false);
	}
}
