using UnityEngine;

/// <summary>
/// Sends a press on this object to the menu's Clicked_Btn_Play handler as a message.
/// </summary>
public class Clicked_Play_Btn : MonoBehaviour {
	public GameObject MainClass;
	private Main_Menu m;
	
	void Awake(){
		m = MainClass.GetComponent<Main_Menu> ();
	}
	
	void OnMouseDown(){
		
		m.SendMessage ("Clicked_Btn_Play");
		
	}
}
