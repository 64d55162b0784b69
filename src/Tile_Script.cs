/*
 * Animates a background tile. It starts at zero scale and grows by 0.8 per second on x and y until
 * it reaches TargetScale. Once Tile_Handler sets IsEnding, it shrinks by 0.6 per second until x
 * reaches zero. With a TargetScale of 1, growing takes about 1.25 s and shrinking about 1.7 s.
 */
using UnityEngine;

public class Tile_Script : MonoBehaviour {

	public float TargetScale;
	private const float	cSpeed = 7.5f;
	private const float	cSpeedModif = 0.7f;
	
	private Vector3 OriginalPos;
	
	[HideInInspector]
	public bool IsEnding = false;
	
	private bool DonePrepareForEnding = false;
	
	// Use this for initialization
	void Start ()
	{
	Vector3 aPos = this.transform.localPosition;
	
	OriginalPos = aPos;
	this.transform.localPosition = new Vector3(OriginalPos.x, OriginalPos.y, aPos.z);
	
	this.transform.localScale = new Vector3(0.0f, 0.0f, 1);
	DonePrepareForEnding = false;
	}

	
	// Update is called once per frame
	void Update ()
	{
	

	
	if (IsEnding == false)
	{
		// The check comes before the step, so scale can overshoot TargetScale by one frame's
		// increment.
		if (this.GetComponent<Renderer>().transform.localScale.x < TargetScale)
		{
		Vector3 aScale = this.GetComponent<Renderer>().transform.localScale;
		aScale.x += Time.deltaTime * 0.8f;
		aScale.y += Time.deltaTime * 0.8f;
		this.GetComponent<Renderer>().transform.localScale = aScale;
		}
	}
	
	
	
	if (IsEnding == true)
	{
		if (DonePrepareForEnding == false)
		{
		OriginalPos  = new Vector3(0.85f, -1f, OriginalPos.z);
		DonePrepareForEnding = true;
		}

		// Likewise, the last shrinking step can leave the scale slightly below zero.
		if (this.GetComponent<Renderer>().transform.localScale.x > 0.0f)
		{
		Vector3 aScale = this.GetComponent<Renderer>().transform.localScale;
		aScale.x -= Time.deltaTime*0.6f;
		aScale.y -= Time.deltaTime*0.6f;
		this.GetComponent<Renderer>().transform.localScale = aScale;
		}
	}

	
	}
}
