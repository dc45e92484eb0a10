using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu button for one level. It reads its number from the object name, shows the won and medal
/// state for the current difficulty, and loads or blocks the level on tap.
/// </summary>
public class OpenLevel : MonoBehaviour {
	public AudioClip Block;// звук нажатия на нерабочую кнопку
	private GameObject MedalLevel;
	private int LevelCount;
	private Color[] color = new Color[9];
	private int medal;
	private int Level;
	private int difficulty;
	private GameObject CircleLevel;
	public Sprite NoMedal, Bronza, Sriblo, Zoloto;
	private Animator AnimMedal;// аниматор медальки
	private string levelWin;

	void Awake () {
		color [1] = new Color (1, 0, 0);
		color [2] = new Color (1, 0.5f, 0);
		color [3] = new Color (1, 1, 0);
		color [4] = new Color (0.3f, 1, 0);
		color [5] = new Color (0, 1, 0.4f);
		color [6] = new Color (0, 1, 1);
		color [7] = new Color (0, 0.4f , 1);
		color [8] = new Color (0.5f, 0, 1);
		color [0] = new Color (1, 0, 1);
		difficulty = SPlayerPrefs.GetInt ("Difficulty");
		// The level digits start at index 7. A 10-character name is read as two digits and any
		// other length as one, so a two-digit level needs a name of exactly 10 characters.
		if (gameObject.name.Length != 10) {
			Level = int.Parse (gameObject.name.Substring (7, 1));	// как на кнопке и пишется level
		} else {
			Level = int.Parse (gameObject.name.Substring (7, 2));
		}
		MedalLevel = transform.Find ("Medal").gameObject;
		CircleLevel = transform.Find ("Circle").gameObject;
		AnimMedal = MedalLevel.GetComponent<Animator> ();
		if (difficulty == 0) {
			medal = SPlayerPrefs.GetInt ("MedalLevel " + Level);		// получаем был ли пройден и на какой наградой
		} else {
			medal = SPlayerPrefs.GetInt ("MedalLevelEasy " + Level);
		}

		// Win flags hold one character per level, with level N at index N-1. An empty saved string
		// is replaced by the default and saved at once.
		if (difficulty == 0) {
			if (SPlayerPrefs.GetString ("LevelWin") == string.Empty) {			// выиграл или нет
				levelWin = "100000000000000000001000000000000000000010000000000000000000";
				SPlayerPrefs.SetString ("LevelWin", levelWin);
			} else
				levelWin = SPlayerPrefs.GetString ("LevelWin");
		} else if (SPlayerPrefs.GetString ("LevelWinEasy") == string.Empty) {			// выиграл или нет
			levelWin = "100000000000000000001000000000000000000010000000000000000000";
			SPlayerPrefs.SetString ("LevelWinEasy", levelWin);
		} else
			levelWin = SPlayerPrefs.GetString ("LevelWinEasy");

		// Substring throws if Level points past the end of the stored string.
		if (levelWin.Substring (Level - 1, 1) == "1") {		// если выиграл, то надпись заменяем на кружок с медалькой
			GetComponent<Image> ().enabled = false;
			MedalLevel.SetActive (true);
			CircleLevel.SetActive (true);
		} else {
			GetComponent<Image> ().enabled = true;
			MedalLevel.SetActive (false);
			CircleLevel.SetActive (false);
		}

		ColorBlock cb = CircleLevel.GetComponent<Button> ().colors;		//меняем цвет нажавшего на кнопку
		// Integer Random.Range excludes the upper bound, so any of the nine colours 0–8 can be
		// picked.
		cb.pressedColor = color [Random.Range (0, color.Length)];
		CircleLevel.GetComponent<Button> ().colors = cb;
	}

	/// <summary>
	/// Levels up to 40 get a static sprite; later ones drive the "Medal" animator parameter. A
	/// medal value outside 0–3 leaves the medal as it was.
	/// </summary>
	void OnEnable () {		//включаем какую именно анимацию (какую именно медаль)
		switch (medal) {
		case 0:
			if (Level <= 40){
				MedalLevel.GetComponent<Image> ().sprite = NoMedal;
			}
			if (Level > 40)
			{
				AnimMedal.SetInteger ("Medal", 0);
			}
			break;// ничего
		case 1:
			if (Level <= 40){
				MedalLevel.GetComponent<Image> ().sprite = Bronza;
			}
			if (Level > 40)
			{
				AnimMedal.SetInteger ("Medal", 1);
			}
			break;// 1
		case 2:
			if (Level <= 40){
				MedalLevel.GetComponent<Image> ().sprite = Sriblo;
			}
			if (Level > 40)
			{
				AnimMedal.SetInteger ("Medal", 2);
			}
			break;// 2
		case 3:
			if (Level <= 40){
				MedalLevel.GetComponent<Image> ().sprite = Zoloto;
			}
			if (Level > 40)
			{
				AnimMedal.SetInteger ("Medal", 3);
			}
			break;// 3
		}
	}

	/// <summary>
	/// Level 1 loads only once Tutorial1 is 1; otherwise the tap does nothing.
	/// </summary>
	public void OpenLevelCount () {		//загружаем сцену под каким-то именем
        if (Level == 1)
        {
            if (SPlayerPrefs.GetInt("Tutorial1") == 1)
                Application.LoadLevel("Level " + Level);
        }

        else
            Application.LoadLevel("Level " + Level);

    }

	public void BlockLevel(){		// когда на нерабочую кнопку нажимаем, то резится звук нажатия и открывается вкладка покупки
		AudioManager.instance.EfectSound (Block);	// проигрывание звука нажатия на кнопку
		GameObject.Find("Vkladka").GetComponent<Vkladka>().Ads(Level);	// скрипт Vkladka находится на объекте Vkladka и там проигрвывается анимация и пишется описание покупки
	}
}
