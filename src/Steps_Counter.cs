/*
 * Tracks the moves left for the star rating and shows them in a TextMesh. Tile_Handler lowers
 * CurrentStepCount for each swap, raises it for each undo, and reads GoldLvl (3 gold, 2 silver, 1
 * bronze) when storing stars. Update moves between tiers from the count alone, showing or hiding
 * the star objects as it goes.
 */
using UnityEngine;

public class Steps_Counter : MonoBehaviour {

	private TextMesh aText;
	
	public Color GoldColor;
	public Color SilverColor;
	public Color BronzeColor;
	public GameObject GoldStar;
	public GameObject SilverStar;
	public GameObject StarDisappearFX;
	
	public int[] StepsForLevels;
	
	[HideInInspector]
	public int CurrentStepCount;
	private int CurrentLvl;
	[HideInInspector]
	public int GoldLvl;
	
	
	
	// Use this for initialization
	void Start ()
	{
	aText = this.gameObject.GetComponent<TextMesh>();
	int LvlID = int.Parse(MadLevelManager.MadLevel.currentLevelName);
	
	
		// The budget is indexed by the raw level-name number, so level "7" uses StepsForLevels[7].
		CurrentStepCount = StepsForLevels[LvlID];

		
	GoldLvl = 3; // Gold, silver or bronze
	}
	
	// Update is called once per frame
	void Update () 
	{
	if (GoldLvl == 3)
	{
	aText.text = "Gold moves left: " + CurrentStepCount.ToString();
	if (CurrentStepCount == 0)
	{
	// Running out in gold grants a 3-move silver allowance. The return lets the silver text show
	// on the next frame.
	GoldLvl = 2;
	CurrentStepCount = 3;
	
	
	
	
	Instantiate(StarDisappearFX, GoldStar.transform.position, Quaternion.identity);
	GoldStar.SetActive(false);
	aText.color = SilverColor;
	return;
	
	}
	}
	
	
	
	if (GoldLvl == 2)
	{
	aText.text = "Silver moves left: " + CurrentStepCount.ToString();
	// Undos can push the count back above 3, returning to gold with the surplus: gold reaches 0,
	// silver starts at 3, one undo makes 4, and gold resumes with 1.
	if (CurrentStepCount > 3) {GoldLvl = 3; GoldStar.SetActive(true); CurrentStepCount-=3; aText.color = GoldColor; }
	if (CurrentStepCount == 0)
	{
	GoldLvl = 1;
	CurrentStepCount = 0;
	
	
	Instantiate(StarDisappearFX, SilverStar.transform.position, Quaternion.identity);
	SilverStar.SetActive(false);
	aText.color = BronzeColor;
	
	}
	}
	
	
	
	if (GoldLvl == 1)
	{
	aText.text = "Bronze star, too bad!";
	// Bronze has no budget of its own; an undo that raises the count to 1 restores silver with
	// that count.
	if (CurrentStepCount > 0) 
	{
	GoldLvl = 2; 
	SilverStar.SetActive(true); 
	aText.color = SilverColor;
	}
	}
	
	

	
	
	}
}
