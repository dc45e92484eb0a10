// Stand-in for the Unity engine's components: sound, sprites, animators, 2D physics bodies and
// rays, textures. They keep what the scripts set; nothing is drawn, played or simulated. Sprites,
// clips and animator controllers are blank, named placeholders for the game's art.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class RuntimeAnimatorController : Object {
	}

	public class AnimatorOverrideController : RuntimeAnimatorController {
	}

	public class Material : Object {
		public Vector2 mainTextureScale = new Vector2 (1, 1);
	}

	public class WaitForEndOfFrame {
	}

	public class AudioSource : Behaviour {
		public AudioClip lastPlayed;

		public void PlayOneShot (AudioClip clip) {
			lastPlayed = clip;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position) => positions [index] = position;
		public Vector3 GetPosition (int index) => positions [index];
	}

	public class Animator : Behaviour {
		Dictionary<string, int> integers = new Dictionary<string, int> ();
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetInteger (string name, int value) => integers [name] = value;
		public int GetInteger (string name) => integers.TryGetValue (name, out int v) ? v : 0;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		public bool isKinematic;

		public Vector2 position {
			get => transform.position;
			set => transform.position = new Vector3 (value.x, value.y, transform.position.z);
		}

		// One fixed step (0.02 s) of the force.
		public void AddForce (Vector2 force) {
			// Unity applies the force during the next physics step; this stub changes velocity at
			// the call, so a force of 10 on mass 1 adds 0.2 at once.
			velocity += force / mass * 0.02f;
		}
	}

	public class Collider2D : Behaviour {
	}

	public class PolygonCollider2D : Collider2D {
		Dictionary<int, Vector2[]> paths = new Dictionary<int, Vector2[]> ();

		public void SetPath (int index, Vector2[] points) => paths [index] = points;
		public Vector2[] GetPath (int index) => paths [index];
	}

	public class Collision2D {
		public GameObject gameObject;

		public Collision2D (GameObject other) {
			gameObject = other;
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;
		public Vector2 normal;
	}

	public static class Physics2D {
		/// <summary>The ray against the box (position +- localScale / 2) of each active collider on a
		/// layer of the mask; the nearest hit, or one whose collider is null.</summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D nearest = new RaycastHit2D ();
			float best = float.MaxValue;
			direction.Normalize ();
			foreach (GameObject g in GameObject.scene) {
				Collider2D c = g.GetComponent<Collider2D> ();
				if (c == null || !g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0)
					continue;
				// Unity tests each collider's own shape; this stub uses an unrotated box from
				// position and localScale, so polygon paths and any rotation are ignored.
				Vector2 centre = g.transform.position, half = g.transform.localScale / 2;
				float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, lo = { centre.x - half.x, centre.y - half.y }, hi = { centre.x + half.x, centre.y + half.y };
				float enter = 0, exit = distance;
				Vector2 normal = direction * -1;
				for (int axis = 0; axis < 2; axis++) {
					if (Math.Abs (d [axis]) < 1e-6f) {
						if (o [axis] < lo [axis] || o [axis] > hi [axis])
							exit = -1;
						continue;
					}
					float t1 = (lo [axis] - o [axis]) / d [axis], t2 = (hi [axis] - o [axis]) / d [axis];
					if (Math.Min (t1, t2) > enter) {
						enter = Math.Min (t1, t2);
						normal = axis == 0 ? new Vector2 (-Math.Sign (d [0]), 0) : new Vector2 (0, -Math.Sign (d [1]));
					}
					exit = Math.Min (exit, Math.Max (t1, t2));
				}
				if (enter <= exit && enter < best) {
					best = enter;
					nearest = new RaycastHit2D { collider = c, point = origin + direction * enter, normal = normal };
				}
			}
			return nearest;
		}
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Object {
		byte[] pixels;
		public int width, height;

		public Texture2D (int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// There is no renderer, so the screen reads as blank.
		public void ReadPixels (Rect source, int destX, int destY) {
			// Unlike Unity, the source rectangle and destination offset are ignored and the whole
			// buffer is cleared.
			Array.Clear (pixels);
		}

		// Nothing to upload: there is no graphics card.
		public void Apply () {
		}

		public byte[] EncodeToPNG () {
			using (MemoryStream png = new MemoryStream ()) {
				new ImageWriter ().WritePng (pixels, width, height, ColorComponents.RedGreenBlue, png);
				return png.ToArray ();
			}
		}
	}
}
