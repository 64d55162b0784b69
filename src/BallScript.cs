/*
 * Gives a ball a short appear effect, a glitter effect that flickers at random while the ball is
 * visible, and a return flight to the local position it had at Start. The flight is run anew each
 * frame, so whatever moves the ball away makes it come back. Mouse pointing only counts once the
 * ball is back in place.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {

	//Flying ------------------------------------------
	private const float cSpeed = 9.5f; //Time it need to get to its Original Position from the ActualPosition = Time.deltaTime * cSpeed

	//Particles
	public GameObject Particle_Appear;
	public GameObject Particle_DisAppear;
	public GameObject Particle_Glitter;
	public bool DisplayParticles;
	/// <summary>
	/// Glitter effect made once in Start and kept for the ball's lifetime; Update plays or clears
	/// it.
	/// </summary>
	private GameObject GlitterP = null;
	/// <summary>
	/// Most recent appear or disappear effect; Update destroys it as soon as it stops playing.
	/// </summary>
	private GameObject instantiated = null;
	[HideInInspector]
	public bool PointedAt = false;
	
	//Flying
	private Vector3 OriginalPos;
	private Renderer aRenderer;
	private bool Arrived = false; //Ball has already been in its original position Once

	// Use this for initialization
	void Start () {

		// The appear effect only plays if the flag was set in the Inspector; afterwards the flag
		// is forced on.
		if (DisplayParticles) {
			DisplayPrt(true);
		}

		//Glitter
		GlitterP = (GameObject)Instantiate (Particle_Glitter, new Vector3(this.transform.position.x+0.27f,this.transform.position.y+0.34f,this.transform.position.z), this.transform.rotation);
		DisplayParticles = true;
		//Flying & Random
		OriginalPos = transform.localPosition;
		// Sorting order 20 draws the glitter above sprites with lower orders.
		GlitterP.GetComponent<Renderer> ().sortingOrder = 20;
		aRenderer = GetComponent<Renderer> ();
	}



	void DisplayPrt(bool Appearing){ //Appearing = True/False
		
		//Appearing
		if (Appearing) {
			instantiated = (GameObject)Instantiate (Particle_Appear, this.transform.position, this.transform.rotation);
			instantiated.GetComponent<Renderer> ().sortingOrder = 20;
			instantiated.GetComponent<ParticleSystem>().Play();
		}
		//Dying
		if (!Appearing) {
			instantiated = (GameObject)Instantiate (Particle_DisAppear, this.transform.position, this.transform.rotation);
			instantiated.GetComponent<Renderer> ().sortingOrder = 20;
			instantiated.GetComponent<ParticleSystem>().Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// The finished effect object is removed so each one lives only as long as its particles.
		if (instantiated != null && instantiated.GetComponent<ParticleSystem> ().isPlaying == false) {
			Destroy(instantiated);

		}

		//Glitter
		float rand = Random.Range (0, 100);
		// Random.Range with int arguments returns 0 to 99, so 91 to 99 pass: about 9 frames in 100
		// restart the glitter.
		if (rand > 90 && aRenderer.enabled == true) {
			GlitterP.GetComponent<ParticleSystem>().Play();
		}
		// A hidden ball also wipes glitter particles already on screen.
		if (aRenderer.enabled == false) {
			GlitterP.GetComponent<ParticleSystem>().Clear();
		}

		//Flying
		//X Axis
		if (transform.localPosition.x < OriginalPos.x) {
			// Each axis steps toward its target by Time.deltaTime * cSpeed units. For example, x =
			// -1, target 0 and deltaTime 0.02 move x to -0.81.
			Vector3 NewPos = transform.localPosition;
			NewPos.x = NewPos.x + Time.deltaTime * cSpeed;
			// Clamping stops an overshoot from making the ball jitter around its target.
			if (NewPos.x > OriginalPos.x) {
				NewPos.x = OriginalPos.x;
			}
			transform.localPosition = NewPos;
		}
		if (transform.localPosition.x > OriginalPos.x) {
			Vector3 NewPos = transform.localPosition;
			NewPos.x = NewPos.x - Time.deltaTime * cSpeed;
			if (NewPos.x < OriginalPos.x) {
				NewPos.x = OriginalPos.x;
			}
			transform.localPosition = NewPos;
		}
		//Y Axis
		if (transform.localPosition.y < OriginalPos.y) {
			Vector3 NewPos = transform.localPosition;
			NewPos.y = NewPos.y + Time.deltaTime * cSpeed;
			if (NewPos.y > OriginalPos.y) {
				NewPos.y = OriginalPos.y;
			}
			transform.localPosition = NewPos;
		}
		if (transform.localPosition.y > OriginalPos.y) {
			Vector3 NewPos = transform.localPosition;
			NewPos.y = NewPos.y - Time.deltaTime * cSpeed;
			if (NewPos.y < OriginalPos.y) {
				NewPos.y = OriginalPos.y;
			}
			transform.localPosition = NewPos;
		}
		
		//Arrived?
		Arrived = false;
		// OriginalPos is cut down to a Vector2 here, so z is ignored. Arrived is cleared first and
		// set again each frame, so it turns false once the ball is knocked away.
		if (Vector2.Distance(OriginalPos, new Vector2(transform.localPosition.x, transform.localPosition.y)) < 0.1f) { //At this point we can consider that object's position the same as the vector
			Arrived = true;
		}

	}

	double DegToRad(double angle){
		// Degrees to radians, e.g. 180 gives pi.
		return Mathf.PI * angle / 180.0;
	}

	//Point detection
	void OnMouseEnter(){
		// While the ball is still flying back, hovering over it does not mark it as pointed at.
		if (Arrived) {
			PointedAt = true;
		}

	}

	void OnMouseOver(){
		if (Arrived) {
			PointedAt = true;
		}
	}

	void OnMouseExit(){
		// Leaving clears the flag even if the ball never arrived.
		PointedAt = false;
	}

}
