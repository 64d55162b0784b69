using UnityEngine;

/// <summary>
/// Helpers shared by the scripts.
/// </summary>
public class Utilities {

	/// <summary>
	/// Plays the clip once at that point, at that volume.
	/// </summary>
	public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume) {
		AudioSource.PlayClipAtPoint (clip, position, volume);
	}
}
