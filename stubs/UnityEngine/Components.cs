// A stand-in of the Unity engine for running the game here: renderers, sound, camera, colliders and UI text.
// It draws nothing and plays nothing: it keeps the state that the start program prints.
namespace UnityEngine {
	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class TextAsset : Object {
		public string text;
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
		public bool flipX;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop;
		public bool isPlaying;

		public void Play() {
			isPlaying = clip != null;
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Engine.sounds.Add(clip.name);
		}
	}

	// Orthographic, 100 pixels a unit, a 480x320 screen centred on the camera.
	public class Camera : Behaviour {
		public static Camera main {
			get {
				GameObject go = GameObject.Find("Main Camera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return new Vector3(transform.position.x + (position.x - 240) / 100, transform.position.y + (position.y - 160) / 100, 0);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			return new Vector3((position.x - transform.position.x) * 100 + 240, (position.y - transform.position.y) * 100 + 160, 0);
		}
	}

	public class Collider2D : Behaviour {
	}

	// size is in world units, centred on the object.
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint(Vector2 point) {
			return OverlapPoint(point, -1);
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask) {
			foreach (GameObject go in Engine.objects) {
				BoxCollider2D box = go.GetComponent<BoxCollider2D>();
				if (box != null && box.enabled && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0) {
					Vector3 pos = go.transform.position;
					if (System.Math.Abs(point.x - pos.x) <= box.size.x / 2 && System.Math.Abs(point.y - pos.y) <= box.size.y / 2) {
						return box;
					}
				}
			}
			return null;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}
}
