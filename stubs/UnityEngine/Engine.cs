// A stand-in of the Unity engine for running the game here. Unity cannot run on this machine, so this
// keeps the scene's objects and runs their frames; the start program (example/) builds the scenes,
// feeds input through the members below and prints what the screen shows. Only the start program
// and the tests call this class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<GameObject> pendingDestroy = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string pendingScene;

		public static string scene;
		public static int frame;
		public static string prefsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game", "PlayerPrefs.txt");

		// Input: keys held, the input settings, a mouse click this frame and the touches held.
		public static HashSet<string> keys = new HashSet<string>();
		public static Dictionary<string, string[]> axes = new Dictionary<string, string[]>();
		public static Dictionary<string, string> buttons = new Dictionary<string, string>();
		public static bool mouseDown;
		public static Vector3 mousePosition;
		public static List<Vector2> touches = new List<Vector2>();
		public static bool touchSupported;

		// What the game played and opened, for the start program to print and clear.
		public static List<string> sounds = new List<string>();
		public static List<string> urls = new List<string>();

		public static IEnumerable<GameObject> Objects { get { return objects; } }

		public static void Reset() {
			objects.Clear();
			behaviours.Clear();
			pendingDestroy.Clear();
			kept.Clear();
			prefabs.Clear();
			scenes.Clear();
			pendingScene = null;
			scene = null;
			frame = 0;
			keys.Clear();
			mouseDown = false;
			touches.Clear();
			sounds.Clear();
			urls.Clear();
			PlayerPrefs.values = null;
		}

		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		// The prefab leaves the scene and is only copied by Instantiate.
		public static void RegisterPrefab(string path, GameObject prefab) {
			Remove(prefab);
			prefabs[path] = prefab;
		}

		internal static void Call(MonoBehaviour b, string method) {
			Type type = b.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m)) {
				m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, method)] = m;
			}
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		private static void Remove(GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) {
				Remove(child.gameObject);
			}
			go.transform.parent?.children.Remove(go.transform);
			objects.Remove(go);
			behaviours.RemoveAll(b => b.gameObject == go);
		}

		// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then calls Awake.
		public static void Load(string name) {
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToArray()) {
				Remove(go);
			}
			pendingDestroy.Clear();
			scene = name;
			int first = behaviours.Count;
			scenes[name]();
			foreach (MonoBehaviour b in behaviours.Skip(first).ToArray()) {
				if (b.gameObject.activeInHierarchy) {
					Call(b, "Awake");
				}
			}
		}

		// Start, then Update, in creation order; then pending destroys; then a pending load.
		public static void Frame() {
			frame++;
			MonoBehaviour[] list = behaviours.ToArray();
			foreach (MonoBehaviour b in list) {
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start");
				}
			}
			// An object shown during the Update pass waits for the next frame, as one hidden stops at once.
			MonoBehaviour[] updating = list.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy).ToArray();
			foreach (MonoBehaviour b in updating) {
				if (b.enabled && b.gameObject.activeInHierarchy) {
					Call(b, "Update");
				}
			}
			foreach (GameObject go in pendingDestroy.ToArray()) {
				Remove(go);
			}
			pendingDestroy.Clear();
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				Load(name);
			}
		}

		public static void Run(int frames) {
			for (int i = 0; i < frames; i++) {
				Frame();
			}
		}
	}
}
