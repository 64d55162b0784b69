/*
 * Sends a press on this object to the menu's Clicked_Btn_Exit handler as a message.
 */
using UnityEngine;

/// <summary>
/// MainClass must hold a Main_Menu component.
/// </summary>
public class Clicked_ExitBtn : MonoBehaviour {
	public GameObject MainClass;
	private Main_Menu m;

	void Awake(){
		m = MainClass.GetComponent<Main_Menu> ();
	}

	void OnMouseDown(){
		m.SendMessage ("Clicked_Btn_Exit");
	}

}
