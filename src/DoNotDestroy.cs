/*
 * Keeps one music player alive across scene loads. Each frame it reads the current level name and
 * puts it in a band of 20 levels. It switches to that band's looping clip only when the band
 * changes.
 */
using UnityEngine;

public class DoNotDestroy : MonoBehaviour {

	private static DoNotDestroy instance = null;
	public AudioClip[] Music;
	private AudioSource Mus;
	private int CurrentLvl;
	private int CurrentClip;

	public static DoNotDestroy Instance {
		get { return instance; }
	}

	void Awake() {
		// Any second copy made by a later scene load is destroyed, so the music never doubles.
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(this.transform.gameObject);
		// -1 matches no band, so the first Update always starts a clip.
		CurrentClip = -1;

		Mus = gameObject.AddComponent<AudioSource> ();
		Mus.playOnAwake = false;
		Mus.rolloffMode = AudioRolloffMode.Logarithmic;
		Mus.loop = true;
	}

	void Start(){}
	
	void Update () {

		try {
			CurrentLvl = int.Parse(MadLevelManager.MadLevel.currentLevelName);
		} catch {
			// Names that are not numbers count as level 0.
			CurrentLvl = 0;
		}
		// One is added, so a level named 19 becomes 20 and picks the second band.
		CurrentLvl++;

		//change music
		if (CurrentClip != 0 && CurrentLvl < 20) {
			CurrentClip = 0;
			Mus.Stop();
			Mus.clip = Music[0];
			Mus.Play();
		}
		if (CurrentClip != 1 && CurrentLvl >= 20 && CurrentLvl < 40) {
			CurrentClip = 1;
			Mus.Stop();
			Mus.clip = Music[1];
			Mus.Play();
		}
		if (CurrentClip != 2 && CurrentLvl >= 40 && CurrentLvl < 60) {
			CurrentClip = 2;
			Mus.Stop();
			Mus.clip = Music[4];
			Mus.Play();
		}
		if (CurrentClip != 3 && CurrentLvl >= 60 && CurrentLvl < 80) {
			CurrentClip = 3;
			Mus.Stop();
			Mus.clip = Music[3];
			Mus.Play();
		}
		if (CurrentClip != 4 && CurrentLvl >= 80 && CurrentLvl < 100) {
			CurrentClip = 4;
			Mus.Stop();
			Mus.clip = Music[2];
			Mus.Play();
		}
		if (CurrentClip != 5 && CurrentLvl >= 100) {
			CurrentClip = 5;
			Mus.Stop();
			Mus.clip = Music[5];
			Mus.Play();
		}
	}
}
