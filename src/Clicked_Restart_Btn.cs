/*
 * Sends a press on this object to the game's Clicked_Btn_Restart handler as a message.
 */
using UnityEngine;

public class Clicked_Restart_Btn : MonoBehaviour {
	public GameObject MainClass;
	private Main_Game m;
	
	void Awake(){
		m = MainClass.GetComponent<Main_Game> ();
	}
	
	void OnMouseDown(){
		m.SendMessage ("Clicked_Btn_Restart");
	}
}
