/*
 * Shows the player-facing level number and restyles the scene once at startup, according to which
 * band of twenty levels the number falls in. Start writes "Level N" into the TextMesh on the same
 * object. It then picks a text color, swaps sprites on shared objects and toggles objects in
 * Activatables for that band. The inspector arrays must be filled far enough for the indexes used:
 * Activatables up to 22, ColorTemplates up to 4 and ReplacementSprites up to 3.
 */
using UnityEngine;

public class Level_Counter : MonoBehaviour {

	private TextMesh aText;
	public Color[] ColorTemplates;
	public GameObject[] Activatables;
	public Sprite[] ReplacementSprites;
	// Use this for initialization
	void Start () 
	{
	aText = this.gameObject.GetComponent<TextMesh>();
	// The current level name must parse as an integer, or int.Parse throws. The shown number is
	// one higher, so a level named "19" displays "Level 20".
	int lvl = int.Parse(MadLevelManager.MadLevel.currentLevelName);
	lvl++;
	aText.text = "Level " + lvl.ToString();
	
	if (lvl < 20)
	{
		aText.color = ColorTemplates[0];
	}
	
	
	
	// World HUB content setup
	if (lvl == 1)
	{
	// Levels 1 and 2 and the first level of each band (20, 40, 60, 80, 100) each switch on one
	// extra object of their own, independently of the band blocks.
	Activatables[21].SetActive(true);
	}
	
	if (lvl == 2)
	{
	Activatables[22].SetActive(true);
	}
	
	if (lvl == 20)
	{
	Activatables[7].SetActive(true);
	}
	
	
	// Each band block turns objects 3 and 5 off, switches on a band-specific pair in their place,
	// and gives objects 0, 1, 2 and 8 the band's sprite. The ranges don't overlap, so at most one
	// block runs (none below 20). For example, lvl 45 runs only the 40–59 block:
	// ColorTemplates[2], ReplacementSprites[1], objects 10 and 9 on.
	if (lvl >= 20 && lvl < 40)
	{
		aText.color = ColorTemplates[1];
		
		Activatables[0].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[0];
		Activatables[1].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[0];
		Activatables[2].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[0];
		
		Activatables[3].SetActive(false);
		Activatables[4].SetActive(true);
		
		Activatables[5].SetActive(false);
		Activatables[6].SetActive(true);

		
		Activatables[8].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[0];

	}
	
	if (lvl == 40)
	{
	Activatables[11].SetActive(true);
	}
	
	if (lvl >= 40 && lvl < 60)
	{
		aText.color = ColorTemplates[2];
		
		Activatables[0].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[1];
		Activatables[1].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[1];
		Activatables[2].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[1];
		
		Activatables[3].SetActive(false);
		Activatables[10].SetActive(true);
		
		Activatables[5].SetActive(false);
		Activatables[9].SetActive(true);
		
		Activatables[8].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[1];

	}
	
	if (lvl == 60)
	{
		Activatables[14].SetActive(true);
	}
	
	if (lvl >= 60 && lvl < 80)
	{
		aText.color = ColorTemplates[3];
		
		Activatables[0].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[2];
		Activatables[1].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[2];
		Activatables[2].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[2];
		
		Activatables[3].SetActive(false);
		Activatables[12].SetActive(true);
		
		Activatables[5].SetActive(false);
		Activatables[13].SetActive(true);

		
		Activatables[8].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[2];

	}
	
	if (lvl == 80)
	{
		Activatables[17].SetActive(true);
	}
	
	if (lvl >= 80 && lvl < 100)
	{
		// This band reuses the color and sprite of the 20–39 band but switches on its own objects
		// 15 and 16.
		aText.color = ColorTemplates[1];
		
		
		Activatables[0].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[0];
		Activatables[1].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[0];
		Activatables[2].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[0];
		
		Activatables[3].SetActive(false);
		Activatables[15].SetActive(true);
		
		Activatables[5].SetActive(false);
		Activatables[16].SetActive(true);
		
		Activatables[8].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[0];


	}
	
	if (lvl == 100)
	{
	Activatables[20].SetActive(true);
	}
	
	// There is no upper bound, so every level from 100 up takes this style.
	if (lvl >= 100)
	{
		aText.color = ColorTemplates[4];

		
		Activatables[0].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[3];
		Activatables[1].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[3];
		Activatables[2].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[3];
		
		Activatables[3].SetActive(false);
		Activatables[18].SetActive(true);
		
		Activatables[5].SetActive(false);
		Activatables[19].SetActive(true);

		
		Activatables[8].GetComponent<SpriteRenderer>().sprite = ReplacementSprites[3];

	}
	
	// World HUB content setup end
	
	}
}
