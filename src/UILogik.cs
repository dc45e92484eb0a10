using UnityEngine;

public class UILogik : MonoBehaviour {

	public static UILogik instance;
	public int pause_level;
	public float gold, silver; // секунды для золотой и серебряной медали
	public GameObject win; // окно победы
	float time; // время прохождения уровня

	void Awake () {
		instance = this;
	}

	void Update () {
		time += Time.deltaTime;
	}

	public void AddMoney () {
		SPlayerPrefs.SetInt ("Money", SPlayerPrefs.GetInt ("Money") + 1);
	}

	public void Kill (Vector3 position, Quaternion rotation) {
		Instantiate (Resources.Load ("DeadPlayer"), position, rotation);
		Invoke ("Restart", 1f); // перезапуск уровня через секунду
	}

	void Restart () {
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Finish () {
		int level = Application.loadedLevel - 4;
		string easy = SPlayerPrefs.GetInt ("Difficulty") == 0 ? string.Empty : "Easy";
		float best = SPlayerPrefs.GetFloat ("TimeBestLevel" + easy + " " + level);
		if (best == 0 || time < best)
			SPlayerPrefs.SetFloat ("TimeBestLevel" + easy + " " + level, time);
		int medal = time <= gold ? 3 : time <= silver ? 2 : 1;
		if (medal > SPlayerPrefs.GetInt ("MedalLevel" + easy + " " + level))
			SPlayerPrefs.SetInt ("MedalLevel" + easy + " " + level, medal);
		SetLevelWin (level); // флаг следующего уровня
		win.SetActive (true);
		GetComponent<Share> ().ShareScore ();
	}

	/// <summary>
	/// Sets the flag at index in LevelWin, or LevelWinEasy when the difficulty is easy. An empty
	/// string starts as OpenLevel's default: levels 1, 21 and 41 open.
	/// </summary>
	public static void SetLevelWin (int index) {
		string key = SPlayerPrefs.GetInt ("Difficulty") == 0 ? "LevelWin" : "LevelWinEasy";
		string levelWin = SPlayerPrefs.GetString (key);
		if (levelWin == string.Empty)
			levelWin = "100000000000000000001000000000000000000010000000000000000000";
		char[] flags = levelWin.ToCharArray ();
		if (index < flags.Length) // после последнего уровня открывать нечего
			flags [index] = '1';
		SPlayerPrefs.SetString (key, new string (flags));
	}
}
