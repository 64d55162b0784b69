// The host: the part that the Unity editor and player give the scripts. It configures the levels,
// builds the scenes "Main Menu" and "Game" with their objects and inspector values, and plays the
// commands read from standard input. "Level Select" and "Ending" are art and the level manager's own
// screen: they load empty. Every sprite and sound is a blank named placeholder.
using System;
using System.IO;
using System.Linq;
using System.Text;
using MadLevelManager;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Static driver of the stub engine. Start resets the engine and opens the menu, Command turns one
/// text command into mouse or touch input plus frames, and Show reports what is on screen. Main
/// chains them over standard input, and the tests call the same methods directly.
/// </summary>
public static class Host {

	/// <summary>
	/// Printed by Main when a command has a non-numeric argument, too few numbers, or an unknown
	/// first word.
	/// </summary>
	const string Usage = "commands: click X Y | drag X1 Y1 X2 Y2 [X3 Y3 ...] | touch X Y | wait SECONDS";

	// Starts the game anew at "Main Menu", with the levels of the files that ship, in numeric order.
	public static void Start () {
		// Reset destroys every object and clears the scene table, so the builders below must be
		// registered after it.
		Engine.Reset ();
		MadLevel.Configure (Directory.GetFiles (Path.Combine (AppContext.BaseDirectory, "Resources"), "*.txt")
			.Select (Path.GetFileNameWithoutExtension).OrderBy (int.Parse));
		Engine.scenes["Main Menu"] = BuildMenu;
		Engine.scenes["Game"] = BuildGame;
		// "Main Menu" is not a level name, so this asks for the scene of that name; LoadLevel only
		// sets Engine.pending.
		MadLevel.LoadLevelByName ("Main Menu");
		// The scene is built at the end of this frame, and its scripts get Awake and Start in the
		// next frame Run plays.
		Run (1);
	}

	public static void Run (int frames) {
		// Stops early once Application.Quit has set Engine.quit, so frames after an Exit click are
		// skipped.
		for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame ();
	}

	// One command, then about a second of frames.
	public static void Command (string line) {
		// Repeated spaces give no empty words; a blank line would fail at words[0], but Main skips
		// blank lines first.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Arguments are parsed with the invariant culture, so "0.5" works on any machine and "0,5"
		// throws FormatException.
		float[] n = words.Skip (1).Select (w => float.Parse (w, System.Globalization.CultureInfo.InvariantCulture)).ToArray ();
		switch (words[0]) {
		case "click":
			// Held for exactly one frame: in it GetMouseButtonDown is true because wasHeld is
			// still false, so the object under the point gets OnMouseDown.
			Input.SetMouse (new Vector3 (n[0], n[1], 0f), true);
			Run (1);
			// Releases at the same point; the release shows as GetMouseButtonUp in the first frame
			// of the trailing Run (60).
			Input.SetMouse (Input.mousePosition, false);
			break;
		case "drag":
			// Takes the numbers in pairs and ignores an odd last one. Each point is held for 30
			// frames (half a second), so "drag 1 2 3 4" holds two points for 60 frames. The button
			// goes down only at the first point.
			for (int i = 0; i + 1 < n.Length; i += 2) {
				Input.SetMouse (new Vector3 (n[i], n[i + 1], 0f), true);
				Run (30);
			}
			Input.SetMouse (Input.mousePosition, false);
			break;
		case "touch":
			// The touch exists only during the next frame, because EndFrame clears the list.
			Input.BeginTouch (new Vector2 (n[0], n[1]));
			break;
		case "wait":
			// Seconds become 60 frames each, truncated: "wait 0" adds no frames, so only the
			// trailing second runs.
			Run ((int)(n[0] * 60));
			break;
		default:
			throw new FormatException ();
		}
		// About a second of frames at 60 per second after every command, so that loads and
		// animations settle before Show.
		Run (60);
	}

	// The scene, the texts on screen, the sounds that started, and in a level the board and the solution.
	public static string Show () {
		StringBuilder s = new StringBuilder ("scene: " + Application.loadedLevelName + "\n");
		foreach (TextMesh t in Object.FindObjectsOfType<TextMesh> ())
			if (Math.Abs (t.transform.position.x) < 9f) s.Append ("text: " + t.text + "\n");
		if (Engine.sounds.Count > 0) s.Append ("sounds: " + string.Join (", ", Engine.sounds) + "\n");
		// Clearing after each report makes every Show list only the sounds since the previous one.
		Engine.sounds.Clear ();
		Tile_Handler tiles = Object.FindObjectOfType<Tile_Handler> ();
		if (tiles != null) {
			foreach ((string title, int[,] balls) in new[] { ("board", tiles.Balls), ("solution", tiles.SolutionBalls) }) {
				s.Append (title + ":\n");
				// Prints six rows of five: row h lists balls[0, h] through balls[4, h], so the
				// first index is the column.
				for (int h = 0; h < 6; h++) s.Append (string.Join (" ", Enumerable.Range (0, 5).Select (w => balls[w, h])) + "\n");
			}
		}
		// Marks that Exit was clicked; Main's loop then stops.
		return s.Append (Engine.quit ? "quit\n" : "").ToString ();
	}

