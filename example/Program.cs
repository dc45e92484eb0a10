// The start: level 1 played from the host's side, as a new player meets it. This program does what
// the Unity player would do (builds the scene's objects, loads it, runs frames, sends the touches
// and the physics messages); every result it prints comes from the game's scripts.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	static T Add<T> (string name) where T : Component, new() {
		return new GameObject (name).AddComponent<T> ();
	}

	static GameObject Shape (string name) {
		GameObject shape = new GameObject (name) { tag = "Player" };
		shape.AddComponent<Rigidbody2D> ();
		shape.AddComponent<SpriteRenderer> ();
		shape.AddComponent<PolygonCollider2D> ();
		shape.AddComponent<Animator> ();
		return shape;
	}

	static Sprite[] Art (string name) {
		Sprite[] sprites = new Sprite[10];
		for (int i = 0; i < 10; i++)
			sprites [i] = new Sprite { name = name + " " + (i + 1) };
		return sprites;
	}

	static void Main () {
		// the persistent services, as the menu left them
		Add<RebonsPlay> ("RebonsPlay");
		Add<AudioSource> ("AudioManager").gameObject.AddComponent<AudioManager> ();

		// level 1's scene
		Add<CameraBackground> ("Main Camera").transform.position = new Vector3 (0, 0, -10);
		new GameObject ("Pointer");
		Add<EndGame> ("Finish").gameObject.AddComponent<Collider2D> ();
		GameObject.Find ("Finish").transform.position = new Vector3 (20, 0, 0);
		foreach (string name in new [] { "Player1", "Player2" })
			Add<Image> (name).gameObject.AddComponent<Animator> ();
		Add<Text> ("StarCount");
		Shape ("Kub").AddComponent<Kub> ().Pack1 = Art ("Kub");
		Shape ("Circle");
		Shape ("Star").AddComponent<Star> ().Pack1 = Art ("Star");
		Shape ("Treeangle").AddComponent<Triangle> ().Pack1 = Art ("Triangle");
		Dolar crystal = Add<Dolar> ("Dolar");
		crystal.transform.position = new Vector3 (6, 0, 0);

		GameObject ui = new GameObject ("UI");
		UILogik logik = ui.AddComponent<UILogik> ();
		logik.gold = 10;
		logik.silver = 20;
		logik.win = new GameObject ("Win");
		logik.win.SetActive (false);
		Player player = ui.AddComponent<Player> ();
		player.smoothTime = 0.3f;
		player.kub = new Sprite { name = "kub icon" };
		player.circle = new Sprite { name = "circle icon" };
		Share share = ui.AddComponent<Share> ();
		share.win = logik.win;
		share.share = new GameObject ("SharePanel");
		share.diamantShare = new GameObject ("DiamantShare");

		Application.loadedLevel = 5;
		Engine.Load ();
		Console.WriteLine ("Level " + (Application.loadedLevel - 4) + ", weather " + GameObject.Find ("Main Camera").GetComponent<CameraBackground> ().rand);
		Engine.Frame ();
		Console.WriteLine ("Shapes: " + player.Players.name + " in play (" + GameObject.Find ("Player1").GetComponent<Image> ().sprite.name + "), "
			+ GameObject.Find ("Player2").GetComponent<Image> ().sprite.name + " next");

		// hold the right move button for a second
		player.TouchRight ();
		player.TouchEnter (true);
		player.TouchDown (true);
		for (int i = 0; i < 50; i++)
			Engine.Frame ();
		Rigidbody2D body = player.Players.GetComponent<Rigidbody2D> ();
		Console.WriteLine (player.Players.name + " moves at " + body.velocity);

		// tap: the other shape takes over and reaches the crystal
		player.Tap ();
		Console.WriteLine ("Tap: " + player.Players.name + " in play");
		crystal.gameObject.SendMessage ("OnTriggerStay2D", player.Players.GetComponent<Collider2D> ());
		Console.WriteLine ("Crystals: " + (SPlayerPrefs.GetInt ("Money") - RebonsPlay.key) + ", the crystal " + (crystal ? "is still there" : "is gone"));

		for (int i = 0; i < 100; i++)
			Engine.Frame ();
		GameObject.Find ("Finish").SendMessage ("OnTriggerEnter2D", player.Players.GetComponent<Collider2D> ());
		Console.WriteLine ("Finish: best time " + SPlayerPrefs.GetFloat ("TimeBestLevel 1") + " s, medal " + SPlayerPrefs.GetInt ("MedalLevel 1") + " (3 is gold)");
		Console.WriteLine ("LevelWin: " + SPlayerPrefs.GetString ("LevelWin"));
		Console.WriteLine ("Win panel shown: " + logik.win.activeSelf + ", share bonus offered: " + share.diamantShare.activeSelf);
	}
}
