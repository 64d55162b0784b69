// A stand-in of the Unity engine (not the engine itself): objects, components and scripts. A transform
// has no parent here, so an object's local position is its world position.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		static bool Alive (Object o) { return (object)o != null && !o.destroyed; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) { return Alive (a) ? (object)a == b : !Alive (b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object b && this == b; }
		public override int GetHashCode () { return base.GetHashCode (); }

		// Clones the GameObject and every component; array fields are copied, not shared.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original, copy = new GameObject (source.name + "(Clone)");
			copy.active = source.active;
			copy.components = source.components.Select (c => c.Clone (copy)).ToList ();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object o) {
			o.destroyed = true;
			if (o is GameObject g) foreach (Component c in g.components) c.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).keep = true; }

		// The components of the active objects of the scene, as Unity's Find functions give them.
		public static T[] FindObjectsOfType<T> () where T : Component {
			return Engine.objects.Where (g => g.active && !g.destroyed).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		public static T FindObjectOfType<T> () where T : Component { return FindObjectsOfType<T> ().FirstOrDefault (); }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool active = true, keep;

		// A new object joins the scene, as in Unity; Engine.Prefab takes it out.
		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		// Calls the method of that name, private ones included, on every script of the object.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray ()) Call (c, methodName, value);
		}

		internal static void Call (Component c, string methodName, object value = null) {
			MethodInfo m = c is MonoBehaviour && !c.destroyed ? c.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			m?.Invoke (c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Component : Object {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }

		internal virtual Component Clone (GameObject owner) {
			Component c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			c.awoken = c.started = false;
			for (Type t = GetType (); t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue (c) is Array a) f.SetValue (c, a.Clone ());
			return c;
		}
	}

	public class MonoBehaviour : Component {}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3 (1f, 1f, 1f);
		public Quaternion rotation;
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public class HideInInspectorAttribute : Attribute {}

	public class TooltipAttribute : Attribute {
		public TooltipAttribute (string tooltip) {}
	}
}
