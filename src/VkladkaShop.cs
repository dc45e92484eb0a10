/*
 * Switches the shop tabs. Start localizes the three tab labels, and SelectVkladka shows the chosen
 * panel, hides the others and inverts the label and background colors of the chosen tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class VkladkaShop : MonoBehaviour {

	public GameObject[] Vkladka;
	public Image[] Vklad;
	public Text[] text;

	void Start () {
		switch (Application.systemLanguage) {
		case SystemLanguage.Ukrainian:
			text[0].text="Кристали";
			text[1].text="Скіни";
			text[2].text="Покращення";
			break;
		case SystemLanguage.Belarusian:
		case SystemLanguage.Russian:
			text[0].text="Кристаллы";
			text[1].text="Скины";
			text[2].text="Улучшения";
			break;
			default:
			text[0].text="Crystals";
			text[1].text="Skins";
			text[2].text="Upgrade";
			break;
		}

	}

	/// <summary>
	/// Vkladka, Vklad and text act as parallel arrays in which index i of each belongs to one tab.
	/// Start also needs text to hold at least three entries.
	/// </summary>
	public void SelectVkladka(GameObject Vkladk){
		for (int i=0; i<Vkladka.Length; i++) {
			if (Vkladk==Vkladka[i])  {
				text[i].color = new Color (0f, 0f, 0f, 1f);
				Vkladka[i].SetActive(true);
				Vklad[i].color=new Color(1, 1, 1);
			}
			else  {
				text[i].color = new Color (1f, 1f, 1f, 1f);
				Vkladka[i].SetActive(false);
				Vklad[i].color=new Color(0, 0, 0);
			}
		} 
	}
}
