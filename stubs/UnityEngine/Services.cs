// A stand-in of the Unity engine for running the game here: input, resources, saved values and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Touch {
		public Vector2 position;
	}

	// Keys, the mouse and touches are fed by Engine; axes and buttons are the input settings.
	public static class Input {
		public static bool touchSupported { get { return Engine.touchSupported; } }
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch[] touches { get { return Engine.touches.Select(p => new Touch { position = p }).ToArray(); } }
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && Engine.mouseDown;
		}

		public static float GetAxisRaw(string axisName) {
			string[] keys = Engine.axes[axisName];
			return (Engine.keys.Contains(keys[1]) ? 1 : 0) - (Engine.keys.Contains(keys[0]) ? 1 : 0);
		}

		public static bool GetButton(string buttonName) {
			return Engine.keys.Contains(Engine.buttons[buttonName]);
		}
	}

	public static class Resources {
		private static Dictionary<string, Sprite[]> spriteSheets = new Dictionary<string, Sprite[]>();

		private static string Folder(string path) {
			return Path.Combine(AppContext.BaseDirectory, "Resources", path);
		}

		// A prefab registered under that path, else the CSV file there as a TextAsset, else null.
		public static Object Load(string path) {
			if (Engine.prefabs.TryGetValue(path, out GameObject prefab)) {
				return prefab;
			}
			string file = Folder(path) + ".csv";
			return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
		}

		// Square cells as wide as each PNG is high, named <file>_<index>; loaded once and kept.
		public static T[] LoadAll<T>(string path) where T : Object {
			if (!spriteSheets.TryGetValue(path, out Sprite[] sprites)) {
				List<Sprite> list = new List<Sprite>();
				foreach (string file in Directory.GetFiles(Folder(path), "*.png").OrderBy(f => f)) {
					byte[] png = File.ReadAllBytes(file);
					int width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
					int height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
					for (int i = 0; i < width / height; i++) {
						list.Add(new Sprite { name = Path.GetFileNameWithoutExtension(file) + "_" + i });
					}
				}
				sprites = list.ToArray();
				spriteSheets[path] = sprites;
			}
			return (T[])(object)sprites;
		}
	}

	// Kept in a plain text file, a line of key, tab and value each, so that a save outlives a restart.
	public static class PlayerPrefs {
		internal static Dictionary<string, string> values;

		private static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(Engine.prefsPath)) {
						foreach (string line in File.ReadAllLines(Engine.prefsPath)) {
							string[] kv = line.Split('\t', 2);
							values[kv[0]] = kv[1];
						}
					}
				}
				return values;
			}
		}

		public static void SetInt(string key, int value) {
			Values[key] = value.ToString();
		}

		public static int GetInt(string key, int defaultValue) {
			return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static string GetString(string key, string defaultValue) {
			return Values.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.prefsPath)));
			File.WriteAllLines(Engine.prefsPath, Values.Select(kv => kv.Key + "\t" + kv.Value));
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			SceneManagement.SceneManager.LoadScene(name);
		}

		// Nothing is fetched: the address is kept for the start program to print.
		public static void OpenURL(string url) {
			Engine.urls.Add(url);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// At the end of the frame every object not kept by DontDestroyOnLoad is destroyed and the scene is built.
		public static void LoadScene(string sceneName) {
			Engine.pendingScene = sceneName;
		}
	}
}
