/*
 * Puts four leaf particle systems on the Default sorting layer with rising sorting orders 3 to 6,
 * so each later system draws over the earlier ones. All four start when the scene begins.
 */
using UnityEngine;

public class Particle_Script : MonoBehaviour {

	public ParticleSystem Leaves_1;
	public ParticleSystem Leaves_2;
	public ParticleSystem Leaves_3;
	public ParticleSystem Leaves_4;
	
	// Use this for initialization
	void Start () 
	{
	Leaves_1.GetComponent<Renderer>().sortingLayerName = "Default";
	Leaves_1.GetComponent<Renderer>().sortingOrder = 3;
	Leaves_1.Play();
	
	Leaves_2.GetComponent<Renderer>().sortingLayerName = "Default";
	Leaves_2.GetComponent<Renderer>().sortingOrder = 4;
	Leaves_2.Play();
	
	Leaves_3.GetComponent<Renderer>().sortingLayerName = "Default";
	Leaves_3.GetComponent<Renderer>().sortingOrder = 5;
	Leaves_3.Play();
	
	Leaves_4.GetComponent<Renderer>().sortingLayerName = "Default";
	Leaves_4.GetComponent<Renderer>().sortingOrder = 6;
	Leaves_4.Play();
	


	}
	
	// Update is called once per frame
	void Update () 
	{
	
	
	
	}
}