	static void Main () {
		Start ();
		Console.Write (Show ());
		string line;
		// Ends on quit or at the end of input; only parse errors are caught, so any other
		// exception ends the program.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			if (line.Trim () == "") continue;
			try {
				Command (line);
				Console.Write (Show ());
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine (Usage);
			}
		}
	}

	static void BuildMenu () {
		new GameObject ("Main Camera").AddComponent<Camera> ();
		GameObject main = new GameObject ("Main_Menu");
		main.AddComponent<Main_Menu> ();
		// Btn's 1.6 by 1.2 collider centred at (0, 1) covers x from -0.8 to 0.8 and y from 0.4 to
		// 1.6, which is where "click 0 1" lands. MainClass is the target of the button's
		// SendMessage.
		Btn<Clicked_Play_Btn> ("Play", 0f, 1f).MainClass = main;
		Btn<Clicked_LvlSelect_Btn> ("Level Select", 0f, -0.5f).MainClass = main;
		Btn<Clicked_ExitBtn> ("Exit", 0f, -2f).MainClass = main;
		Particle_Script leaves = new GameObject ("Leaves").AddComponent<Particle_Script> ();
		leaves.Leaves_1 = Particles ("Leaves_1");
		leaves.Leaves_2 = Particles ("Leaves_2");
		leaves.Leaves_3 = Particles ("Leaves_3");
		leaves.Leaves_4 = Particles ("Leaves_4");
		Common ();
	}

	static void BuildGame () {
		GameObject cam = new GameObject ("Main Camera"), main = new GameObject ("Main_Game"), handler = new GameObject ("Tile_Handler");
		cam.AddComponent<Camera> ();
		main.AddComponent<Main_Game> ();
		Tile_Handler t = handler.AddComponent<Tile_Handler> ();
		t.MainCam = cam;
		t.MainClass = main;
		Btn<UndoBtn_Click> ("Undo", 3.3f, -1.2f).TileClass = handler;
		Btn<Clicked_Restart_Btn> ("Restart", 5.2f, -1.2f).MainClass = main;
		Btn<Clicked_LvlSelect_Btn> ("Level Select", 3.3f, -2.8f).MainClass = main;
		Btn<Clicked_ToMenuBtn> ("To Menu", 5.2f, -2.8f).MainClass = main;

		t.StartupSnd = Clip ("Startup");
		t.VictorySnd = Clip ("Victory");
		t.UndoSnd = Clip ("Undo");
		t.BallSelect = Clip ("BallSelect");
		t.BallClick = Clip ("BallClick");
		// Prefab takes each template out of Engine.objects, so it gets no Awake, Update or mouse
		// hits; copies made by Instantiate join the scene. Both ball templates share these two
		// effects.
		GameObject appear = Engine.Prefab (Particles ("Appear").gameObject), disappear = Engine.Prefab (Particles ("DisAppear").gameObject);
		t.TilePrefab = Engine.Prefab (Sprite ("Tile", 0f, 0f));
		// Components added after Prefab still belong to the template and are cloned with it.
		t.TilePrefab.AddComponent<Tile_Script> ().TargetScale = 1f;
		t.SolutionTilePrefab = Engine.Prefab (Sprite ("SolutionTile", 0f, 0f));
		t.SolutionTilePrefab.AddComponent<SolTile_Script> ().TargetScale = 0.45f;
		t.BallPrefab = Engine.Prefab (Sprite ("Ball", 0f, 0f));
		t.BallPrefab.AddComponent<BoxCollider> ().size = new Vector3 (1.2f, 1.2f, 1f);
		BallScript ball = t.BallPrefab.AddComponent<BallScript> ();
		ball.Particle_Appear = appear;
		ball.Particle_DisAppear = disappear;
		ball.Particle_Glitter = Engine.Prefab (Particles ("Glitter").gameObject);
		ball.DisplayParticles = true;
		t.BallPrefab.AddComponent<BallMovement> ();
		t.SolBallPrefab = Engine.Prefab (Sprite ("SolBall", 0f, 0f));
		SolBallScript solBall = t.SolBallPrefab.AddComponent<SolBallScript> ();
		solBall.Particle_Appear = appear;
		solBall.Particle_DisAppear = disappear;
		solBall.DisplayParticles = true;
		// Labels start at x = 10, off the shown area, with shadows 0.1 lower.
		t.Excellent_Label = Text ("Excellent!", 10f, 0f).gameObject;
		t.Excellent_Label_Sh = Sprite ("Excellent_Sh", 10f, -0.1f);
		t.NotBad_Label = Text ("Not bad!", 10f, 0f).gameObject;
		t.NotBad_Label_Sh = Sprite ("NotBad_Sh", 10f, -0.1f);
		t.YouCanDoBetter_Label = Text ("You can do better!", 10f, 0f).gameObject;
		t.YouCanDoBetter_Label_Sh = Sprite ("YouCanDoBetter_Sh", 10f, -0.1f);
		// Nineteen sprites, Marble_1 to Marble_19, at indexes 0 to 18.
		t.BallSprites = Enumerable.Range (1, 19).Select (i => new Sprite { name = "Marble_" + i }).ToArray ();
		// Odd marbles may move in all eight directions, even ones only up, right, down and left.
		GameObject rules = Engine.Prefab (new GameObject ("BallMoves"));
		// All 19 rule components sit on one template object kept out of the scene, so their Update
		// never runs; each array entry is a separate component.
		t.BallMoves = Enumerable.Range (1, 19).Select (i => rules.AddComponent<BallMovement> ()).ToArray ();
		for (int i = 0; i < 19; i++)
			for (int d = 0; d < 8; d++) t.BallMoves[i].Directions[d] = i % 2 == 0 || d % 2 == 1;
		t.BallDisplayDelay = 0.5f;

		Steps_Counter steps = Text ("Steps", 4.2f, -4.4f).gameObject.AddComponent<Steps_Counter> ();
		steps.GoldColor = new Color (1f, 0.84f, 0f);
		steps.SilverColor = new Color (0.75f, 0.75f, 0.75f);
		steps.BronzeColor = new Color (0.8f, 0.5f, 0.2f);
		steps.GoldStar = Sprite ("GoldStar", 2.6f, -4.4f);
		steps.SilverStar = Sprite ("SilverStar", 3.1f, -4.4f);
		steps.StarDisappearFX = Engine.Prefab (Particles ("StarDisappear").gameObject);
		// 120 entries, all equal to 3.
		steps.StepsForLevels = Enumerable.Repeat (3, 120).ToArray ();
		t.Steps = steps;

		TextMesh level = Text ("Level", -1.6f, 4.6f);
		Level_Counter counter = level.gameObject.AddComponent<Level_Counter> ();
		counter.ColorTemplates = new[] { new Color (0.3f, 0.7f, 0.3f), new Color (0.9f, 0.6f, 0.2f), new Color (0.8f, 0.8f, 0.3f), new Color (0.3f, 0.5f, 0.9f), new Color (0.9f, 0.95f, 1f) };
		int[] shown = { 0, 1, 2, 3, 5, 8 };
		counter.Activatables = Enumerable.Range (0, 23).Select (i => Sprite ("Theme_" + i, 0f, 0f)).ToArray ();
		// Only Theme_0, 1, 2, 3, 5 and 8 start active; Theme_21, for example, starts hidden.
		for (int i = 0; i < 23; i++) counter.Activatables[i].SetActive (shown.Contains (i));
		counter.ReplacementSprites = Enumerable.Range (1, 4).Select (i => new Sprite { name = "Theme_Sprite_" + i }).ToArray ();
		// The panel sprite sits at the text's own position.
		level.gameObject.AddComponent<Txt> ().ParentSprite = Sprite ("LevelPanel", -1.6f, 4.6f).GetComponent<SpriteRenderer> ();

		new GameObject ("Snow").AddComponent<Particle_Script_2> ().SnowStorm = Particles ("SnowStorm");
		Common ();
	}

	// In both scenes: the music player and the touch input.
	static void Common () {
		// Built again on every load of either scene. An object kept by DontDestroyOnLoad from an
		// earlier scene also survives Load, so both exist at first.
		new GameObject ("Music").AddComponent<DoNotDestroy> ().Music = Enumerable.Range (1, 6).Select (i => Clip ("Music_" + i)).ToArray ();
		new GameObject ("Touch").AddComponent<OnTouchDown> ();
	}

	/// <summary>
	/// The clip name is what Engine.sounds and Show report.
	/// </summary>
	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	static GameObject Sprite (string name, float x, float y) {
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, 0f);
		g.AddComponent<SpriteRenderer> ().sprite = new Sprite { name = name };
		return g;
	}

	/// <summary>
	/// BoxCollider.Contains multiplies size by localScale, so a button that scales itself down also
	/// shrinks its hit area.
	/// </summary>
	static T Btn<T> (string name, float x, float y) where T : Component, new() {
		GameObject g = Sprite (name, x, y);
		g.AddComponent<BoxCollider> ().size = new Vector3 (1.6f, 1.2f, 1f);
		g.AddComponent<Button> ();
		return g.AddComponent<T> ();
	}

	static TextMesh Text (string text, float x, float y) {
		GameObject g = new GameObject (text);
		g.transform.position = new Vector3 (x, y, 0f);
		// TextMesh is not a Renderer in these stubs, so a plain Renderer is added for scripts that
		// ask the text for GetComponent<Renderer>, such as for sortingOrder.
		g.AddComponent<Renderer> ();
		TextMesh t = g.AddComponent<TextMesh> ();
		t.text = text;
		return t;
	}

	static ParticleSystem Particles (string name) {
		GameObject g = new GameObject (name);
		// As in Text, this Renderer gives the effect a sortingOrder that scripts can set.
		g.AddComponent<Renderer> ();
		return g.AddComponent<ParticleSystem> ();
	}
}
