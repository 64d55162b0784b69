/*
 * Runs a swap puzzle on a 5-by-6 grid. Balls holds a type per cell: 0 is empty, and n > 0 selects
 * BallSprites[n-1] and rule BallMoves[n-1]. The level is won when every occupied cell equals the
 * same cell of SolutionBalls. Start builds the tiles, then Update waits out BallDisplayDelay
 * before LoadLevel fills both grids. After that, Update handles drag selection each frame, calls
 * SwapBalls for allowed neighbours and checks for the win. SwapBalls and Undo keep Balls, the
 * renderers, the undo stack and Steps' move count in step.
 */
using UnityEngine;


using System.IO;

using System.Collections.Generic;


public class Tile_Handler : MonoBehaviour

{

public Sprite[] BallSprites = new Sprite[19];

private string atext;

private string[] StringFile;

private const float cMovDelay = 0.1f;



public int CurrentLevel;



public GameObject MainCam;

public GameObject MainClass;

public GameObject Particles;



// Sounds and effects

public AudioClip StartupSnd;

public AudioClip VictorySnd;

public AudioClip UndoSnd;

public AudioClip BallSelect;

public AudioClip BallClick;



// The marbles for scene

public GameObject TilePrefab;

public GameObject SolutionTilePrefab;

public GameObject BallPrefab;

public GameObject SolBallPrefab;



public GameObject Excellent_Label;

public GameObject Excellent_Label_Sh;



public GameObject NotBad_Label;

public GameObject NotBad_Label_Sh;



public GameObject YouCanDoBetter_Label;

public GameObject YouCanDoBetter_Label_Sh;





/// <summary>
/// Renderers of the spawned balls per cell. Slots without a ball stay null, so loops test for null
/// first.
/// </summary>
private SpriteRenderer[,] BallSpriteTable;

private SpriteRenderer[,] SolSpriteTable;

private GameObject[,] BckTiles;

private GameObject[,] SolBckTiles;

public int[,] Balls;

public int[,] SolutionBalls;



private bool Movement;

private bool SelectedOne;

/// <summary>
/// SelX and SelY are -1 while nothing is selected.
/// </summary>
private int SelX;

private int SelY;

private float MovementDelay;



[Tooltip("Display delay for marbles, in seconds.")]

public float BallDisplayDelay = 0.0f;



private bool PlayedWinAnim;

private float WinAnimDelay;

/// <summary>
/// Each entry stores the two swapped cells as (x1, y1, x2, y2).
/// </summary>
private List<Vector4> Undos;

public Steps_Counter Steps;



/// <summary>
/// Cells the selected ball may swap into. Coordinates off the grid can be listed here, but they
/// never match a cell in Update's loop.
/// </summary>
private List<Vector2> PossibleMoves = new List<Vector2>();



// Movement counter

private int MoveCounter = 0;



// Ball rule template

public BallMovement[] BallMoves;



void Start() // Sets up the board tiles and labels

{

SelX = -1;

SelY = -1;



// Initialize storage variables

PossibleMoves = new List<Vector2>();

Balls = new int[5,6];

SolutionBalls = new int[5,6];

BallSpriteTable = new SpriteRenderer[5,6];

SolSpriteTable = new SpriteRenderer[5,6];

BckTiles = new GameObject[5,6];

SolBckTiles = new GameObject[5,6];





// Set tiles on the game map	

for (int h=0; h<6; h++)

{

for (int w=0; w<5; w++)

{

// Board cells are 1.39 units apart from (-4.41, 3.45), with row h growing downward: cell (4, 5)
// sits at (1.15, -3.5).
BckTiles[w,h] = Instantiate(TilePrefab, new Vector3(-4.41f + w*1.39f, 3.45f - h*1.39f,0), Quaternion.identity) as GameObject;

}

}





// Set solution tiles

for (int h=0; h<6; h++)

{

for (int w=0; w<5; w++)

{

// The solution preview uses the same layout at 0.63 spacing from (2.99, 3.85).
SolBckTiles[w,h] = Instantiate(SolutionTilePrefab, new Vector3(2.99f + w*0.63f, 3.85f - h*0.63f,0), Quaternion.identity) as GameObject;

}

}





// Early set prefab renderers to off

SolutionTilePrefab.GetComponent<Renderer>().enabled = false;

// The template renderers are turned off only after the tiles were cloned. The clones therefore
// keep a visible renderer while the templates stay hidden.
TilePrefab.GetComponent<Renderer>().enabled = false;

BallPrefab.GetComponent<Renderer>().enabled = false;

SolBallPrefab.GetComponent<Renderer>().enabled = false;





// Load up all possible labels and set their properties;

Excellent_Label.GetComponent<Renderer>().sortingOrder = 30;

// Shadows draw at order 29, just beneath their labels at 30.
Excellent_Label_Sh.GetComponent<Renderer>().sortingOrder = 29;



NotBad_Label.GetComponent<Renderer>().sortingOrder = 30;

NotBad_Label_Sh.GetComponent<Renderer>().sortingOrder = 29;



YouCanDoBetter_Label.GetComponent<Renderer>().sortingOrder = 30;

YouCanDoBetter_Label_Sh.GetComponent<Renderer>().sortingOrder = 29;





// Prepare Undo List

Undos = new List<Vector4>();

}



/// <summary>
/// Reverts the latest swap by swapping the same two cells again. SwapBalls still pushes an entry
/// when undoing, so two entries are removed: the one just pushed and the one undone. The step
/// refund happens here; SwapBalls only lowers MoveCounter.
/// </summary>
void Undo()

{

if (Undos.Count > 0)

{

int ID1;

int ID2;

int ID3;

int ID4;



ID1 = (int)Undos[Undos.Count-1].x;

ID2 = (int)Undos[Undos.Count-1].y;

ID3 = (int)Undos[Undos.Count-1].z;

ID4 = (int)Undos[Undos.Count-1].w;



SwapBalls(ID1, ID2, ID3, ID4, true);

Steps.CurrentStepCount++;

BallSpriteTable[ID1,ID2].GetComponent<BallScript>().SendMessage("DisplayPrt", true);

BallSpriteTable[ID3,ID4].GetComponent<BallScript>().SendMessage("DisplayPrt", true);

Undos.RemoveAt(Undos.Count-1);

Undos.RemoveAt(Undos.Count-1);





SelectedOne = false;



Utilities.PlayClipAtPoint(UndoSnd, MainCam.transform.position ,1.0f);

}

}



/// <summary>
/// Re-sprites every occupied cell from its type, so type 4 shows BallSprites[3].
/// </summary>
void RefreshBallState()

{

for (int w=0; w<5; w++)

{

for (int h=0; h<6; h++)

{

if (BallSpriteTable[w,h] != null && Balls[w,h] > 0)

{

BallSpriteTable[w, h].sprite = BallSprites[Balls[w,h]-1];

}

}

}

}



/// <summary>
/// Exchanges two cells' types, the contents of their eight direction flags and the local positions
/// of their renderers, while each renderer keeps its table slot. Both cells must hold a ball, since
/// both renderers are dereferenced. A normal swap costs one step from Steps.
/// </summary>
void SwapBalls


(int PosX1,


int PosY1,


int PosX2,


int PosY2,


bool Undoing)

{

if (Undoing == false)

{

MoveCounter += 1;

Steps.CurrentStepCount--;

}



if (Undoing == true)

{

MoveCounter -= 1;

}



BallMovement mov1 = BallSpriteTable[PosX1, PosY1].GetComponent<BallMovement>();

BallMovement mov2 = BallSpriteTable[PosX2, PosY2].GetComponent<BallMovement>();

Vector3 temp;



// The flags are copied element by element through a temporary array, so each BallMovement keeps
// its own array object.
bool[] TempDirections = new bool[8];



for (int d=0; d<8; d++)

{

TempDirections[d] = mov1.Directions[d];

}



for (int d=0; d<8; d++)

{

mov1.Directions[d] = mov2.Directions[d];

}



for (int d=0; d<8; d++)

{

mov2.Directions[d] = TempDirections[d];

}





int ball = Balls[PosX2,PosY2];



Balls[PosX2,PosY2] = Balls[PosX1, PosY1];

Balls[PosX1, PosY1] = ball;





temp = BallSpriteTable[PosX2, PosY2].transform.localPosition;

BallSpriteTable[PosX2, PosY2].transform.localPosition = BallSpriteTable[PosX1, PosY1].transform.localPosition;

BallSpriteTable[PosX1, PosY1].transform.localPosition = temp;







for (int w=0; w<5; w++)

{

for (int h=0; h<6; h++)

{

if (BallSpriteTable[w,h] != null && Balls[w,h] > 0)

{

// Because PointedAt is cleared on every ball, Update swaps again only after some ball reports
// being pointed at anew.
BallSpriteTable[w, h].GetComponent<BallScript>().PointedAt = false;

}

}

}





// The swap is recorded even when undoing, and Undo removes that extra entry.
Undos.Add(new Vector4(PosX1, PosY1, PosX2, PosY2));



RefreshBallState();



}



/// <summary>
/// Rebuilds PossibleMoves from the ball at (x, y). Each true flag adds one neighbour, so flag 3 at
/// (2, 1) adds (3, 1). Offsets are grid indices, where y - 1 is the row drawn above.
/// </summary>
void RefreshPossibleMoves(int x, int y)

{

BallMovement _mov = BallSpriteTable[x, y].GetComponent<BallMovement>();



PossibleMoves.Clear();



// 0 = down left

// 1 = down

// 2 = down right

// 3 = right

// 4 = up right

// 5 = up

// 6 = up left

// 7 = left



if (_mov.Directions[0] == true)

{

PossibleMoves.Add(new Vector2(x-1, y-1));

}



if (_mov.Directions[1] == true)

{

PossibleMoves.Add(new Vector2(x, y-1));

}





if (_mov.Directions[2] == true)

{

PossibleMoves.Add(new Vector2(x+1, y-1));

}





if (_mov.Directions[3] == true)

{

PossibleMoves.Add(new Vector2(x+1, y));

}





if (_mov.Directions[4] == true)

{

PossibleMoves.Add(new Vector2(x+1, y+1));

}





if (_mov.Directions[5] == true)

{

PossibleMoves.Add(new Vector2(x, y+1));

}





if (_mov.Directions[6] == true)

{

PossibleMoves.Add(new Vector2(x-1, y+1));

}





if (_mov.Directions[7] == true)

{

PossibleMoves.Add(new Vector2(x-1, y));

}

}





// Update is called once per frame

void Update ()

{

// The delay counts down in seconds, and the level loads once, on the frame it first reaches zero
// or below. With 0 set in the inspector, LoadLevel is never called.
if (BallDisplayDelay > 0.0f)
{
	BallDisplayDelay -= Time.deltaTime;

	if (BallDisplayDelay <= 0.0f)
	{
		// The level name also serves as the resource name of its layout file.
		CurrentLevel = int.Parse(MadLevelManager.MadLevel.currentLevelName);
		LoadLevel(CurrentLevel);
	}
}



// Releasing the button ends the drag and clears the selection. The click sound plays only if a
// selected ball had at least one allowed move.
if (Input.GetMouseButtonUp(0))
{
	if (PossibleMoves.Count > 0)
	{
		Utilities.PlayClipAtPoint(BallClick, MainCam.transform.position ,1.0f);
	}
	
	PossibleMoves.Clear();
	
	SelectedOne = false;
	SelX = -1;
	SelY = -1;
}


// DoesWin turns true at the first occupied cell and false at any occupied cell that differs from
// the solution. With no balls it stays false, and empty board cells are never compared.
bool DoesWin = false;


bool FoundBall = false;



for (int w=0; w<5; w++)
{
	for (int h=0; h<6; h++)
	{



		if (BallSpriteTable[w,h] != null && Balls[w,h] > 0)
		{


			if (FoundBall == false)
			{
				DoesWin = true;
				FoundBall = true;
			}


			if (Balls[w,h] != SolutionBalls[w,h])
			{
				DoesWin = false;
			}
			
			
			// Input is ignored once the win sequence has started.
			if (PlayedWinAnim == false)
			{


				// Pick a ball that is in the game field
				if (SelectedOne == false && BallSpriteTable[w,h].GetComponent<BallScript>().PointedAt == true)
				{
				
				if (SelX != w || SelY != h)
				{
					// Holding the button also selects, so dragging onto a ball picks it up when
					// nothing is selected.
					if (Input.GetMouseButtonDown (0) || Input.GetMouseButton(0)) 
					{
						SelX = w;
						SelY = h;
						
						SelectedOne = true;
						
						
						// Refreshes all the ball rules
						RefreshPossibleMoves(w,h);
						
						Utilities.PlayClipAtPoint(BallSelect, MainCam.transform.position ,1.0f);
					}
				}
				}
				
				
				// Swap balls main code
				if ((SelectedOne == true) && (SelX >= 0) && (SelY >= 0))
				{
					// While the button is held, a pointed-at ball listed in PossibleMoves swaps
					// with the selected one. The selection then follows the moved ball to its new
					// cell, so one drag can chain several swaps, each costing a step.
					if (Input.GetMouseButton(0))
					{
						if (SelX != w || SelY != h)
						{	
							
							// If second ball still pointed at current one, do things...
							if (BallSpriteTable[w,h].GetComponent<BallScript>().PointedAt == true)
							{
								foreach (Vector2 _move in PossibleMoves)
								{
									if (_move.x == w && _move.y == h)
									{
										// Swap balls in data
										SwapBalls(SelX, SelY, w, h, false);
										
										// Reload possible moves start from here...
										RefreshPossibleMoves(w,h);
								
										SelX = w;
										SelY = h;
										// Returning skips the rest of the frame, including the win
										// check.
										return;
									}
								}
							}
						}// If second ball still pointed at current one, do things... ends here.
					}
			
				}
			}
		}
	}
}
	
	
// The label for the current star tier slides left at 20 units per second until it passes its
// resting x.
if (DoesWin == true)
{

if (Steps.GoldLvl == 3)
{
	if (Excellent_Label.transform.localPosition.x > -0.16f)
	{
		Vector3 Move = Excellent_Label.transform.localPosition;
		Move.x -= Time.deltaTime *20;
		Excellent_Label.transform.localPosition = Move;
	}
}



if (Steps.GoldLvl == 2)
{
	if (NotBad_Label.transform.localPosition.x > -0.16f)
	{
		Vector3 Move = NotBad_Label.transform.localPosition;
		Move.x -= Time.deltaTime *20;
		NotBad_Label.transform.localPosition = Move;
	}
}





if (Steps.GoldLvl == 1)
{
	// This label rests at -0.3 rather than -0.16.
	if (YouCanDoBetter_Label.transform.localPosition.x > -0.3f)
	{
		Vector3 Move = YouCanDoBetter_Label.transform.localPosition;
		Move.x -= Time.deltaTime *20;
		YouCanDoBetter_Label.transform.localPosition = Move;
	}
}



// WinAnimDelay is still 0 on the first winning frame and is set to 2.2 below. The countdown
// therefore runs from the next frame, and the scene changes about 2.2 s later.
if (WinAnimDelay > 0)
{
	WinAnimDelay -= Time.deltaTime;
	
	if (WinAnimDelay <= 0)
	{
		// Star flags are cumulative: star_1 always, star_2 for silver or gold, star_3 for gold
		// only. A silver finish stores star_1 and star_2.
		MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_1", true);
		if (Steps.GoldLvl >= 2)
		{
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_2", true);
		}
		
		
		if (Steps.GoldLvl == 3)
		{	
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName, "star_3", true);
		}
		
		
		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
		
		
		// For the level named 119, the Ending scene loads and nothing is unlocked. Otherwise the
		// next level is unlocked, then loaded.
		if (MadLevelManager.MadLevel.currentLevelName != "119")
		{
		MadLevelManager.MadLevelProfile.SetLocked(MadLevelManager.MadLevel.GetNextLevelName(MadLevelManager.MadLevel.Type.Level), false);
		}
		
		if (MadLevelManager.MadLevel.currentLevelName == "119")
		{
			MadLevelManager.MadLevel.LoadLevelByName("Ending");
		}else{
			MadLevelManager.MadLevel.LoadNext(MadLevelManager.MadLevel.Type.Level);
		}
		

	}
	
	
}



// Runs once per win: it plays the victory sound, starts the 2.2 s timer, hides every ball on both
// grids and puts all background tiles into their shrinking state.
if (PlayedWinAnim == false)
{
	Utilities.PlayClipAtPoint(VictorySnd, MainCam.transform.position ,1.0f);
	PlayedWinAnim = true;
	WinAnimDelay = 2.2f;
	
	
	for (int w=0; w<5; w++)
	{
		for (int h=0; h<6; h++)
		{
			if (Balls[w,h] > 0)
			{
				BallSpriteTable[w,h].GetComponent<BallScript>().SendMessage("DisplayPrt", false);
				BallSpriteTable[w,h].GetComponent<Renderer>().enabled = false;
			}
			
			if (SolutionBalls[w,h] > 0)
			{
				SolSpriteTable[w,h].GetComponent<SolBallScript>().SendMessage("DisplayPrt", false);
				SolSpriteTable[w,h].GetComponent<Renderer>().enabled = false;
			}
			
			BckTiles[w,h].GetComponent<Tile_Script>().IsEnding = true;
			SolBckTiles[w,h].GetComponent<SolTile_Script>().IsEnding = true;
		}
	}
}

}
}

