/*
 * Checks the menu, level select, difficulty, dialog and pack screens through the stub host.
 * Helpers such as MenuScene, VkladkaScene, LevelButton, DialogNamed and Pack build each scene,
 * with prefs set first, then call Engine.Load and often one Engine.Frame so Awake, OnEnable and
 * Start have read them. Results are read back from SPlayerPrefs, the AudioManager's last clip, the
 * scene asked to load, the recorded Android toasts and the Play Games stub's scores and counters.
 * Objects meant to stay closed are made inactive before Load, so nothing on them wakes.
 */
using System;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void LoaderEventsPlayBothSoundsAndLoadTheMenu () {
		Loader loader = Add<Loader> ("Loader");
		loader.AL = loader.gameObject.AddComponent<AudioSource> ();
		loader.red = Clip ("red");
		loader.rebons = Clip ("rebons");
		Engine.Load ();
		// Red, Enabled and Load are sent as the loader's animation would send them; SendMessage
		// throws if the loader lacks the method.
		loader.gameObject.SendMessage ("Red");
		Assert.Same (loader.red, loader.AL.lastPlayed);
		loader.gameObject.SendMessage ("Enabled");
		Assert.Same (loader.rebons, loader.AL.lastPlayed);
		loader.gameObject.SendMessage ("Load");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuButtonsClickAndLoadTheirScenes () {
		Menu menu = MenuScene ();
		ClickLoads (menu.click, menu.Play, "Select Level");
		ClickLoads (menu.click, menu.Shop, "Shop3");
		ClickLoads (menu.click, menu.About, "About");
	}

	[Theory, InlineData (0), InlineData (1)]
	public void SoundStartsAsSavedAndToggles (int muted) {
		// 1 means muted: volume 0, the Off sprite and a 0.8 scale; 0 gives the opposite, and Sound
		// flips between them and plays the click.
		SPlayerPrefs.SetInt ("Sound", muted);
		Menu menu = MenuScene ();
		AssertSound (menu, muted);
		menu.Sound ();
		AssertSound (menu, 1 - muted);
		Assert.Same (menu.click, LastSound);
	}

	[Fact]
	public void EscapeShowsExitNoHidesItYesLogsStopsAndQuits () {
		Menu menu = MenuScene ();
		Input.Press (KeyCode.Escape);
		// The press takes effect in this frame, after which the exit dialog is shown.
		Engine.Frame ();
		Assert.True (menu.exit.activeSelf);
		menu.No ();
		Assert.False (menu.exit.activeSelf);
		Assert.Same (menu.click, LastSound);
		TextWriter stdout = Console.Out, log = new StringWriter ();
		Console.SetOut (log);
		menu.Yes ();
		Console.SetOut (stdout);
		// Yes must print a line containing Exit and then one more non-empty line, and ask to quit.
		Assert.Matches ("^.*Exit.*\n.+\n$", log.ToString ());
		Assert.True (Application.quitAsked);
	}

	[Fact]
	public void SignedInBestTimesReachTheirBoardsAndTheUIsShow () {
		SPlayerPrefs.SetFloat ("TimeBestLevel 1", 8.11f);
		SPlayerPrefs.SetFloat ("TimeBestLevelEasy 60", 7.25f);
		Menu menu = MenuScene ();
		// Best times are posted in milliseconds as longs: 8.11 s is 8110 and 7.25 s is 7250; with
		// two times saved, exactly two scores are posted.
		Assert.Equal (8110L, PlayGames.scores [GPGSIds.leaderboard_level_1]);
		Assert.Equal (7250L, PlayGames.scores [GPGSIds.leaderboard_level_60_easy]);
		Assert.Equal (2, PlayGames.scores.Count);
		menu.Top ();
		menu.Achivement ();
		Assert.Equal ((1, 1), (PlayGames.leaderboardsShown, PlayGames.achievementsShown));
		Assert.Same (menu.click, LastSound);
	}

	[Fact]
	public void NotSignedInTopAndAchievementsToastNoConnection () {
		GooglePlayGames.PlayGamesPlatform.offline = true;
		Menu menu = MenuScene ();
		string toast = "No connection to Google Play Games";
		menu.Top ();
		Assert.Equal (toast, LastToast);
		// Cleared so the second toast is seen to come from Achivement, not left over from Top.
		AndroidJavaObject.calls.Clear ();
		menu.Achivement ();
		Assert.Equal (toast, LastToast);
		Assert.Equal (0, PlayGames.leaderboardsShown + PlayGames.achievementsShown);
		Assert.Null (LastSound);
	}

	[Theory, InlineData (0), InlineData (1)]
	public void DifficultyMarksTheSavedChoiceAndButtonsStoreTheirs (int saved) {
		SPlayerPrefs.SetInt ("Difficulty", saved);
		TypeGame type = Add<TypeGame> ("TypeGame");
		type.click = Clip ("click");
		Graphic[] g = { type.easyImage = Add<Image> ("Easy"), type.easyText = Label (), type.hardImage = Add<Image> ("Hard"), type.hardText = Label () };
		// A grey start, so each 0 or 1 in the red channel afterwards was set by the script.
		foreach (Graphic x in g)
			x.color = new Color (.5f, .5f, .5f);
		Engine.Load ();
		Engine.Frame ();
		// Reds in the order easy image, easy text, hard image, hard text: the saved choice's image
		// and the other choice's text turn 1, the rest 0.
		Assert.Equal (saved == 0 ? "0110" : "1001", string.Concat (g.Select (x => x.color.r)));
		// The press is for the other difficulty: Easy stores 1 and Hard stores 0, so the saved
		// value flips.
		ClickLoads (type.click, saved == 0 ? type.Easy : type.Hard, "Select Level");
		Assert.Equal (1 - saved, Pref ("Difficulty"));
	}

	[Theory, InlineData (0, ""), InlineData (1, "Easy")]
	public void LevelButtonsShowStateAndMedalOfTheDifficultyAndLoad (int difficulty, string easy) {
		SPlayerPrefs.SetInt ("Difficulty", difficulty);
		// The other difficulty's flags are all ones, so any open level shown must come from this
		// difficulty's own string.
		SPlayerPrefs.SetString (difficulty == 0 ? "LevelWinEasy" : "LevelWin", new string ('1', 60));
		SPlayerPrefs.SetInt ("MedalLevel" + easy + " 1", 2);
		SPlayerPrefs.SetInt ("MedalLevel" + easy + " 40", 1);
		SPlayerPrefs.SetInt ("MedalLevel" + easy + " 41", 3);
		OpenLevel b1 = LevelButton (1), b40 = LevelButton (40), b41 = LevelButton (41);
		Engine.Load ();
		Assert.Equal (Flags (1, 21, 41), SPlayerPrefs.GetString ("LevelWin" + easy));
		// State reads button image enabled, medal shown, circle shown: the open level 1 hides its
		// image and shows both children, the locked level 40 the reverse.
		Assert.Equal ("FalseTrueTrue", State (b1));
		Assert.Equal ("TrueFalseFalse", State (b40));
		// Medal 2 shows Sriblo and 1 shows Bronza; at level 41 medal 3 leaves the sprite null and
		// sets the animator's Medal to 3.
		Assert.Same (b1.Sriblo, Medal (b1).sprite);
		Assert.Same (b40.Bronza, Medal (b40).sprite);
		Assert.Null (Medal (b41).sprite);
		Assert.Equal (3, Medal (b41).GetComponent<Animator> ().GetInteger ("Medal"));
		// Level 1 loads only once the Tutorial1 flag is set.
		b1.OpenLevelCount ();
		Assert.Null (Application.loadedLevelName);
		SPlayerPrefs.SetInt ("Tutorial1", 1);
		b1.OpenLevelCount ();
		Assert.Equal ("Level 1", Application.loadedLevelName);
		b41.OpenLevelCount ();
		Assert.Equal ("Level 41", Application.loadedLevelName);
	}

	[Fact]
	public void LockedTapOpensAdsDialogWhereAVideoOpensTheLevel () {
		SPlayerPrefs.SetInt ("Difficulty", 1);
		Vkladka vkladka = VkladkaScene ();
		OpenLevel b12 = LevelButton (12);
		Engine.Load ();
		// No video ready: View only toasts and opens nothing.
		Appodeal.loaded = false;
		b12.BlockLevel ();
		Assert.Same (b12.Block, LastSound);
		Assert.True (vkladka.AdsDialog.activeSelf);
		vkladka.View ();
		Assert.Equal ("The video is not ready yet, try later", LastToast);
		Assert.Null (Application.loadedLevelName);
		vkladka.Close ();
		Assert.False (vkladka.AdsDialog.activeSelf);
		Appodeal.loaded = true;
		b12.BlockLevel ();
		vkladka.View ();
		// With a video ready one ad is shown, level 12 is added to the Easy flags and loaded.
		Assert.Equal (1, Appodeal.shown);
		Assert.Equal (Flags (1, 12, 21, 41), SPlayerPrefs.GetString ("LevelWinEasy"));
		Assert.Equal ("Level 12", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (SystemLanguage.Ukrainian, new [] { "навч", "Введі", "Пізн", "вийти", "Дивитись", "Получити" })]
	[InlineData (SystemLanguage.Russian, new [] { "обуч", "Введи", "Позж", "выйти", "Смотреть", "Получить" })]
	[InlineData (SystemLanguage.English, new [] { "tutorial", "promo code", "Later", "quit", "View", "Get" })]
	public void DialogsSpeakTheLanguageAndGetANewDarkColour (SystemLanguage language, string[] expected) {
		Application.systemLanguage = language;
		Dialog[] dialogs = new [] { "Tutor", "Promo", "RatingDialog", "Exit", "AdsDialog", "ShopDialog" }.Select (DialogNamed).ToArray ();
		Engine.Load ();
		Engine.Frame ();
		for (int i = 0; i < 6; i++) {
			Dialog d = dialogs [i];
			// The four texts are joined, so the expected word may sit in any of them.
			Assert.Contains (expected [i], d.Name.text + "|" + d.yes.text + "|" + d.no.text + "|" + d.later.text);
		}
		Image fon = dialogs [0].fon;
		Color first = fon.color;
		// Turning the dialog off and on gives its background a new colour whose brightest channel
		// is 0.4.
		dialogs [0].gameObject.SetActive (false);
		dialogs [0].gameObject.SetActive (true);
		Color next = fon.color;
		Assert.NotEqual (first, next);
		Assert.Equal (0.4f, Math.Max (next.r, Math.Max (next.g, next.b)), 4);
	}

	[Fact]
	public void Pack1ShowsTheBalanceAndStaysOpenOnceOpened () {
		dynamic pack = Pack<Pack1> (170, 0);
		Assert.Equal ("120", Balance);
		Assert.False (pack.Level.activeSelf);
		pack.OpenPack ();
		Assert.True (Open (pack));
		// A fresh Pack1 built on the same prefs is open at once, so the opening was saved.
		Assert.True (Open (Pack<Pack1> (170, 0)));
	}

	[Fact]
	public void FifteenGoldOpenPack2ForTheDifficultyOnly () {
		// Gold on levels 46 to 60, fifteen in all, shown as 15/15.
		Gold ("MedalLevel", 46, 15);
		dynamic pack = Pack<Pack2> (50, 0);
		Assert.Equal ("15/15", pack.Zoloto.text);
		Assert.True (Open (pack));
		Assert.Equal ("10", Pref ("Pack2") + "" + Pref ("Pack2Easy"));
		Assert.Equal (100.0, PlayGames.progress [GPGSIds.achievement_discovery]);
	}

	[Fact]
	public void Pack3OnEasyCountsEasyGoldAndOpensFromItsFlag () {
		// On Easy only Easy medals count: gold on 1 to 34 and silver on 35 give 34/35, while
		// Normal gold on 1 to 35 is ignored.
		Gold ("MedalLevelEasy", 1, 34);
		SPlayerPrefs.SetInt ("MedalLevelEasy 35", 2);
		Gold ("MedalLevel", 1, 35);
		SPlayerPrefs.SetInt ("Pack3Easy", 1);
		// The pack opens from its Easy flag, already set, and reports no achievement progress.
		dynamic pack = Pack<Pack3> (50, 1);
		Assert.Equal ("34/35", pack.Zoloto.text);
		Assert.True (Open (pack));
		Assert.Empty (PlayGames.progress);
	}

	[Fact]
	public void Pack4OpensOnFiftyFiveNormalGoldEvenOnEasy () {
		// Normal gold on 6 to 60 makes 55 and opens Pack4 even on Easy; the five Easy golds would
		// show 60/55 if they were added.
		Gold ("MedalLevel", 6, 55);
		Gold ("MedalLevelEasy", 1, 5);
		dynamic pack = Pack<Pack4> (50, 1);
		Assert.Equal ("55/55", pack.Zoloto.text);
		Assert.True (Open (pack));
		Assert.Equal (1, Pref ("Pack4"));
	}

	[Fact]
	public void BuyingPack2AtTheShownBalanceOpensBothDifficultiesAndLeavesTooLittleForPack3 () {
		Vkladka vkladka = VkladkaScene ();
		dynamic other = Pack<Pack3> (150, 0);
		Text price = Price ("100");
		dynamic pack = Pack<Pack2> (150, 0);
		// Paying the 100 shown empties the balance, opens Pack2 for both difficulties and
		// completes the discovery achievement.
		pack.ButtonOpenPack (price);
		Assert.Same (pack.Buy, LastSound);
		Assert.Equal (0, Shown);
		Assert.Equal ("0", Balance);
		Assert.True (Open (pack));
		Assert.Equal (2, Pref ("Pack2") + Pref ("Pack2Easy"));
		Assert.Equal (100.0, PlayGames.progress [GPGSIds.achievement_discovery]);
		// With nothing left, Pack3 at the same price plays the block sound, opens the shop dialog
		// and changes neither balance nor flags.
		other.ButtonOpenPack (price);
		Assert.Same (other.Block, LastSound);
		Assert.True (vkladka.ShopDialog.activeSelf);
		Assert.Equal ((0, "0"), (Shown, Balance));
		Assert.False (Open (other));
		Assert.Equal (0, Pref ("Pack3") + Pref ("Pack3Easy"));
	}

	[Fact]
	public void Pack3AboveTheShownBalanceBlocksAndShowsShopDialog () {
		Vkladka vkladka = VkladkaScene ();
		Text price = Price ("120");
		dynamic pack = Pack<Pack3> (150, 0);
		// 120 exceeds the 100 available, so nothing is paid or opened.
		pack.ButtonOpenPack (price);
		Assert.Same (pack.Block, LastSound);
		Assert.True (vkladka.ShopDialog.activeSelf);
		Assert.Equal (100, Shown);
		Assert.False (pack.Level.activeSelf);
		Assert.Equal (0, Pref ("Pack3") + Pref ("Pack3Easy"));
		vkladka.Get ();
		Assert.Equal ("Shop3", Application.loadedLevelName);
		vkladka.Close ();
		Assert.False (vkladka.ShopDialog.activeSelf);
	}

	/// <summary>
	/// Loads the menu and runs one frame so the saved sound setting has been applied before the
	/// test acts.
	/// </summary>
	static Menu MenuScene () {
		Menu menu = Add<Menu> ("Menu");
		menu.click = Clip ("click");
		menu.Imager = Add<Image> ("Sound");
		menu.sound = menu.Imager.rectTransform;
		menu.On = new Sprite ();
		menu.Off = new Sprite ();
		menu.exit = Hidden ("Exit");
		Engine.Load ();
		Engine.Frame ();
		return menu;
	}

	static void ClickLoads (AudioClip click, Action press, string scene) {
		// Cleared so the check proves this press played the click.
		AudioManager.instance.GetComponent<AudioSource> ().lastPlayed = null;
		press ();
		Assert.Same (click, LastSound);
		Assert.Equal (scene, Application.loadedLevelName);
	}

	static void AssertSound (Menu menu, int muted) {
		Assert.Equal (muted, Pref ("Sound"));
		Assert.Equal (1 - muted, AudioListener.volume);
		Assert.Same (muted == 1 ? menu.Off : menu.On, menu.Imager.sprite);
		Assert.Equal (muted == 1 ? 0.8f : 1f, menu.sound.localScale.x);
	}

	/// <summary>
	/// Made inactive before Engine.Load, so no OnDisable is sent and Load wakes nothing on it.
	/// </summary>
	static GameObject Hidden (string name) {
		GameObject hidden = new GameObject (name);
		hidden.SetActive (false);
		return hidden;
	}

	/// <summary>
	/// Sixty flags with 1-based level numbers: Flags (1, 21) sets the first and twenty-first
	/// characters.
	/// </summary>
	static string Flags (params int[] levels) {
		char[] flags = new string ('0', 60).ToCharArray ();
		foreach (int level in levels)
			flags [level - 1] = '1';
		return new string (flags);
	}

	/// <summary>
	/// Medal and Circle children each get an image, an animator and a button, found later by name
	/// through the transform.
	/// </summary>
	static OpenLevel LevelButton (int level) {
		OpenLevel button = Add<Image> ("Level (" + level + ")").gameObject.AddComponent<OpenLevel> ();
		foreach (string part in new [] { "Medal", "Circle" }) {
			GameObject child = new GameObject (part);
			child.transform.parent = button.transform;
			child.AddComponent<Image> ();
			child.AddComponent<Animator> ();
			child.AddComponent<Button> ();
		}
		button.Bronza = new Sprite ();
		button.Sriblo = new Sprite ();
		button.Zoloto = new Sprite ();
		button.Block = Clip ("block");
		return button;
	}

	static Image Medal (OpenLevel button) => button.transform.Find ("Medal").GetComponent<Image> ();

	static string State (OpenLevel button) => "" + button.GetComponent<Image> ().enabled + Medal (button).gameObject.activeSelf + button.transform.Find ("Circle").gameObject.activeSelf;

	static Vkladka VkladkaScene () {
		Vkladka vkladka = Add<Vkladka> ("Vkladka");
		vkladka.AdsDialog = Hidden ("AdsDialog");
		vkladka.ShopDialog = Hidden ("ShopDialog");
		return vkladka;
	}

	static Dialog DialogNamed (string name) {
		Dialog dialog = Add<Dialog> (name);
		dialog.Name = Label ();
		dialog.yes = Label ();
		dialog.no = Label ();
		dialog.later = Label ();
		dialog.fon = Add<Image> ("Fon");
		return dialog;
	}

	/// <summary>
	/// dynamic, as the pack classes share no shown type holding Level, BackGround, Zoloto, Buy and
	/// Block; Pack1 gets only the first two. Prefs are set before Engine.Load so the pack reads
	/// them as it wakes.
	/// </summary>
	static dynamic Pack<T> (int money, int difficulty) where T : Component, new() {
		SPlayerPrefs.SetInt ("Money", money);
		SPlayerPrefs.SetInt ("Difficulty", difficulty);
		Label ("TextMoney");
		dynamic pack = Add<T> (typeof (T).Name);
		pack.Level = Hidden ("Level");
		pack.BackGround = new GameObject ("BackGround");
		if (!(pack is Pack1)) {
			pack.Zoloto = Label ("Zoloto");
			pack.Buy = Clip ("buy");
			pack.Block = Clip ("block");
		}
		Engine.Load ();
		Engine.Frame ();
		return pack;
	}

	/// <summary>
	/// Open means the level group shown and the background hidden; Pack starts each pack the other
	/// way round.
	/// </summary>
	static bool Open (dynamic pack) => pack.Level.activeSelf && !pack.BackGround.activeSelf;

	/// <summary>
	/// Counts levels from first, count of them, each with medal 3.
	/// </summary>
	static void Gold (string key, int first, int count) {
		for (int level = first; level < first + count; level++)
			SPlayerPrefs.SetInt (key + " " + level, 3);
	}

	static Text Price (string price) {
		Text text = Label ("Price");
		text.text = price;
		return text;
	}

	static int Pref (string key) => SPlayerPrefs.GetInt (key);

	static string Balance => GameObject.Find ("TextMoney").GetComponent<Text> ().text;
}
