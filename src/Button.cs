using UnityEngine;

/// <summary>
/// Animates a press on a sprite button. A press shrinks it to 84% of its starting scale and darkens
/// it, then it grows back to full size and turns white again.
/// </summary>
public class Button : MonoBehaviour {

	private bool Animated = false;
	private float DefaultAnimSet;
	private float AnimSet;
	public bool DisabledBtn = false;

	// Use this for initialization
	void Start () {
		// The starting x scale is the rest size. x and y both follow it while z is kept.
		AnimSet = GetComponent<Renderer> ().transform.localScale.x;
		DefaultAnimSet = AnimSet;
		Animated = false;
	}
	
	// Update is called once per frame
	void Update () {

		// The shrink rate is 85% of the rest size per second, so with a rest size of 1 shrinking
		// lasts about 0.19 s.
		if (Animated && AnimSet > DefaultAnimSet - DefaultAnimSet*0.16f){

			AnimSet -= Time.deltaTime * (DefaultAnimSet*0.85f);

			//Scale
			GetComponent<Renderer>().transform.localScale = new Vector3(AnimSet, AnimSet, GetComponent<Renderer>().transform.localScale.z);

			//Color
			float white = DefaultAnimSet-1;
			white += 0.1f;
			// The tint equals scale minus rest size plus 0.9. With a rest size of 1 it fades from
			// 0.9 grey to 0.74.
			GetComponent<Renderer> ().material.color = new Color (AnimSet-white,AnimSet-white,AnimSet-white);

			//Done
			if (AnimSet <= DefaultAnimSet - DefaultAnimSet*0.16f){
				Animated = false;
			}
		}


		// The grow phase uses an offset one 0.1 higher, so the tint climbs from 0.84 back toward
		// 1.
		if (!Animated && AnimSet < DefaultAnimSet) {
			AnimSet += Time.deltaTime * (DefaultAnimSet*0.85f);

			//Scale
			GetComponent<Renderer>().transform.localScale = new Vector3(AnimSet, AnimSet, GetComponent<Renderer>().transform.localScale.z);
			
			//Color
			float white = DefaultAnimSet-1;
			GetComponent<Renderer> ().material.color = new Color (AnimSet-white,AnimSet-white,AnimSet-white);
		}

		// At rest this runs every frame. It snaps back any overshoot and resets the colour to
		// white.
		if (AnimSet >=  DefaultAnimSet){
			AnimSet =  DefaultAnimSet;
			GetComponent<Renderer>().transform.localScale = new Vector3(AnimSet, AnimSet, GetComponent<Renderer>().transform.localScale.z);
			GetComponent<Renderer> ().material.color = new Color (1f,1f,1f);
		}


	}


	void OnMouseDown(){
		// A disabled button ignores presses, so it never animates.
		if (!DisabledBtn) {
			Animated = true;
		}
	}
}
