using UnityEngine;

/// <summary>
/// A tile grows from zero to TargetScale, and once IsEnding is set it shrinks back to zero.
/// </summary>
public class SolTile_Script : MonoBehaviour {

	//Flying ------------------------------------------
	private const float cSpeed = 7.5f;
	private const float cSpeedModif = 0.7f;
	
	//Flying
	private Vector3 OriginalPos;
	[HideInInspector]
	public bool IsEnding = false;
	public float TargetScale; //When it arrives (Start), it will be going to disapear from this Scale on; when (Ending) it was growing to this scale

	private bool DonePrepareForEnding = false;

	// Use this for initialization
	void Start () {
		Vector3 v = transform.localPosition;
		OriginalPos = v;
		transform.localPosition = new Vector3(OriginalPos.x,OriginalPos.y,v.z);
		// Starts invisible at zero x and y scale so it can grow in.
		transform.localScale = new Vector3 (0f,0f,1f);

		DonePrepareForEnding = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (IsEnding == false) {
			if (this.GetComponent<Renderer> ().transform.localScale.x < TargetScale) {
				Vector3 aScale = this.GetComponent<Renderer> ().transform.localScale;
				// Grows 0.8 per second, so reaching scale 1 takes 1.25 s; the last step may
				// overshoot TargetScale.
				aScale.x = aScale.x + Time.deltaTime * 0.8f;
				aScale.y = aScale.y + Time.deltaTime * 0.8f;
				this.GetComponent<Renderer> ().transform.localScale = aScale;
			}
		}

		if (IsEnding == true) {
			if(DonePrepareForEnding == false){
				// The home point is moved once when ending starts, but nothing here moves the tile
				// toward it.
				OriginalPos = new Vector3(1.925f,3.54f,OriginalPos.z);
				DonePrepareForEnding = true;
			}

			if(this.GetComponent<Renderer> ().transform.localScale.x > 0f){
				Vector3 aScale = this.GetComponent<Renderer> ().transform.localScale;
				// Shrinks 0.6 per second and can end slightly below zero.
				aScale.x = aScale.x - Time.deltaTime * 0.6f;
				aScale.y = aScale.y - Time.deltaTime * 0.6f;
				this.GetComponent<Renderer> ().transform.localScale = aScale;
			}
		}
	}

}
