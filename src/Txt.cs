using UnityEngine;

public class Txt : MonoBehaviour {

	public SpriteRenderer ParentSprite;

	// Use this for initialization
	void Start () {

		// Draws the text one sorting step above its parent sprite so it stays visible.
		GetComponent<Renderer> ().sortingOrder = ParentSprite.GetComponent<Renderer> ().sortingOrder + 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
