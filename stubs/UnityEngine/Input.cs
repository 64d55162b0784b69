// A stand-in of the Unity engine (not the engine itself): mouse, touches, camera and colliders.
// A screen point is a world point, as under a plain orthographic camera.
using System.Collections.Generic;

namespace UnityEngine {

	public static class Input {
		static bool held, wasHeld;
		static List<Touch> touches = new List<Touch> ();

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetMouseButton (int button) { return held; }
		public static bool GetMouseButtonDown (int button) { return held && !wasHeld; }
		public static bool GetMouseButtonUp (int button) { return !held && wasHeld; }

		// The host's hand: where the mouse is and whether its button is held; a touch lasts one frame.
		public static void SetMouse (Vector3 position, bool pressed) { mousePosition = position; held = pressed; }
		public static void BeginTouch (Vector2 position) { touches.Add (new Touch { position = position, phase = TouchPhase.Began }); }

		internal static void EndFrame () {
			wasHeld = held;
			touches.Clear ();
		}

		internal static void Reset () {
			SetMouse (new Vector3 (), false);
			EndFrame ();
		}
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Camera : Component {
		public static Camera main { get { return Object.FindObjectOfType<Camera> (); } }

		public Ray ScreenPointToRay (Vector3 position) { return new Ray { origin = position }; }
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform { get; internal set; }
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			Collider c = At (ray.origin);
			hit = new RaycastHit { transform = c == null ? null : c.transform };
			return c != null;
		}

		// The collider of an active object under that point.
		internal static Collider At (Vector3 point) {
			foreach (GameObject g in Engine.objects) {
				Collider c = g.active && !g.destroyed ? g.GetComponent<Collider> () : null;
				if (c != null && c.Contains (point)) return c;
			}
			return null;
		}
	}

	public abstract class Collider : Component {
		internal abstract bool Contains (Vector3 point);
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3 (1f, 1f, 1f);

		internal override bool Contains (Vector3 p) {
			Vector3 at = transform.position, scale = transform.localScale;
			return System.Math.Abs (p.x - at.x) * 2 <= size.x * scale.x && System.Math.Abs (p.y - at.y) * 2 <= size.y * scale.y;
		}
	}
}
