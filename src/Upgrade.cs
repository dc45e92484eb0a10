/*
 * Runs two shop upgrades, star and tri, each with three steps whose bought levels persist in
 * SPlayerPrefs. Start fills the price tables and calls Set, which rebuilds the level pips, the
 * localized titles and the price text from the saved levels. Each purchase handler checks the
 * balance net of RebonsPlay.key. On success it deducts the price, saves the level and money,
 * refreshes the shop and logs an event; otherwise it reports a lack of funds. Both handlers end by
 * calling Set.
 */
using UnityEngine;
using UnityEngine.UI;


public class Upgrade : MonoBehaviour {

	/// <summary>
	/// Holds the price of the next step, indexed by the level already owned, e.g. owning level 1
	/// means reaching level 2 costs 1000.
	/// </summary>
	int[] priceStar= new int[3];
	int[] priceTri= new int[3];
	int levelStar;
	int levelTri;
	int money;
	int type;
	public Color noColor;
	public Color yesColor;
	public Text priceTextStar;
	public Text titleStar;
	public Text priceTextTri;
	public Text titleTri;
	public GameObject StarBut;
	public GameObject TriBut;
	public Image[] starImage;
	public Image[] triImage;
	public AudioClip Buy;
	public Shop shop;
	
	void Start () {
		priceStar [0] = 500;
		priceStar [1] = 1000;
		priceStar [2] = 1500;

		priceTri [0] = 500;
		priceTri [1] = 1000;
		priceTri [2] = 1500;

		Set ();
	}
	
	void Set () {
		levelStar =  SPlayerPrefs.GetInt("LevelStar");
		levelTri =  SPlayerPrefs.GetInt("LevelTri");
	
		// Lights the pips below the saved level, e.g. level 2 gives images 0 and 1 yesColor and
		// image 2 noColor.
		for (int i=0; i<3; i++) {

			if (i<levelStar)
				starImage[i].color=yesColor;
			else starImage[i].color=noColor;

			if (i<levelTri)
				triImage[i].color=yesColor;
			else triImage[i].color=noColor;
	
			}

		// At level 3 the button is hidden, which also keeps priceStar[levelStar] from being read
		// past its last index.
		if (levelStar<3) {
			StarBut.SetActive(true);
			switch (Application.systemLanguage) {
				case SystemLanguage.Belarusian:
				case SystemLanguage.Russian:
					titleStar.text="+1 жизнь";
					break;
				case SystemLanguage.Ukrainian:
					titleStar.text="+1 життя";
					break;
				default:
					titleStar.text="+1 life";
					break;
			}
			priceTextStar.text=priceStar[levelStar]+string.Empty;
		}
		else {
			StarBut.SetActive(false);
			titleStar.text=string.Empty;
		}

		if (levelTri<3) {
			TriBut.SetActive(true);
			switch (Application.systemLanguage) {
				case SystemLanguage.Belarusian:
				case SystemLanguage.Russian:
					titleTri.text="+1 копия";
					break;
				case SystemLanguage.Ukrainian:
					titleTri.text="+1 копія";
					break;
				default:
					titleTri.text="+1 copy";
					break;
			}
			priceTextTri.text=priceTri[levelTri]+string.Empty;
		}
		else {
			TriBut.SetActive(false);
			titleTri.text=string.Empty;
		}

	}

	public void UpgradeStar () {
		money=SPlayerPrefs.GetInt("Money");
		// The spendable balance is Money minus RebonsPlay.key. Only the price is deducted, so
		// the saved Money keeps that offset.
		if (money-RebonsPlay.key >= priceStar[levelStar]) {
			// Example: Money 1700 with key 200 leaves 1500 to spend, so at level 1 the price of
			// 1000 passes and Money becomes 700.
			money-=  priceStar[levelStar];
			levelStar++;
			SPlayerPrefs.SetInt("LevelStar" , levelStar);
			SPlayerPrefs.SetInt("Money" , money);

			shop.RefreshMoney();

			AudioManager.instance.EfectSound (Buy);
			// The final argument logs the spendable balance left after the purchase, not the
			// stored Money.
			RebonsPlay.instance.LogEvent("Upgrade Star", 
			                             "Upgrade: "+ levelStar,
			                             "Yes",
			                             money-RebonsPlay.key);
			
		}
		else {
			shop.NoMoney();
		}
		Set ();
	}

	public void UpgradeTri () {
		money=SPlayerPrefs.GetInt("Money");
		// Uses the same offset rule as UpgradeStar, checked against the tri price table.
		if (money-RebonsPlay.key >= priceTri[levelTri]) {
			money-=  priceTri[levelTri];
			levelTri++;
			SPlayerPrefs.SetInt("LevelTri" , levelTri);
			SPlayerPrefs.SetInt("Money" , money);
			
			shop.RefreshMoney();
			
			AudioManager.instance.EfectSound (Buy);
			RebonsPlay.instance.LogEvent("Upgrade Tri", 
			                             "Upgrade: "+ levelTri,
			                             "Yes",
			                             money-RebonsPlay.key);

		}
		else {
			shop.NoMoney();
		}

		Set ();
	}

}
