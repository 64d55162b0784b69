/*
 * Plays an optional appear effect for this object when it starts. It removes the effect object
 * once its particles stop.
 */
using UnityEngine;

public class SolBallScript : MonoBehaviour {

	//Particles
	public GameObject Particle_Appear;
	public GameObject Particle_DisAppear;
	public bool DisplayParticles;
	private GameObject instantiated = null;

	// Use this for initialization
	void Start () {
		
		// Only an Inspector-set flag plays the effect. After Start the flag stays on.
		if (DisplayParticles) {
			DisplayPrt(true);
		}

		DisplayParticles = true;
	}
	
	
	void DisplayPrt(bool Appearing){ //Appearing = True/False
		
		//Appearing
		if (Appearing) {
			instantiated = (GameObject)Instantiate (Particle_Appear, this.transform.position, this.transform.rotation);
			// Sorting order 20 draws the effect above sprites with lower orders.
			instantiated.GetComponent<Renderer> ().sortingOrder = 20;
			instantiated.GetComponent<ParticleSystem>().Play();
		}
		//Dying
		if (!Appearing) {
			// The disappear branch is only reached if something calls DisplayPrt(false).
			instantiated = (GameObject)Instantiate (Particle_DisAppear, this.transform.position, this.transform.rotation);
			instantiated.GetComponent<Renderer> ().sortingOrder = 20;
			instantiated.GetComponent<ParticleSystem>().Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Only the latest effect is tracked, so an earlier one still playing when it was replaced
		// is not removed here.
		if (instantiated != null && instantiated.GetComponent<ParticleSystem> ().isPlaying == false) {
			Destroy(instantiated);
		}

	}


}
