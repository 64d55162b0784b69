/*
 * Sends a press on this object to the tile handler's Undo method as a message.
 */
using UnityEngine;

public class UndoBtn_Click : MonoBehaviour {
	
	public GameObject TileClass;
	private Tile_Handler m;
	
	void Awake(){
		m = TileClass.GetComponent<Tile_Handler> ();
	}
	
	void OnMouseDown(){
		m.SendMessage ("Undo");
		
	}
}
