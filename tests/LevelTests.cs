/*
 * Drives the level scripts through the stub host. Each test builds a small scene by name, wakes it
 * with Engine.Load, runs frames of a chosen length and sends the collision and trigger messages
 * physics would send. It then checks positions, saved prefs, the scene asked to load and the
 * Android calls made. Level builds the UI, finish, player objects and the four shapes a level
 * holds, End adds a target point as a child, and Far runs frames while tracking the largest x
 * reached.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest {
	/// <summary>
	/// Looks the shape up on every use, so Level or Shape ("Kub") must have run first; otherwise
	/// Find gives null and the call throws.
	/// </summary>
	static Collider2D Kub => GameObject.Find ("Kub").GetComponent<Collider2D> ();

	static Share Level (int level) {
		// Scene indices sit four above level numbers: Level (3) sets 7, the scene name the death
		// test expects on reload, and index 64 stands for level 60.
		Application.loadedLevel = level + 4;
		foreach (string name in new [] { "Main Camera", "Pointer", "StarCount", "Player1", "Player2" })
			Add<Image> (name);
		Add<EndGame> ("Finish");
		foreach (string name in new [] { "Kub", "Circle", "Star", "Treeangle" })
			Shape (name);
		// Gold and silver limits of 10 and 20; the finish tests expect medal 3 for a 2 s run and
		// medal 2 for a 15 s run on Easy.
		UILogik logik = Add<UILogik> ("UI");
		(logik.gold, logik.silver, logik.win) = (10, 20, new GameObject ("Win"));
		logik.gameObject.AddComponent<Player> ();
		Share share = logik.gameObject.AddComponent<Share> ();
		(share.win, share.share, share.diamantShare) = (logik.win, new GameObject ("Panel"), new GameObject ("Diamond"));
		(share.Level, share.best) = (Label (), Label ());
		// Hidden before Engine.Load, so no OnDisable is sent and Load wakes nothing on them; the
		// finish and share tests then check that the game shows them.
		logik.win.SetActive (false);
		share.diamantShare.SetActive (false);
		return share;
	}

	/// <summary>
	/// Goes through GameObject.SendMessage, which throws when no script on the object has the
	/// method, so a misspelled message fails the test.
	/// </summary>
	static void Send (Component to, string message, object with) => to.gameObject.SendMessage (message, with);

	static Transform End (Component start, float x, float y = 0) {
		Transform end = new GameObject ("End").transform;
		end.parent = start.transform;
		end.position = new Vector3 (x, y, 0);
		return end;
	}

	/// <summary>
	/// Runs frames of the default 0.02 s and returns the largest x seen, starting from 0, so a
	/// transform that stays at or below 0 yields 0.
	/// </summary>
	static float Far (Transform t, int frames) {
		float far = 0;
		for (int i = 0; i < frames; i++) {
			Engine.Frame ();
			far = Math.Max (far, t.position.x);
		}
		return far;
	}

	[Fact]
	public void SawRunsBetweenItsEndsAfterItsDelayAndTheAxeSwings () {
		Move_Saw saw = Add<Move_Saw> ("Saw");
		(saw.time, saw.Run) = (2, 0.5f);
		End (saw, 4);
		Topor axe = Add<Topor> ("Axe");
		(axe.Right, axe.Left, axe.speed) = (45, 315, 5);
		Engine.Load ();
		// 25 frames of 0.02 s are the 0.5 s set as saw.Run, so the saw has not yet moved right of
		// its start.
		Assert.Equal (0, Far (saw.transform, 25));
		float far = 0, high = 0, low = 0;
		// 175 more frames make 4 s in all; the saw must have touched its end at x 4 and be back
		// between 0 and 2 when the loop stops.
		for (int i = 0; i < 175; i++) {
			Engine.Frame ();
			float z = axe.transform.eulerAngles.z;
			// Maps angles above 180 to negative ones, so Left at 315 reads as -45 and the swing is
			// checked as a range around 0.
			z = z > 180 ? z - 360 : z;
			(far, high, low) = (Math.Max (far, saw.transform.position.x), Math.Max (high, z), Math.Min (low, z));
		}
		Assert.InRange (far, 4, 4.1f);
		Assert.InRange (saw.transform.position.x, 0, 2);
		Assert.InRange (high, 45, 50);
		Assert.InRange (low, -45, -40);
	}

	[Fact]
	public void PlatformRunsBetweenItsEndsCarryingThePlayer () {
		Level (1);
		Move_object platform = Add<Move_object> ("Platform");
		platform.gameObject.AddComponent<LineRenderer> ();
		platform.gameObject.AddComponent<Rigidbody2D> ();
		platform.time = 2;
		End (platform, 4);
		Engine.Load ();
		// The collision starts the carry; from here Kub must share the platform's x to three
		// decimals.
		Send (platform, "OnCollisionEnter2D", new Collision2D (Kub.gameObject));
		Transform at = platform.transform;
		// 150 frames are 3 s, enough for the platform to come within 0.1 of its end at 4.
		Assert.InRange (Far (at, 150), 3.9f, 4.1f);
		Assert.Equal (at.position.x, Kub.transform.position.x, 3);
		// After the exit Kub stays put, so 25 frames (0.5 s) later the platform is one unit behind
		// it.
		Send (platform, "OnCollisionExit2D", new Collision2D (Kub.gameObject));
		Far (at, 25);
		Assert.Equal (at.position.x + 1, Kub.transform.position.x, 3);
	}

	[Fact]
	public void SpringBouncesWithASpriteBelowLevel41ElseAnAnimator () {
		Collider2D kub = Shape ("Kub");
		Spring[] springs = { Add<Spring> ("40"), Add<Spring> ("41") };
		foreach (Spring s in springs) {
			s.gameObject.AddComponent<SpriteRenderer> ();
			s.gameObject.AddComponent<Animator> ();
			(s.power, s.on, s.enabled) = (12, new Sprite (), s.name == "40");
		}
		// Spring 41 starts disabled, so its Start waits for the second frame, when index 45 means
		// level 41; spring 40 starts under index 44, level 40.
		Application.loadedLevel = 44;
		Engine.Load ();
		Engine.Frame ();
		(Application.loadedLevel, springs [1].enabled) = (45, true);
		Engine.Frame ();
		Rigidbody2D body = kub.GetComponent<Rigidbody2D> ();
		Func<Spring, (Sprite, int)> state = s => (s.GetComponent<SpriteRenderer> ().sprite, s.GetComponent<Animator> ().GetInteger ("On"));
		foreach (Spring s in springs) {
			body.velocity = new Vector2 (3, -5);
			Send (s, "OnTriggerEnter2D", kub);
			// The shape keeps its x speed of 3 and gets power 12 as its y speed, whatever it fell
			// with.
			Assert.Equal (new Vector2 (3, 12), body.velocity);
			// Below level 41 the spring shows its on sprite and leaves the animator at 0; from 41
			// it sets the animator's On to 1 and leaves the sprite null.
			Assert.Equal ((s.name == "40" ? s.on : null, s.name == "40" ? 0 : 1), state (s));
			Send (s, "OnTriggerExit2D", kub);
			Assert.Equal ((null, 0), state (s));
		}
	}

	[Fact]
	public void WaterSplashesOnTheSideTheShapeEntered () {
		Water water = Add<Water> ("Water");
		// A 4 by 2 body: its edges lie at x ±2 and y ±1, where the splashes are expected.
		water.transform.localScale = new Vector3 (4, 2, 1);
		Collider2D kub = Shape ("Kub");
		Engine.Load ();
		Engine.Frame ();
		// Each case is the shape's place and the expected splash: from above or below the splash
		// sits on that edge at the shape's x, from a side on that edge at the shape's y, so (-2.5,
		// -0.5) gives (-2, -0.5); every case expects z -2.
		foreach (var (x, y, sx, sy) in new [] { (0f, 1.5f, 0f, 1f), (0, -1.5f, 0, -1), (2.5f, 0, 2, 0), (-2.5f, 0, -2, 0), (-2.5f, -0.5f, -2, -0.5f) }) {
			kub.transform.position = new Vector3 (x, y, 0);
			Send (water, "OnTriggerEnter2D", kub);
			GameObject drops = GameObject.Find ("WaterParticl(Clone)");
			Assert.Equal (new Vector3 (sx, sy, -2), drops.transform.position);
			// Hidden so the next Find, which skips inactive objects, returns the clone made by the
			// next entry.
			drops.SetActive (false);
			Send (water, "OnTriggerExit2D", kub);
		}
	}

	[Fact]
	public void PortalsSendShapeAndCameraToTheExitAlongItsDirection () {
		Port1 port1 = Add<Port1> ("Port1");
		Port2 port2 = Add<Port2> ("Port2");
		(port1.transform.position, port2.transform.position) = (new Vector3 (1, 0, 0), new Vector3 (10, 0, 0));
		(port1.port2, port2.port1, port1.Out1, port2.Out2) = (port2.transform, port1.transform, End (port1, 13, 4), End (port2, -2, 4));
		Transform camera = new GameObject ("Main Camera").transform;
		Collider2D kub = Shape ("Kub");
		Rigidbody2D body = kub.GetComponent<Rigidbody2D> ();
		(kub.transform.position, body.velocity) = (new Vector3 (0, 0, -1), new Vector2 (5, -3));
		Engine.Load ();
		Engine.Frame ();
		Send (port1, "OnTriggerEnter2D", kub);
		// The shape lands on Port2's exit keeping its z of -1, the camera follows at z 0, and the
		// new velocity (3, 4) points from Port2 at (10, 0) to that exit.
		Assert.Equal ((new Vector3 (13, 4, -1), new Vector3 (13, 4, 0), new Vector2 (3, 4)), (kub.transform.position, camera.position, body.velocity));
		Send (port2, "OnTriggerEnter2D", kub);
		// Back through Port2: from Port1 at (1, 0) to (-2, 4) the direction is (-3, 4), and the
		// expected velocity (-2.4, 3.2) is 0.8 times it.
		Assert.Equal ((new Vector3 (-2, 4, -1), new Vector3 (-2, 4, 0), new Vector2 (-2.4f, 3.2f)), (kub.transform.position, camera.position, body.velocity));
	}

	[Fact]
	public void TilingFollowsTheScaleAndTheSkyTheWeather () {
		SpriteRenderer ground = Add<TextureTiling> ("Ground").gameObject.AddComponent<SpriteRenderer> ();
		ground.transform.localScale = new Vector3 (3, 2, 1);
		CameraBackground weather = Add<CameraBackground> ("Main Camera");
		Pogoda sky = Add<Pogoda> ("Sky");
		sky.gameObject.AddComponent<SpriteRenderer> ();
		(sky.Norm, sky.Doz, sky.Snow) = (new Sprite (), new Sprite (), new Sprite ());
		Engine.Load ();
		// rand is picked on load from 0 to 2; setting 2 before the first frame makes the sky take
		// Snow, the third sprite.
		Assert.InRange (weather.rand, 0, 2);
		weather.rand = 2;
		Engine.Frame ();
		Assert.Equal (new Vector2 (3, 2), ground.material.mainTextureScale);
		Assert.Same (sky.Snow, sky.GetComponent<SpriteRenderer> ().sprite);
	}

	[Fact]
	public void PlayerPicksUpACrystal () {
		Level (1);
		Dolar crystal = Add<Dolar> ("Dolar");
		Collider2D saw = Add<Collider2D> ("Saw");
		Engine.Load ();
		// A collider whose object is not tagged Player, as this saw, leaves the crystal in place.
		Send (crystal, "OnTriggerStay2D", saw);
		Assert.True (crystal);
		// Two stays in a row pay once: the balance rises by 1 and the crystal is destroyed, so it
		// reads as false.
		Send (crystal, "OnTriggerStay2D", Kub);
		Send (crystal, "OnTriggerStay2D", Kub);
		Assert.Equal (1, Shown);
		Assert.False (crystal);
	}

	[Fact]
	public void DeathLeavesTheDeadPlayerAndReloadsASecondLater () {
		Level (3);
		Kill saw = Add<Kill> ("Saw");
		Engine.Load ();
		Kub.transform.position = new Vector3 (2, 3, 0);
		Send (saw, "OnCollisionEnter2D", new Collision2D (Kub.gameObject));
		Assert.Equal (new Vector3 (2, 3, 0), GameObject.Find ("DeadPlayer(Clone)").transform.position);
		// Half a second is not enough; the reload comes once the clock reaches a full second and
		// loads scene 7, the index Level (3) set.
		Engine.Frame (0.5f);
		Assert.Null (Application.loadedLevelName);
		Engine.Frame (0.5f);
		Assert.Equal ("7", Application.loadedLevelName);
	}

	[Fact]
	public void FinishSavesTimeAndMedalOpensTheNextLevelShowsTheWin () {
		Share share = Level (1);
		// Only level 1 is open; finishing it must set the second flag too.
		SPlayerPrefs.SetString ("LevelWin", "1".PadRight (60, '0'));
		Engine.Load ();
		Engine.Frame (2);
		GameObject.Find ("Finish").SendMessage ("OnTriggerEnter2D", Kub);
		Assert.Equal (2, SPlayerPrefs.GetFloat ("TimeBestLevel 1"));
		Assert.Equal (3, SPlayerPrefs.GetInt ("MedalLevel 1"));
		Assert.Equal ("11".PadRight (60, '0'), SPlayerPrefs.GetString ("LevelWin"));
		Assert.True (share.win.activeSelf && share.diamantShare.activeSelf);
	}

	[Fact]
	public void FinishingTheLastLevelOpensNothingMoreAndShowsTheWin () {
		Share share = Level (1);
		Engine.Load ();
		Application.loadedLevel = 64;
		UILogik.instance.Finish ();
		Assert.Equal (60, SPlayerPrefs.GetString ("LevelWin").Length);
		Assert.True (share.win.activeSelf);
	}

	[Fact]
	public void FinishOnEasyKeepsTheLowerTimeAndTheHigherMedal () {
		Level (2);
		SPlayerPrefs.SetInt ("Difficulty", 1);
		SPlayerPrefs.SetFloat ("TimeBestLevelEasy 2", 30);
		SPlayerPrefs.SetInt ("MedalLevelEasy 2", 1);
		Engine.Load ();
		// Time.time reaches 15 and then 25: the first finish replaces the saved 30 and medal 1
		// with 15 and 2, and the second must change neither.
		foreach (float time in new [] { 15f, 10f }) {
			Engine.Frame (time);
			UILogik.instance.Finish ();
			Assert.Equal (15, SPlayerPrefs.GetFloat ("TimeBestLevelEasy 2"));
			Assert.Equal (2, SPlayerPrefs.GetInt ("MedalLevelEasy 2"));
		}
		// Index 2 is level 3, opened on Easy by finishing level 2.
		Assert.Equal ('1', SPlayerPrefs.GetString ("LevelWinEasy") [2]);
	}

	[Fact]
	public void ShareSendsTheBestTimeInThreeLanguagesAndPaysOnce () {
		Share share = Level (3);
		// Expected in the label and shared text rounded to two decimals, as 12.35.
		SPlayerPrefs.SetFloat ("TimeBestLevel 3", 12.3456f);
		Engine.Load ();
		share.ShareScore ();
		share.ButtonShare ();
		Assert.Equal (("Level 3", "Best time: 12.35"), (share.Level.text, share.best.text));
		var calls = AndroidJavaObject.calls;
		Assert.StartsWith ("I passed level 3 for 12.35s.", (string)calls.Find (c => c.member == "putExtra" && (string)c.args [0] == "EXTRA_TEXT").args [1]);
		// The URI passed to parse, less its first seven characters, must name a file in the
		// persistent data folder.
		string png = ((string)calls.Find (c => c.member == "parse").args [0]).Substring (7);
		Assert.StartsWith (Application.persistentDataPath, png);
		// Every PNG file's signature has P as its second byte.
		Assert.Equal ((byte)'P', File.ReadAllBytes (png) [1]);
		Assert.Contains (calls, c => c.member == "startActivity");
		// The balance reaches 50 after the first share and stays there after the two later ones,
		// so the reward is paid once.
		Assert.Equal (50, Shown);
		Assert.True (share.win.activeSelf && !share.share.activeSelf && !share.diamantShare.activeSelf);
		SPlayerPrefs.SetInt ("Difficulty", 1);
		SPlayerPrefs.SetFloat ("TimeBestLevelEasy 3", 20);
		share.ShareScore ();
		// Ukrainian gets Ukrainian texts and Belarusian gets Russian ones; on Easy the best time
		// comes from the Easy key, 20.
		foreach (var (language, level, best) in new [] { (SystemLanguage.Ukrainian, "Рівень 3", "Найкращий час: 20"), (SystemLanguage.Belarusian, "Уровень 3", "Лучшее время: 20") }) {
			Application.systemLanguage = language;
			share.ButtonShare ();
			Assert.Equal ((level, best), (share.Level.text, share.best.text));
		}
		Assert.Equal (50, Shown);
	}

	[Fact]
	public void FpsShowsTheFrameRateEveryFiftyFrames () {
		FPS fps = Add<FPS> ("FPS");
		fps.fps = Label ();
		Engine.Load ();
		Far (fps.transform, 49);
		Assert.Equal ("", fps.fps.text);
		Engine.Frame ();
		// The fiftieth frame fills the label: 50 frames of 0.02 s make one second.
		Assert.Equal ("50", fps.fps.text);
		// A 0.04 s frame begins the next count of fifty and leaves the label as it was.
		Engine.Frame (0.04f);
		Assert.Equal ("50", fps.fps.text);
	}

	[Fact]
	public void TutorialHintShowsWhenTriesRunOutTheStarOpensLevel1 () {
		Tutorial tutor = Add<Tutorial> ("UI");
		tutor.gameObject.AddComponent<Tutorial1> ();
		(tutor.tutori, tutor.starUdar, tutor.hint) = (2, 1, new GameObject ("Hint"));
		GameObject spikes = Add<KillTutor> ("Spikes").gameObject, next = Add<NextTutor> ("Next").gameObject, end = Add<Enemy> ("End").gameObject;
		StarTutor star = Add<StarTutor> ("Star");
		star.tutor = tutor;
		GameObject enemy = new GameObject ("Enemy") { tag = "Enemy" };
		Collider2D kub = Shape ("Kub");
		Engine.Load ();
		// With tutori at 2 the first death on the spikes shows no hint and the second does.
		foreach (bool shown in new [] { false, true }) {
			spikes.SendMessage ("OnTriggerEnter2D", kub);
			Assert.Equal (shown, tutor.hint.activeSelf);
		}
		next.SendMessage ("OnTriggerStay2D", kub);
		Assert.False (tutor.hint.activeSelf);
		// The end does nothing while the star has not hit an enemy.
		end.SendMessage ("OnTriggerEnter2D", kub);
		Assert.Null (Application.loadedLevelName);
		// The star kills an object tagged Enemy: it is destroyed and a DeadEnemy clone appears.
		Send (star, "OnTriggerEnter2D", enemy.AddComponent<Collider2D> ());
		Assert.False (enemy);
		Assert.NotNull (GameObject.Find ("DeadEnemy(Clone)"));
		end.SendMessage ("OnTriggerEnter2D", kub);
		Assert.Equal ((1, "Level 1"), (SPlayerPrefs.GetInt ("Tutorial1"), Application.loadedLevelName));
	}

	[Fact]
	public void ExamplePlaysLevel1AsANewPlayer () {
		// Empties the scene the constructor built, so Program.Main sets up its own.
		Engine.Reset ();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Assembly.Load ("Example").GetType ("Program").GetMethod ("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke (null, null);
		Console.SetOut (console);
		// The flags show levels 1, 21 and 41, open to a new player, and 2, opened by finishing
		// level 1.
		foreach (string line in new [] { "Crystals: 1, the crystal is gone", "medal 3", "LevelWin: 110000000000000000001000000000000000000010000000000000000000", "Win panel shown: True" })
			Assert.Contains (line, output.ToString ());
	}
}
