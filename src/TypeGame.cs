/*
 * Difficulty picker. Start highlights the saved choice, and each button handler stores its value,
 * plays a click and fades to Select Level.
 */
using UnityEngine;
using UnityEngine.UI;

public class TypeGame : MonoBehaviour {
	int difficulty;
	public AudioClip click;
	public Image easyImage;
	public Image hardImage;
	public Text easyText;
	public Text hardText;
	void Start () {
		difficulty = SPlayerPrefs.GetInt ("Difficulty");

		// A stored 0 means hard and any other value easy. The selected button is drawn white with
		// black text.
		if (difficulty == 0) {
			hardImage.color=Color.white;
			hardText.color=Color.black;
			
			easyImage.color=Color.black;
			easyText.color=Color.white;
		
		}
		else {
			hardImage.color=Color.black;
			hardText.color=Color.white;
			
			easyImage.color=Color.white;
			easyText.color=Color.black;
			
		}
	}
	public void Easy () {
		// Writes 1, which Start reads back as easy.
		SPlayerPrefs.SetInt ("Difficulty", 1);
		AudioManager.instance.EfectSound(click);
		RebonsPlay.instance.LoadLevelFade ("Select Level");
	}
	public void Hard () {
		// Writes 0, which Start reads back as hard.
		SPlayerPrefs.SetInt ("Difficulty", 0);
		AudioManager.instance.EfectSound(click);
		RebonsPlay.instance.LoadLevelFade ("Select Level");
	}
}
