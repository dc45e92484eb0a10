/*
 * Builds Shop, Upgrade, VkladkaShop and SelectPlayer with every public field filled by reflection
 * in Build. Each test stores a balance through SPlayerPrefs, calls the button handlers, and checks
 * the shown crystals, the saved pref strings, sounds, toasts, Play Games achievement progress and
 * ad shows. Scene and Choice are the setups; the price field is the shared Text that Text_BuyScin
 * must read before Button_BayScin buys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using G = GPGSIds;

public class ShopTests : GameTest {
	[Fact]
	public void BuyingASkinPaysShowsItsSelectButtonAndSelectingItKeepsOneSkinPerPack () {
		// The stored balance is RebonsPlay.key plus 100; buying at 60 leaves 40.
		Shop shop = Scene (100);
		GameObject buy = shop.Button_buy [13], select = shop.Button_select [13];
		select.SetActive (false);
		price.text = "60";
		shop.Text_BuyScin (price);
		shop.Button_BayScin (buy);
		shop.Buttin_Select (select);
		Assert.Equal (40, Shown);
		Assert.Equal ("40", shop.Money.text);
		Assert.Same (shop.Buy, LastSound);
		Assert.False (buy.activeSelf);
		Assert.True (select.activeSelf);
		// Save has one flag per skin, 120 in all, and buying index 13 sets only that flag.
		Assert.Equal (new string ('0', 13) + "1" + new string ('0', 106), SPlayerPrefs.GetString ("Save"));
		shop.Pack (1);
		shop.Scin (select);
		string skins = SPlayerPrefs.GetString ("SaveScin");
		// Selecting index 13 in pack 1 sets offset 3 of that pack's ten characters, while packs 0
		// and 2 keep their defaults.
		Assert.Equal ("1000000000" + "0001000000" + "1000000000", skins.Substring (0, 30));
		Assert.Same (shop.on, select.GetComponent<Image> ().sprite);
		// The old choice in pack 1 turns off; pack 2's own default keeps its on sprite.
		Assert.Same (shop.off, shop.Button_select [10].GetComponent<Image> ().sprite);
		Assert.Same (shop.on, shop.Button_select [20].GetComponent<Image> ().sprite);
	}

	[Fact]
	public void SkinTabShowsItsPackDimsTheOthersAndASecondTapClosesIt () {
		Shop shop = Scene ();
		// Three taps on tab 1 open it, close it (-1 means none open) and open it again; the other
		// tabs dim to alpha 0.5.
		foreach (int open in new [] { 1, -1, 1 }) {
			shop.ButtonVkladkaScin (shop.batony [1]);
			for (int i = 0; i < 3; i++) {
				Assert.Equal (i == open, shop.poligon [i].activeSelf);
				Assert.Equal (i == open ? 1 : 0.5f, shop.batony [i].GetComponent<Image> ().color.a);
			}
		}
		shop.ButtonVkladkaScin (shop.batony [2]);
		Assert.True (shop.poligon [2].activeSelf && !shop.poligon [1].activeSelf);
	}

	[Fact]
	public void SkinAchievementsComeAtFiveFiftyFourAndAHundredEightSkins () {
		Shop shop = Scene ();
		string[] ids = { G.achievement_stilyagi, G.achievement_shopaholic, G.achievement_nothing_more };
		int[] at = { 5, 54, 108 };
		// With price 0 every skin is free, so the only thing that changes is the count of skins
		// bought.
		price.text = "0";
		for (int n = 1; n <= 108; n++) {
			shop.Text_BuyScin (price);
			shop.Button_BayScin (shop.Button_buy [n - 1]);
			for (int a = 0; a < 3; a++)
				Assert.Equal (n >= at [a], Has (ids [a]));
		}
	}

	[Fact]
	public void TooFewShownCrystalsBuyNoSkinShapeOrUpgrade () {
		// 499 is one short of the 500 price used for every attempt.
		SPlayerPrefs.SetInt ("Money", RebonsPlay.key + 499);
		Upgrade up = Build<Upgrade> ();
		Shop shop = up.shop;
		price = Label ("Price");
		price.text = "500";
		Engine.Load ();
		Engine.Frame ();
		Action skin = () => {
			shop.Text_BuyScin (price);
			shop.Button_BayScin (shop.Button_buy [1]);
		};
		foreach (Action buy in new [] { skin, shop.BuyStar, shop.BuyTri, up.UpgradeStar, up.UpgradeTri }) {
			// Calls and the last sound are cleared, so each attempt's toast and sound are its own.
			AndroidJavaObject.calls.Clear ();
			AudioManager.instance.GetComponent<AudioSource> ().lastPlayed = null;
			buy ();
			Assert.Same (shop.Block, LastSound);
			Assert.Equal ("Collect more crystals!", LastToast);
		}
		Assert.Equal (499, Shown);
		Assert.True (shop.Button_buy [1].activeSelf && shop.star_buy.activeSelf && shop.tre_buy.activeSelf);
		Assert.False (shop.star_open.activeSelf || shop.tre_open.activeSelf || shop.upgradeStar.activeSelf);
		Assert.Equal (0, SPlayerPrefs.GetInt ("LevelStar") + SPlayerPrefs.GetInt ("LevelTri"));
		// The first star upgrade still costs 500 because nothing was bought.
		Assert.Equal ("500", up.priceTextStar.text);
	}

	[Fact]
	public void BuyingStarAndTrianglePaysOpensSavesAndRefreshesTheirButtons () {
		// The star costs 750 (2250 to 1500) and the triangle 1500 (1500 to 0).
		Shop shop = Scene (2250);
		shop.BuyStar ();
		Assert.Equal (1500, Shown);
		Assert.Same (shop.Buy, LastSound);
		Assert.True (Has (G.achievement_star_time) && SPlayerPrefs.GetInt ("Open_star") == 1);
		Assert.True (shop.star_open.activeSelf && shop.upgradeStar.activeSelf && !shop.star_buy.activeSelf);
		Assert.False (shop.tre_open.activeSelf);
		shop.BuyTri ();
		Assert.Equal ("0", shop.Money.text);
		Assert.True (Has (G.achievement_army) && SPlayerPrefs.GetInt ("Open_treeangle") == 1);
		Assert.True (shop.tre_open.activeSelf && shop.upgradeTri.activeSelf && !shop.tre_buy.activeSelf);
	}

	[Fact]
	public void WheelSpinShowsTheVideoAndCreditsThePrizeOfItsStopAngle () {
		// Ten stops 36 degrees apart, each mapped to its prize.
		var prizes = new Dictionary<int, int> { [0] = 1, [36] = 10, [72] = 5, [108] = 100, [144] = 25,
			[180] = 500, [216] = 2, [252] = 1000, [288] = 50, [324] = 250 };
		Shop shop = Scene ();
		for (int spin = 1; spin <= 40; spin++) {
			int before = Shown;
			// Progress is cleared each spin, so Has checks only this spin's achievement.
			PlayGames.progress.Clear ();
			shop.Rotate ();
			Assert.Equal (spin, Appodeal.shown);
			Assert.Same (shop.Fortuna, LastSound);
			for (int i = 0; i < 100; i++)
				Engine.Frame ();
			Assert.Equal (prizes [Mathf.RoundToInt (shop.Fortune.eulerAngles.z)], Shown - before);
			Assert.Equal (Shown + string.Empty, shop.Money.text);
			Assert.True (Has (Shown - before == 1000 ? G.achievement_the_lucky_one : G.achievement_easy_money));
		}
	}

	[Fact]
	public void WheelWithoutSignInOrVideoShowsItsToastAndStaysStill () {
		GooglePlayGames.PlayGamesPlatform.offline = true;
		Shop shop = Scene ();
		shop.Rotate ();
		Assert.Equal ("No connection to Google Play Games", LastToast);
		GooglePlayGames.PlayGamesPlatform.offline = false;
		PlayGames.Authenticate (ok => { });
		Appodeal.loaded = false;
		shop.Rotate ();
		Assert.Equal ("The video is not ready yet, try later", LastToast);
		for (int i = 0; i < 100; i++)
			Engine.Frame ();
		// A zero sum means no ad was shown, no crystals were added and the wheel did not turn.
		Assert.Equal (0, Appodeal.shown + Shown + shop.Fortune.eulerAngles.z);
	}

	[Fact]
	public void SquirrelUpOpensTheMarketUntilInstalledThenPays700AndHidesTheBanner () {
		Shop shop = Scene ();
		// Before the package counts as installed, the call only opens its store page and pays
		// nothing.
		shop.SquirrelUp ();
		Assert.Equal ("market://details?id=com.rennovo.squirrelup", Application.openedURL);
		Assert.Equal (0, Shown);
		AndroidJavaObject.installed.Add ("com.rennovo.squirrelup");
		shop.SquirrelUp ();
		Assert.Equal ("700", shop.Money.text);
		Assert.Equal (700, Shown);
		Assert.True (Has (G.achievement_your_friend_your_pal_your_squirrel));
		Assert.False (shop.Squirel.activeSelf);
	}

	[Fact]
	public void StoredPromoCodeGives200OnceAndAUsedOrWrongCodeTheToast () {
		// The codes are set on RebonsPlay before Scene so the shop sees them.
		GameObject.Find ("RebonsPlay").GetComponent<RebonsPlay> ().promo = new [] { "SPRING", "GIFT" };
		Shop shop = Scene ();
		shop.Promo ();
		Assert.True (shop.promo.activeSelf);
		string fail = "The code has already been activated or entered incorrectly";
		string[] toasts = { "Congratulations! You got 200 crystals! ", fail, fail };
		string[] codes = { "GIFT", "GIFT", "WRONG" };
		for (int i = 0; i < 3; i++) {
			AndroidJavaObject.calls.Clear ();
			shop.promoText.text = codes [i];
			shop.EnterPromo ();
			Assert.Equal (toasts [i], LastToast);
			// The balance stays at 200, whether the code was reused or unknown.
			Assert.Equal ("200", shop.Money.text);
			Assert.Equal (200, Shown);
		}
		shop.BackPromo ();
		Assert.False (shop.promo.activeSelf);
	}

	[Fact]
	public void UpgradesAddALifeAndACopyAt500To1500ThreeEachWithPipsTitlesAndPrices () {
		// 6000 = 500 + 1000 + 1500 for each of the two upgrade lines, so the balance ends at "0".
		SPlayerPrefs.SetInt ("Money", RebonsPlay.key + 6000);
		Upgrade up = Build<Upgrade> ();
		// Set so yes pips differ from noColor's default value.
		up.yesColor = Color.white;
		Engine.Load ();
		Engine.Frame ();
		for (int level = 0; level <= 3; level++) {
			Assert.Equal (level < 3 ? "+1 life" : "", up.titleStar.text);
			Assert.Equal (level < 3 ? "+1 copy" : "", up.titleTri.text);
			Assert.Equal (level < 3, up.StarBut.activeSelf && up.TriBut.activeSelf);
			for (int i = 0; i < 3; i++) {
				Assert.Equal (i < level ? up.yesColor : up.noColor, up.starImage [i].color);
				Assert.Equal (i < level ? up.yesColor : up.noColor, up.triImage [i].color);
			}
			if (level < 3) {
				// Price is 500 × (level + 1): 500, 1000, then 1500.
				Assert.Equal (500 * (level + 1) + "", up.priceTextStar.text);
				up.UpgradeStar ();
				Assert.Equal (level + 1, SPlayerPrefs.GetInt ("LevelStar"));
				up.UpgradeTri ();
			}
		}
		Assert.Equal ("0", up.shop.Money.text);
		Assert.Equal (3, SPlayerPrefs.GetInt ("LevelTri"));
	}

	[Fact]
	public void ShopTabsAreNamedInThreeLanguagesAndOnlyTheChosenOneShows () {
		VkladkaShop tabs = Build<VkladkaShop> ();
		Engine.Load ();
		var names = new Dictionary<SystemLanguage, string> {
			[SystemLanguage.English] = "Crystals Skins Upgrade",
			[SystemLanguage.Ukrainian] = "Кристали Скіни Покращення",
			[SystemLanguage.Belarusian] = "Кристаллы Скины Улучшения",
			[SystemLanguage.Russian] = "Кристаллы Скины Улучшения" };
		foreach (var name in names) {
			Application.systemLanguage = name.Key;
			// Start is resent after each language change so the titles are rebuilt; Belarusian and
			// Russian share one set of names.
			tabs.gameObject.SendMessage ("Start");
			Assert.Equal (name.Value, string.Join (" ", tabs.text.Select (t => t.text)));
		}
		tabs.SelectVkladka (tabs.Vkladka [1]);
		for (int i = 0; i < 3; i++) {
			Assert.Equal (i == 1, tabs.Vkladka [i].activeSelf);
			Assert.Equal (i == 1 ? Color.white : Color.black, tabs.Vklad [i].color);
			Assert.Equal (i == 1 ? Color.black : Color.white, tabs.text [i].color);
		}
	}

	[Fact]
	public void ShapeChoiceKeepsTwoAtMostBlocksALockedShapeAndShowsPlayForTwo () {
		GameObject play = Choice ();
		Image kub = GameObject.Find ("KubP").GetComponent<Image> (), star = GameObject.Find ("StarP").GetComponent<Image> ();
		// Two shapes are already chosen, so the star is refused and stays black (not chosen).
		select.Star ();
		Assert.Equal ("Only two shapes can be chosen", LastToast);
		Assert.Equal (Color.black, star.color);
		// Only the star is opened in Choice, so the triangle is locked.
		select.Treeangle ();
		Assert.Same (select.Block, LastSound);
		Assert.Equal ("Go to the store to buy a triangle.", LastToast);
		select.Kub ();
		Assert.False (play.activeSelf);
		Assert.Equal (Color.black, kub.color);
		select.Star ();
		Assert.True (play.activeSelf);
		Assert.Equal (Color.white, star.color);
		// Kub dropped and Star added leaves Circle and Star, and with two chosen the play button
		// shows.
		Assert.Equal ("0110", Shapes);
	}

	[Fact]
	public void DefaultSettingKeepsTwoShapesAndChoosesCubeAndCircleForOne () {
		Choice ();
		select.Kub ();
		select.Star ();
		// With two shapes chosen, DefaultSetting keeps them as they are.
		select.DefaultSetting ();
		Assert.Equal ("0110", Shapes);
		select.Circle ();
		// With only Star left, it resets to Kub and Circle.
		select.DefaultSetting ();
		Assert.Equal ("1100", Shapes);
	}

	SelectPlayer select;

	/// <summary>
	/// One digit per shape in Kub, Circle, Star, Treeangle order, read straight from the stored
	/// ints.
	/// </summary>
	static string Shapes => string.Concat (new [] { "Kub", "Circle", "Star", "Treeangle" }.Select (SPlayerPrefs.GetInt));

	GameObject Choice () {
		// Opens the star but not the triangle.
		SPlayerPrefs.SetInt ("Open_star", 1);
		GameObject play = new GameObject ("PausePlay");
		foreach (string shape in new [] { "KubP", "CircleP", "StarP", "TriangleP" })
			Add<Image> (shape);
		Add<UILogik> ("UI").pause_level = 1;
		select = Add<SelectPlayer> ("SelectPlayer");
		select.Block = Clip ("Block");
		Application.loadedLevel = 5;
		Engine.Load ();
		Engine.Frame ();
		return play;
	}

	Text price;

	/// <summary>
	/// The stored balance is RebonsPlay.key plus the amount the shop is expected to show.
	/// </summary>
	Shop Scene (int shown = 0) {
		SPlayerPrefs.SetInt ("Money", RebonsPlay.key + shown);
		Shop shop = Build<Shop> ();
		price = Label ("Price");
		Engine.Load ();
		Engine.Frame ();
		return shop;
	}

	/// <summary>
	/// Fills each public field by its type name. Fields whose names start with "Button" get 120
	/// elements to match the 120 skins, and all other arrays get 3. A Shop field is built
	/// recursively, so Upgrade gets its own Shop, and unlisted types keep their current value.
	/// </summary>
	static T Build<T> () where T : MonoBehaviour, new() {
		T c = Add<T> (typeof (T).Name);
		foreach (FieldInfo f in typeof (T).GetFields ()) {
			int n = f.Name.StartsWith ("Button") ? 120 : 3;
			object v = f.FieldType.Name switch {
				"Text" => Label (f.Name),
				"GameObject" => new GameObject (f.Name),
				"Transform" => new GameObject (f.Name).transform,
				"AudioClip" => Clip (f.Name),
				"Sprite" => new Sprite { name = f.Name },
				"Shop" => Build<Shop> (),
				"Text[]" => Enumerable.Range (0, n).Select (i => Label ()).ToArray (),
				"Image[]" => Images (n),
				"GameObject[]" => Images (n).Select (i => i.gameObject).ToArray (),
				_ => f.GetValue (c)
			};
			f.SetValue (c, v);
		}
		return c;
	}

	static Image[] Images (int n) => Enumerable.Range (0, n).Select (i => Add<Image> ("Image")).ToArray ();

	static bool Has (string id) => PlayGames.progress.ContainsKey (id);
}