// Method to produce GUI components
void OnGUI ()
{

}





protected void LoadLevel (int	LevelID)
{

Utilities.PlayClipAtPoint(StartupSnd, MainCam.transform.position ,1.0f);



TextAsset LevelAsset = Resources.Load(LevelID.ToString()) as TextAsset;



atext = LevelAsset.text;







// Text file reading
StringReader reader = new StringReader( atext );
StringFile = new string[60];

for(int s=0; s<60; s+=1)
{
StringFile[s] = reader.ReadLine();
}



// Parse loaded level layout
int inc = 0;
for(int w=0; w<5; w+=1)
{
for(int h=0; h<6; h+=1)
{
Balls[w,h] = int.Parse(StringFile[inc]);
inc++;
}
}



// Parse loaded solution
for(int w=0; w<5; w+=1)
{
for(int h=0; h<6; h+=1)
{
SolutionBalls[w,h] = int.Parse(StringFile[inc]);
inc++;
}
}



// Generate objects
BallPrefab.GetComponent<Renderer>().enabled = true;
// Ball templates are enabled only while cloning, so the clones render, and are hidden again
// afterwards.
SolBallPrefab.GetComponent<Renderer>().enabled = true;



// Put all balls onto game field...
for (int w=0; w<5; w++)
{
for (int h=0; h<6; h++)
{
if (Balls[w,h] > 0)
{
GameObject aBall = Instantiate(BallPrefab, new Vector3(-4.41f + w*1.39f, 3.45f - h*1.39f,0), Quaternion.identity) as GameObject;

BallSpriteTable[w,h] = aBall.GetComponent<SpriteRenderer>();
BallSpriteTable[w,h].sprite = BallSprites[Balls[w,h]-1];


// Pass ball rules here...
for (int c=0; c<8; c++)
{
// Each ball copies its type's flags from BallMoves, so later swaps exchange them without touching
// the templates.
aBall.GetComponent<BallMovement>().Directions[c] = BallMoves[Balls[w,h]-1].Directions[c];
}

}


if (SolutionBalls[w,h] > 0)
			{
				// Solution balls get a sprite only and no movement rules.
				GameObject aBall = Instantiate(SolBallPrefab, new Vector3(2.99f + w*0.63f, 3.85f - h*0.63f,0), Quaternion.identity) as GameObject;
				
				SolSpriteTable[w,h] = aBall.GetComponent<SpriteRenderer>();
				SolSpriteTable[w,h].sprite = BallSprites[SolutionBalls[w,h]-1];
			}
		}
	}
	
	
	// Disable
	BallPrefab.GetComponent<Renderer>().enabled = false;
	SolBallPrefab.GetComponent<Renderer>().enabled = false;


} // Level loading ends here
}
