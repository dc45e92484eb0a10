/*
 * Keeps one service object alive across scenes and, on the first launch, seeds the save data
 * before signing in to Play Games. Awake of the first instance stores itself in the static
 * instance, writes starting money, shapes and skin choices only where they are missing, copies the
 * promo codes into saves, then activates the platform and starts sign-in. Later copies destroy
 * themselves at once, so scripts in any scene reach these services through instance. Leaderboards
 * and achievements go through Social, while toasts and the installed-app check call Android
 * classes through JNI.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using AppodealAds.Unity.Api;

/// <summary>
/// Services that live from scene to scene: the new player's start values, promo codes, Play Games,
/// analytics, Android toasts, sharing, ads and the cross-promotion check.
/// </summary>
public class RebonsPlay : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake only; a duplicate from a later scene returns before touching it.
	/// </summary>
	public static RebonsPlay instance;
	/// <summary>
	/// Readers subtract key from the stored Money, so a stored 57 shows 7 crystals.
	/// </summary>
	public static int key = 50; // смещение хранимых денег над показанными
	public string[] promo = new string[0]; // промокоды
	public int countPromo;
	public int shareCount; // сколько раз поделился

	void Awake () {
		if (instance != null) { // уже есть с прошлой сцены
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);

		// A stored Money below key means no save yet: the player starts at exactly key, which
		// shows 0 crystals, and owns the Kub and Circle shapes.
		if (SPlayerPrefs.GetInt ("Money") < key) { // новый игрок
			SPlayerPrefs.SetInt ("Money", key);
			SPlayerPrefs.SetInt ("Kub", 1);
			SPlayerPrefs.SetInt ("Circle", 1);
		}
		// Twelve packs of ten flags make a 120-character string with a 1 at each pack's first
		// position.
		if (SPlayerPrefs.GetString ("SaveScin") == string.Empty) { // в каждом паке выбран первый скин
			string saveScin = string.Empty;
			for (int i = 0; i < 12; i++)
				saveScin += "1000000000";
			SPlayerPrefs.SetString ("SaveScin", saveScin);
		}

		countPromo = promo.Length;
		// Rewritten on every first-instance Awake as PromoKod0 up to PromoKod(countPromo-1); keys
		// past a shorter new list keep their older values.
		for (int i = 0; i < countPromo; i++)
			SPlayerPrefs.SetString ("PromoKod" + i, promo [i]);

		PlayGamesPlatform.InitializeInstance (new PlayGamesClientConfiguration.Builder ().Build ());
		PlayGamesPlatform.Activate ();
		// The label is the bool as text, True or False, so both outcomes are logged.
		Social.localUser.Authenticate ((bool success) => LogEvent ("Session", "Sign in", success + string.Empty, 1));
	}

	/// <summary>
	/// Reports only the Social sign-in state; no network check is made.
	/// </summary>
	public bool isConnectInternet () { // соединение с игровыми сервисами
		return Social.localUser.authenticated;
	}

	public void Top () {
		Social.ShowLeaderboardUI ();
	}

	public void ShowAchievement () {
		Social.ShowAchievementsUI ();
	}

	public void TopSet () { // лучшее время уровней в лидерборды
		if (!isConnectInternet ())
			return;
		// Each level has a normal and an Easy board, so up to 120 scores go out.
		for (int n = 1; n <= 60; n++) {
			ReportTime ("TimeBestLevel " + n, "leaderboard_level_" + n);
			ReportTime ("TimeBestLevelEasy " + n, "leaderboard_level_" + n + "_easy");
		}
	}

	void ReportTime (string timeKey, string board) {
		// Unset times read 0 and are skipped. Seconds become rounded milliseconds: 12.3456 s is
		// sent as 12346. The board ID is read by reflection from the GPGSIds field whose name
		// TopSet built.
		float best = SPlayerPrefs.GetFloat (timeKey);
		if (best > 0) // лидерборд по имени, а не по порядку
			Social.ReportScore ((long)Mathf.Round (best * 1000), (string)typeof (GPGSIds).GetField (board).GetValue (null), (bool success) => { });
	}

	/// <summary>
	/// Any number not listed, such as 1, 2, 7 or 15, reports nothing; a listed one is reported at
	/// 100, fully unlocked.
	/// </summary>
	public void Achievement (int number) {
		string id = null;
		switch (number) {
		case 3: id = GPGSIds.achievement_discovery; break;
		case 4: id = GPGSIds.achievement_star_time; break;
		case 5: id = GPGSIds.achievement_army; break;
		case 6: id = GPGSIds.achievement_stilyagi; break;
		case 9: id = GPGSIds.achievement_pioneer; break;
		case 10: id = GPGSIds.achievement_shopaholic; break;
		case 11: id = GPGSIds.achievement_easy_money; break;
		case 12: id = GPGSIds.achievement_the_lucky_one; break;
		case 13: id = GPGSIds.achievement_nothing_more; break;
		case 16: id = GPGSIds.achievement_your_friend_your_pal_your_squirrel; break;
		}
		if (id != null)
			Social.ReportProgress (id, 100.0, (bool success) => { });
	}

	/// <summary>
	/// Sends nothing anywhere; each event becomes one log line of its four fields.
	/// </summary>
	public void LogEvent (string category, string action, string label, long value) { // аналитика
		Debug.Log ("Event: " + category + " / " + action + " / " + label + " / " + value);
	}

	public void StopSession () {
		Debug.Log ("Session stopped");
	}

	public void ShowToast (string text, bool longToast) {
		// Gets the running activity from UnityPlayer.currentActivity, then calls
		// Toast.makeText(activity, text, length).show(); longToast picks LENGTH_LONG over
		// LENGTH_SHORT.
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaClass toastClass = new AndroidJavaClass ("android.widget.Toast");
		int length = toastClass.GetStatic<int> (longToast ? "LENGTH_LONG" : "LENGTH_SHORT");
		toastClass.CallStatic<AndroidJavaObject> ("makeText", activity, text, length).Call ("show");
	}

	void Toast (string ukrainian, string russian, string english) {
		// Belarusian falls through to the Russian text; every language not listed gets English.
		switch (Application.systemLanguage) {
		case SystemLanguage.Ukrainian:
			ShowToast (ukrainian, false);
			break;
		case SystemLanguage.Belarusian:
		case SystemLanguage.Russian:
			ShowToast (russian, false);
			break;
		default:
			ShowToast (english, false);
			break;
		}
	}

	public void NoInternet () {
		Toast ("Немає з'єднання з Google Play Games", "Нет соединения с Google Play Games", "No connection to Google Play Games");
	}

	public void NoPolygon () { // выбрано больше двух фигур
		Toast ("Можна вибрати лише дві фігури", "Можно выбрать только две фигуры", "Only two shapes can be chosen");
	}

	public void Error () { // видео не готово
		Toast ("Відео ще не готове, спробуйте пізніше", "Видео еще не готово, попробуйте позже", "The video is not ready yet, try later");
	}

	/// <summary>
	/// True only while shareCount is 0; nothing in this class increments it.
	/// </summary>
	public bool ShareTime () { // кристаллы только за первый раз
		return shareCount == 0;
	}

	public bool isLoadAd () {
		return Appodeal.isLoaded (Appodeal.REWARDED_VIDEO);
	}

	public void AdsFortune () {
		Appodeal.show (Appodeal.REWARDED_VIDEO);
	}

	public bool isInstalledApp () { // установлена ли Squirrel Up
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject packageManager = activity.Call<AndroidJavaObject> ("getPackageManager");
		// The package manager gives a launch intent only for an installed package with a
		// launchable activity, so null means the package is absent or cannot be launched.
		return packageManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", "com.rennovo.squirrelup") != null;
	}

	/// <summary>
	/// Loads the named scene at once through Application.LoadLevel; no fade happens here.
	/// </summary>
	public void LoadLevelFade (string name) {
		Application.LoadLevel (name);
	}
}
