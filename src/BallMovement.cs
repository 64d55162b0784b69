using UnityEngine;

public class BallMovement : MonoBehaviour {
	
	/// <summary>
	/// Nine flags, one per compass direction plus one extra, indexed as listed in the trailing
	/// comment.
	/// </summary>
	public bool[] Directions = new bool[9]; //UpLeft = 0, Up = 1, UpRight = 2, Right = 3, DownRight = 4, Down = 5, DownLeft = 6, Left = 7, Common = 8

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
