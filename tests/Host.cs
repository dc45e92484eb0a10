using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The host's side for the tests: each test starts on an empty scene holding the persistent
/// services (RebonsPlay, AudioManager) as the menu leaves them, and builds the rest by name.
/// </summary>
public abstract class GameTest {
	protected GameTest () {
		Engine.Reset ();
		Add<RebonsPlay> ("RebonsPlay");
		Add<AudioSource> ("AudioManager").gameObject.AddComponent<AudioManager> ();
	}

	protected static T Add<T> (string name) where T : Component, new() {
		return new GameObject (name).AddComponent<T> ();
	}

	/// <summary>A shape as a level holds it: tagged Player, with a body, a sprite, a collider and an animator.</summary>
	protected static Collider2D Shape (string name) {
		GameObject shape = new GameObject (name) { tag = "Player" };
		shape.AddComponent<Rigidbody2D> ();
		shape.AddComponent<SpriteRenderer> ();
		shape.AddComponent<Animator> ();
		return shape.AddComponent<PolygonCollider2D> ();
	}

	protected static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	protected static Text Label (string name = "Text") {
		return Add<Text> (name);
	}

	protected static int Shown => SPlayerPrefs.GetInt ("Money") - RebonsPlay.key;

	protected static AudioClip LastSound => AudioManager.instance.GetComponent<AudioSource> ().lastPlayed;

	protected static string LastToast => (string)AndroidJavaObject.calls.LastOrDefault (c => c.member == "makeText").args? [1];

	protected static GooglePlayGames.PlayGamesPlatform PlayGames => GooglePlayGames.PlayGamesPlatform.Instance;
}
