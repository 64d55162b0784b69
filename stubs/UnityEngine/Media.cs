// A stand-in of the Unity engine (not the engine itself): renderers, text, particles and sound.
// Sprites and clips are blank named placeholders and nothing is drawn or heard; the sounds that start
// are listed in Engine.sounds.
namespace UnityEngine {

	public class Renderer : Component {
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material material = new Material ();

		internal override Component Clone (GameObject owner) {
			Renderer r = (Renderer)base.Clone (owner);
			r.material = new Material { color = material.color };
			return r;
		}
	}

	public class Material : Object {
		public Color color = new Color (1f, 1f, 1f);
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Sprite : Object {}

	public class TextMesh : Component {
		public string text;
		public Color color;
	}

	// Plays for its duration, by Time.time.
	public class ParticleSystem : Component {
		public float duration = 1f;
		float end;

		public bool isPlaying { get { return Time.time < end; } }
		public void Play () { end = Time.time + duration; }
		public void Clear () { end = 0f; }
	}

	public class AudioClip : Object {}

	public enum AudioRolloffMode { Logarithmic }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			Engine.sounds.Add (clip.name);
		}

		public void Stop () { isPlaying = false; }

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) { Engine.sounds.Add (clip.name); }
	}
}
