/*
 * Builds a small level scene from SPlayerPrefs values and named GameObjects, then drives Player
 * through Engine.Load and Engine.Frame to check shape choice, tap swapping, movement, camera,
 * pointer, skins, star hits, Kill and Trap. Level is the shared setup, and objects a test creates
 * before calling it already exist when Player first runs. Helpers such as Hold, Enemy and Hit wrap
 * the input and collision messages the tests repeat.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest {
	/// <summary>
	/// Same order as the shape flags Player reads; tests expect this order to decide which shape
	/// leads.
	/// </summary>
	static readonly string[] shapes = { "Kub", "Circle", "Star", "Treeangle" };

	// Pack p of SaveScin selects skin p % 9 + 1; the finish is straight above the start, 20 away.
	static Player Level (int level, params string[] chosen) {
		// The balance is exactly RebonsPlay.key, with nothing added to it.
		SPlayerPrefs.SetInt ("Money", RebonsPlay.key);
		foreach (string s in shapes)
			SPlayerPrefs.SetInt (s, chosen.Contains (s) ? 1 : 0);
		// Each pack is ten characters: p = 0 gives one zero, the 1, then eight zeros, so the 1
		// sits at index 1; p = 8 puts it at index 9; p = 9 wraps back to index 1. Twelve packs
		// give 120 characters.
		SPlayerPrefs.SetString ("SaveScin", string.Concat (Enumerable.Range (0, 12).Select (p => new string ('0', p % 9 + 1) + "1" + new string ('0', 8 - p % 9))));
		// The camera test later checks that z stays at -10.
		new GameObject ("Main Camera").transform.position = new Vector3 (0, 0, -10);
		new GameObject ("Pointer");
		new GameObject ("Finish").transform.position = new Vector3 (0, 20);
		foreach (string name in new [] { "Player1", "Player2" })
			Add<Image> (name).gameObject.AddComponent<Animator> ();
		Label ("StarCount");
		// dynamic lets the same three assignments reach Kub, Star and Triangle, which are
		// different component types; the Triangle component goes on the object named "Treeangle".
		foreach (dynamic skin in new MonoBehaviour[] { Shape ("Kub").gameObject.AddComponent<Kub> (), Shape ("Star").gameObject.AddComponent<Star> (), Shape ("Treeangle").gameObject.AddComponent<Triangle> () }) {
			skin.Pack1 = Art<Sprite> ("Pack1");
			skin.Pack2 = Art<Sprite> ("Pack2");
			skin.Control = Art<AnimatorOverrideController> ("Control");
		}
		// Circle gets a shape object but no skin component.
		Shape ("Circle");
		GameObject ui = new GameObject ("UI");
		ui.AddComponent<UILogik> ();
		Player player = ui.AddComponent<Player> ();
		player.smoothTime = 0.3f;
		player.Tapr = Clip ("tap");
		(player.kub, player.circle, player.star, player.treeangle) = (Art<Sprite> ("Kub") [0], Art<Sprite> ("Circle") [0], Art<Sprite> ("Star") [0], Art<Sprite> ("Treeangle") [0]);
		// Scene index is level + 4, so level 1 loads index 5.
		Application.loadedLevel = level + 4;
		Engine.Load ();
		// One frame runs the first update before any test inspects the scene.
		Engine.Frame ();
		return player;
	}

	/// <summary>
	/// Ten objects named "name 0" to "name 9", so a chosen skin index shows up in names such as
	/// "Pack1 7".
	/// </summary>
	static T[] Art<T> (string name) where T : Object, new() {
		return Enumerable.Range (0, 10).Select (i => new T { name = name + " " + i }).ToArray ();
	}

	static Image Icon (string name) => GameObject.Find (name).GetComponent<Image> ();

	/// <summary>
	/// Uses the sprite's name if the SpriteRenderer has one, otherwise the animator controller's
	/// name; the cast to Object lets ?? choose between the two types.
	/// </summary>
	static string Skin (GameObject shape) => ((Object)shape.GetComponent<SpriteRenderer> ().sprite ?? shape.GetComponent<Animator> ().runtimeAnimatorController).name;

	/// <summary>
	/// Layer 12 is the default because that is the layer the cube climbs.
	/// </summary>
	static Collider2D Wall (Vector3 at, int layer = 12) {
		Collider2D wall = Add<Collider2D> ("Wall");
		wall.transform.position = at;
		wall.gameObject.layer = layer;
		return wall;
	}

	/// <summary>
	/// The star test depends on exactly these two frames: right after Hold its speed is 2.5, and
	/// one more frame gives 3.
	/// </summary>
	static void Hold (Player player, int dir) {
		if (dir > 0)
			player.TouchRight ();
		else
			player.TouchLeft ();
		player.TouchEnter (true);
		player.TouchDown (true);
		Engine.Frame ();
		Engine.Frame ();
	}

	/// <summary>
	/// Tagged "Enemy" with a "udar" clip, which the star's hits are expected to play.
	/// </summary>
	static Kill Enemy (string name) {
		Kill enemy = Add<Kill> (name);
		enemy.gameObject.tag = "Enemy";
		enemy.StarUdar = Clip ("udar");
		return enemy;
	}

	/// <summary>
	/// Delivers the collision to the star first and then to the enemy. The returned bool uses
	/// Unity's Object-to-bool conversion, so false means the enemy was destroyed.
	/// </summary>
	static bool Hit (GameObject star, Kill enemy) {
		star.SendMessage ("OnCollisionEnter2D", new Collision2D (enemy.gameObject));
		enemy.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (star));
		return enemy;
	}

	[Fact]
	public void TheFirstChosenShapePlaysAndTapSwapsToTheOtherInItsPlace () {
		Player player = Level (1, "Kub", "Circle");
		// The hidden second shape has no object until a tap brings it in; tapping back reuses this
		// same kub object.
		GameObject kub = player.Players;
		Assert.Equal ("Kub", kub.name);
		Assert.Null (GameObject.Find ("Circle"));
		Assert.Equal ("Circle 0", Icon ("Player2").sprite.name);
		kub.transform.position = new Vector3 (3, 4);
		player.Tap ();
		Assert.Equal ("Circle", player.Players.name);
		Assert.Equal (kub.transform.position, player.Players.transform.position);
		Assert.False (kub.activeSelf);
		Assert.Equal (Color.white, Icon ("Player2").color);
		Assert.Same (player.Tapr, LastSound);
		player.Players.transform.position = new Vector3 (5, 6);
		player.Tap ();
		Assert.Same (kub, player.Players);
		Assert.Equal (new Vector3 (5, 6), kub.transform.position);
	}

	/// <summary>
	/// Level 60 shows icons through Animator "Pl" values 3 and 4, which are the 1-based places of
	/// Star and Treeangle in shapes. The counter sits at x = 51 when the star is second and at -51
	/// when it leads.
	/// </summary>
	[Theory]
	[InlineData (1, "Circle", "Star", 51)]
	[InlineData (60, "Star", "Treeangle", -51)]
	public void ShapesLeadInKubCircleStarTriangleOrderWithTheStarCounterOnTheStarsSide (int level, string first, string second, int counterX) {
		Player player = Level (level, second, first);
		Assert.Equal (first, player.Players.name);
		Assert.Null (GameObject.Find (second));
		Assert.Equal (counterX, GameObject.Find ("StarCount").GetComponent<RectTransform> ().anchoredPosition.x);
		if (level <= 40) {
			Assert.Equal (first + " 0", Icon ("Player1").sprite.name);
			Assert.Equal (second + " 0", Icon ("Player2").sprite.name);
		} else {
			Assert.Equal (3, Icon ("Player1").GetComponent<Animator> ().GetInteger ("Pl"));
			Assert.Equal (4, Icon ("Player2").GetComponent<Animator> ().GetInteger ("Pl"));
		}
	}

	[Fact]
	public void TapBackFromTheTriangleLeavesACopyAndStepsToTheFirstFreeSideUnderTheCap () {
		Player player = Level (1, "Kub", "Treeangle");
		GameObject kub = player.Players;
		// Walls are added at the first three results, so the cube goes up, then right once up is
		// blocked, then left. With all three blocked it stays at zero and no copy is made. After
		// three extra frames it goes left again.
		Vector3[] steps = { Vector3.up, Vector3.right, Vector3.left, Vector3.zero, Vector3.left };
		for (int i = 0; i < steps.Length; i++) {
			if (i == 4)
				Engine.Frame (3);
			kub.transform.position = Vector3.zero;
			player.Tap ();
			player.Tap ();
			Assert.Equal (steps [i], kub.transform.position);
			GameObject copy = GameObject.Find ("Triangle(Clone)");
			Assert.Equal (i != 3, (bool)copy);
			if (copy) {
				Assert.Equal (new Vector3 (0, 0, 2), copy.transform.position);
				// Renaming keeps the next Find from matching an earlier copy, so each step only
				// sees a copy it made itself.
				copy.name = "Copy";
			}
			if (i < 3)
				Wall (steps [i]);
		}
	}

	[Fact]
	public void MoveButtonsSetMoweOnlyWhileEnteredAndHeld () {
		Player player = Level (1, "Kub", "Circle");
		Hold (player, 1);
		Assert.Equal (1, player.Mowe);
		Hold (player, -1);
		Assert.Equal (-1, player.Mowe);
		// Leaving the button, or entering without holding, drops Mowe back to 0 after a frame.
		player.TouchEnter (false);
		Engine.Frame ();
		Assert.Equal (0, player.Mowe);
		player.TouchEnter (true);
		player.TouchDown (false);
		Engine.Frame ();
		Assert.Equal (0, player.Mowe);
	}

	[Theory]
	[InlineData (20, 0)]
	[InlineData (21, 12)]
	[InlineData (40, 12)]
	[InlineData (41, 0)]
	public void CameraFollowsThePlayerButNotBelow12InLevels21To40 (int level, float y) {
		Player player = Level (level, "Kub", "Circle");
		player.Players.transform.position = new Vector3 (10, 0);
		// 200 frames give the 0.3 s smoothing time room to settle within two decimal places.
		for (int i = 0; i < 200; i++)
			Engine.Frame ();
		Vector3 camera = GameObject.Find ("Main Camera").transform.position;
		Assert.Equal (10, camera.x, 2);
		// Levels 21 to 40 keep the camera at y 12 or higher, while levels 20 and 41 follow the
		// player to y 0.
		Assert.Equal (y, camera.y, 2);
		Assert.Equal (-10, camera.z);
	}

	[Fact]
	public void PointerTurnsTowardTheFinishAndHidesWithin5OfIt () {
		Player player = Level (1, "Kub", "Circle");
		Transform pointer = GameObject.Find ("Pointer").transform;
		Assert.Equal (18, pointer.eulerAngles.z, 3);
		Assert.Equal (new Vector3 (0, 0, -9), pointer.position);
		// The finish is at y 20, so y 15 is 5 away and the pointer hides; at y 14 it is 6 away and
		// shows again.
		player.Players.transform.position = new Vector3 (0, 15);
		Engine.Frame ();
		Assert.False (pointer.gameObject.activeSelf);
		player.Players.transform.position = new Vector3 (0, 14);
		Engine.Frame ();
		Assert.True (pointer.gameObject.activeSelf);
	}

	[Fact]
	public void CubeRunsWithMoweAndClimbsAWallOnlyOnLayer12 () {
		// The wall starts on layer 0, so the first hold just runs right at speed 5 under normal
		// gravity.
		Collider2D wall = Wall (Vector3.right, 0);
		Player player = Level (1, "Kub", "Circle");
		Rigidbody2D body = player.Players.GetComponent<Rigidbody2D> ();
		Hold (player, 1);
		Assert.Equal (new Vector2 (5, 0), body.velocity);
		Assert.Equal (1, body.gravityScale);
		// Moving the wall to layer 12 switches the cube to climbing: it moves up at 5 with gravity
		// off.
		wall.gameObject.layer = 12;
		Engine.Frame ();
		Assert.Equal (0, body.velocity.x);
		Assert.Equal (5, body.velocity.y);
		Assert.Equal (0, body.gravityScale);
	}

	[Theory]
	[InlineData (1, "Pack1 1", "Pack1 7")]
	[InlineData (21, "Pack2 2", "Pack2 8")]
	[InlineData (41, "Control 3", "Control 9")]
	public void CubeAndStarWearTheSkinChosenInTheirPackForTheLevel (int level, string kub, string star) {
		// The expected names follow from Level's SaveScin. The cube reads packs 0 to 2 and the
		// star packs 6 to 8 by level band; for example, at level 21 the cube uses pack 1 and gets
		// skin 2, and the star uses pack 7 and gets skin 8.
		Player player = Level (level, "Kub", "Star");
		GameObject cube = player.Players;
		player.Tap ();
		Engine.Frame ();
		Assert.Equal (kub, Skin (cube));
		Assert.Equal (star, Skin (player.Players));
	}

	[Fact]
	public void StarRunsWithMoweAndCountsEnemyHitsDownFromLevelStarPlus3 () {
		SPlayerPrefs.SetInt ("LevelStar", 1);
		GameObject box = new GameObject ("Box"), enemy = new GameObject ("Saw") { tag = "Enemy" };
		Player player = Level (1, "Star", "Treeangle");
		Rigidbody2D body = player.Players.GetComponent<Rigidbody2D> ();
		Hold (player, 1);
		// Speed grows by 0.5 a frame: 2.5 after Hold and 3 one frame later.
		Assert.Equal (2.5f, body.velocity.x);
		Engine.Frame ();
		Assert.Equal (3, body.velocity.x);
		Hold (player, -1);
		Assert.Equal (-2.5f, body.velocity.x);
		for (int i = 0; i < 30; i++)
			Engine.Frame ();
		// Thirty frames to the left would reach -17.5 at that rate, but the speed is held at -15.
		Assert.Equal (-15, body.velocity.x);
		Text count = GameObject.Find ("StarCount").GetComponent<Text> ();
		// LevelStar 1 plus 3 gives "4". The box is untagged, so hitting it uses no count; four
		// enemy hits count 3, 2, 1 and then leave the text empty.
		Assert.Equal ("4", count.text);
		player.Players.SendMessage ("OnCollisionEnter2D", new Collision2D (box));
		foreach (string left in new [] { "3", "2", "1", "" }) {
			player.Players.SendMessage ("OnCollisionEnter2D", new Collision2D (enemy));
			Assert.Equal (left, count.text);
		}
	}

	[Fact]
	public void TriangleRunsWithMoweCappedAt5AndWearsItsSkin () {
		Player player = Level (21, "Kub", "Treeangle");
		// One tap puts the triangle in play; at level 21 it wears pack 10, which gives skin "Pack2
		// 2".
		player.Tap ();
		Rigidbody2D body = player.Players.GetComponent<Rigidbody2D> ();
		Hold (player, 1);
		Assert.Equal (5, body.velocity.x);
		Hold (player, -1);
		Assert.Equal (-5, body.velocity.x);
		Assert.Equal ("Pack2 2", Skin (player.Players));
	}

	[Fact]
	public void KillKillsOnlyThePlayer () {
		Kill saw = Add<Kill> ("Saw");
		GameObject box = new GameObject ("Box");
		Player player = Level (3, "Kub", "Circle");
		// Hitting an object that is not the player spawns no DeadPlayer.
		saw.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (box));
		Assert.Null (GameObject.Find ("DeadPlayer(Clone)"));
		player.Players.transform.position = new Vector3 (4, 5);
		saw.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (player.Players));
		Assert.Equal (new Vector3 (4, 5), GameObject.Find ("DeadPlayer(Clone)").transform.position);
		Assert.False (player.Players.GetComponent<SpriteRenderer> ().enabled);
	}

	[Fact]
	public void StarBreaksEnemiesWhileItHasHitsLeftThenDiesButDnoAlwaysKills () {
		SPlayerPrefs.SetInt ("LevelStar", 1);
		Kill[] enemies = { Enemy ("Dno"), Enemy ("Saw"), Enemy ("Saw"), Enemy ("Saw"), Enemy ("Saw") };
		GameObject star = Level (1, "Star", "Treeangle").Players;
		Assert.True (Hit (star, enemies [0]));
		// Renamed so the later Find only sees DeadPlayer objects spawned after this point. Dno
		// killed the star even though it still had hits left.
		GameObject.Find ("DeadPlayer(Clone)").name = "Dead";
		for (int i = 1; i < 4; i++) {
			Assert.False (Hit (star, enemies [i]));
			Assert.Equal (new Vector3 (0, 0, -3), GameObject.Find ("DeadEnemy(Clone)").transform.position);
			Assert.Equal ("udar", LastSound.name);
		}
		// Three saws broke with no player death; the fourth saw survives and the star dies.
		Assert.Null (GameObject.Find ("DeadPlayer(Clone)"));
		Assert.True (Hit (star, enemies [4]));
		Assert.True (GameObject.Find ("DeadPlayer(Clone)"));
	}

	[Fact]
	public void TrapDropsItsEnemyWhenThePlayerEnters () {
		Trap trap = Add<Trap> ("Trap");
		Rigidbody2D stone = Add<Rigidbody2D> ("Stone");
		Collider2D box = Add<Collider2D> ("Box"), player = Level (1, "Kub", "Circle").Players.GetComponent<Collider2D> ();
		// The first entry happens before Enemy is set; the untagged box then leaves the stone
		// kinematic, and only the player's entry releases it.
		trap.gameObject.SendMessage ("OnTriggerEnter2D", player);
		trap.Enemy = stone;
		stone.isKinematic = true;
		trap.gameObject.SendMessage ("OnTriggerEnter2D", box);
		Assert.True (trap.Enemy.isKinematic);
		trap.gameObject.SendMessage ("OnTriggerEnter2D", player);
		Assert.False (trap.Enemy.isKinematic);
	}
}
