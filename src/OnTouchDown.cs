using UnityEngine;

/// <summary>
/// Turns each new touch into an OnMouseDown message on the first 3D collider hit. Objects with only
/// 2D colliders are not found by this raycast.
/// </summary>
public class OnTouchDown : MonoBehaviour {

	// Update is called once per frame
	void Update ()
	{
	RaycastHit hit;

		for (int i = 0; i < Input.touchCount; ++i) {
			if (Input.GetTouch(i).phase.Equals(TouchPhase.Began)) {
				// Construct a ray from the current touch coordinates
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
				if (Physics.Raycast(ray, out hit)) {
					hit.transform.gameObject.SendMessage("OnMouseDown");
				}
			}
		}
	}
}
