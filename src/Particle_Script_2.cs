using UnityEngine;

/// <summary>
/// Draws the snow on the default layer at order 3, then starts it.
/// </summary>
public class Particle_Script_2 : MonoBehaviour {

	public ParticleSystem SnowStorm;
	
	// Use this for initialization
	void Start () 
	{
	SnowStorm.GetComponent<Renderer>().sortingLayerName = "Default";
	SnowStorm.GetComponent<Renderer>().sortingOrder = 3;
	SnowStorm.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	
	
	}
}
