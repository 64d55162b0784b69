// A stand-in of the Unity engine (not the engine itself): the player loop, scenes, time and files.
// Engine holds what a host needs and Unity hides; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Engine {
		// The builder of each scene, by name; a scene with none loads empty.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		// The names of the clips that started playing.
		public static List<string> sounds = new List<string> ();
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static string pending;
		static GameObject hover;

		// Takes the object out of the scene: a template that gets no messages and no mouse events.
		public static GameObject Prefab (GameObject g) {
			objects.Remove (g);
			return g;
		}

		// One frame: Awake, Start, the mouse's messages, Update, then a scene load asked for.
		public static void Frame () {
			Time.time += Time.deltaTime;
			MonoBehaviour[] scripts = Scripts ();
			foreach (MonoBehaviour s in scripts)
				if (!s.awoken && Live (s)) { s.awoken = true; GameObject.Call (s, "Awake"); }
			foreach (MonoBehaviour s in scripts)
				if (!s.started && Live (s)) { s.started = true; GameObject.Call (s, "Start"); }
			Mouse ();
			foreach (MonoBehaviour s in Scripts ())
				if (s.started && Live (s)) GameObject.Call (s, "Update");
			Input.EndFrame ();
			objects.RemoveAll (g => g.destroyed);
			if (pending != null) Load ();
		}

		public static void Reset () {
			foreach (GameObject g in objects) Object.Destroy (g);
			objects.Clear ();
			scenes.Clear ();
			sounds.Clear ();
			quit = false;
			pending = null;
			hover = null;
			Time.time = 0;
			Input.Reset ();
		}

		static MonoBehaviour[] Scripts () { return Object.FindObjectsOfType<MonoBehaviour> (); }

		static bool Live (Component c) { return !c.destroyed && c.gameObject.active; }

		static void Mouse () {
			Collider c = Physics.At (Input.mousePosition);
			GameObject hit = c == null ? null : c.gameObject;
			if (hit != hover) {
				if (hover != null) hover.SendMessage ("OnMouseExit");
				if (hit != null) hit.SendMessage ("OnMouseEnter");
				hover = hit;
			}
			if (hit == null) return;
			hit.SendMessage ("OnMouseOver");
			if (Input.GetMouseButtonDown (0)) hit.SendMessage ("OnMouseDown");
		}

		static void Load () {
			string name = pending;
			pending = null;
			foreach (GameObject g in objects) if (!g.keep) Object.Destroy (g);
			objects.RemoveAll (g => g.destroyed);
			Application.loadedLevelName = name;
			if (scenes.TryGetValue (name, out Action build)) build ();
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) { Engine.pending = name; }

		public static void Quit () { Engine.quit = true; }
	}

	public static class Resources {
		// A TextAsset from Resources/<path>.txt beside the program; null when there is none.
		public static Object Load (string path) {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists (file) ? new TextAsset { name = path, text = File.ReadAllText (file) } : null;
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Time {
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
	}
}
