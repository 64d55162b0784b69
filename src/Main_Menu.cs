using UnityEngine;

/// <summary>
/// Same 25 frame delayed load as Main_Game. Play goes to the last unlocked level of the "Levels"
/// group.
/// </summary>
public class Main_Menu : MonoBehaviour {

int	LoadLvlDelay = 0;
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	if (LoadLvlDelay > 0 && LvlSelect == false)
	{
	LoadLvlDelay--;

		// To last unlocked level
		if (LoadLvlDelay <= 0)
		{
		MadLevelManager.MadLevel.LoadLevelByName(MadLevelManager.MadLevel.FindLastUnlockedLevelName("Levels"));
		}
		
	}
	
	// Lvl select case
	if (LoadLvlDelay > 0 && LvlSelect == true)
	{
		LoadLvlDelay--;

		
		if (LoadLvlDelay <= 0)
		{
		MadLevelManager.MadLevel.LoadLevelByName("Level Select");
		}
		
	}
	
	}
	
	
	
	void Clicked_Btn_Play()
	{
	LoadLvlDelay = 25;
	}
	
	private bool LvlSelect;
	void Clicked_Btn_LvlSelect()
	{
	LvlSelect = true;
	LoadLvlDelay = 25;
	}
	
	private bool ExitPanel_Animating = false;
	public GameObject[] Activatables;
	
	void Clicked_Btn_Exit()
	{
	Application.Quit();
	}
	
}
