using UnityEngine;

public class Clicked_LvlSelect_Btn : MonoBehaviour {
	public GameObject MainClass;
	
	/// <summary>
	/// MainClass holds a Main_Menu or a Main_Game; both answer Clicked_Btn_LvlSelect by that exact
	/// name.
	/// </summary>
	void OnMouseDown(){
		MainClass.SendMessage ("Clicked_Btn_LvlSelect");
	}
}
