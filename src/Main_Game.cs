/*
 * Holds the scene-leaving buttons of the game screen. Each click handler arms a 25-frame countdown
 * and sets flags. When the countdown reaches zero, Update loads Main Menu, reloads the current
 * level, or opens Level Select.
 */
using UnityEngine;

public class Main_Game : MonoBehaviour
{
int	LoadLvlDelay = 0;
bool Load_CurrentLvl = false;
bool Load_LvlSelect = false;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	if (LoadLvlDelay > 0)
	{
	// The delay counts frames, not seconds.
	LoadLvlDelay--;

		// To menu
		if (LoadLvlDelay <= 0)
		{
		
			
			if (Load_LvlSelect == false)
			{
			if (Load_CurrentLvl == false)
			{
			MadLevelManager.MadLevel.LoadLevelByName("Main Menu");
			}
			
			
			if (Load_CurrentLvl == true)
			{
			MadLevelManager.MadLevel.LoadLevelByName(MadLevelManager.MadLevel.currentLevelName);
			}
			
			
			}
			
			// Load_LvlSelect overrides the other two choices, because the first branch is skipped
			// whenever it is set.
			if (LoadLvlDelay <= 0 && Load_LvlSelect == true)
			{
			MadLevelManager.MadLevel.LoadLevelByName("Level Select");
			}
			
			
			
			
		}
		
	}
	
	}
	
	
	void Clicked_Btn_ToMenu()
	{
	LoadLvlDelay = 25;
	Load_CurrentLvl = false;
	}
	
	void Clicked_Btn_LvlSelect()
	{
	LoadLvlDelay = 25;
	Load_LvlSelect = true;
	}
	
	void Clicked_Btn_Restart()
	{
	LoadLvlDelay = 25;
	Load_CurrentLvl = true;
	}
	
}
