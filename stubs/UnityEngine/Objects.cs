// A stand-in of the Unity engine for running the game here: objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			// The cast lets only a GameObject be passed; Unity's Destroy also takes a component
			// and removes just that, while a component here throws.
			Engine.pendingDestroy.Add((GameObject)obj);
		}

		// Copies a prefab into the scene: a new object with copies of its components, Awake at once.
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = (GameObject)(Object)original;
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			// Only public fields are copied and no children, where Unity copies serialized private
			// fields and the whole child hierarchy.
			foreach (Component c in source.components) {
				if (c != source.transform) {
					Component copy = go.Attach((Component)Activator.CreateInstance(c.GetType()));
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
						f.SetValue(copy, f.GetValue(c));
					}
				}
			}
			foreach (Component c in go.components) {
				if (c is MonoBehaviour b) {
					Engine.Call(b, "Awake");
				}
			}
			return (T)(Object)go;
		}

		public static void DontDestroyOnLoad(Object target) {
			Engine.kept.Add((GameObject)target);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		/// <summary>
		/// Any string is taken as a tag here; Unity throws for a tag that is not defined in its
		/// settings.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) {
				Engine.behaviours.Add(b);
			}
			return c;
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)Attach(new T());
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T t) {
					return t;
				}
			}
			return default(T);
		}

		public void SetActive(bool value) {
			active = value;
		}

		// Active objects only, exact name.
		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	// Constructing one with new registers nothing; only AddComponent puts it in the scene.
	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	// World position = parent's world position + localPosition; scale does not carry to children.
	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		private Transform parentTR;
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return parentTR == null ? localPosition : parentTR.position + localPosition; }
			set { localPosition = parentTR == null ? value : value - parentTR.position; }
		}

		// Setting it keeps the world position.
		public Transform parent {
			get { return parentTR; }
			set {
				Vector3 pos = position;
				parentTR?.children.Remove(this);
				parentTR = value;
				value?.children.Add(this);
				position = pos;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform Find(string name) {
			return children.Find(c => c.gameObject.name == name);
		}

		public IEnumerator GetEnumerator() {
			return children.GetEnumerator();
		}
	}
}
