/*
 * Plays the game through Host and the stub engine and checks the board, step counter, profile,
 * scene and music after scripted clicks, drags, touches and waits. Each test begins with
 * Host.Start or Level, which reset the engine and the profile. Positions are world coordinates.
 * Level jumps straight to a level by name, and Drag turns board cells into one drag command.
 */
using System.Globalization;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine is global: every test starts the game anew through the host, and all stay in this one
// class so that they run one at a time.
public class GameTests {

	/// <summary>
	/// Invariant formatting writes a decimal point, which Command parses back with the invariant
	/// culture.
	/// </summary>
	static string At (float x, float y) { return string.Format (CultureInfo.InvariantCulture, "{0} {1}", x, y); }

	// Board cell (w, h) in world units, as the host's README gives it.
	static string Cell (int w, int h) { return At (-4.41f + w * 1.39f, 3.45f - h * 1.39f); }

	/// <summary>
	/// The first match among active scene objects, so templates taken out by Engine.Prefab are
	/// never found.
	/// </summary>
	static T Find<T> () where T : Component { return Object.FindObjectOfType<T> (); }

	/// <summary>
	/// Indexed [column, row], the same way Show prints it.
	/// </summary>
	static int[,] Balls { get { return Find<Tile_Handler> ().Balls; } }

	static string Steps { get { return Find<Steps_Counter> ().GetComponent<TextMesh> ().text; } }

	static void Level (string name) {
		Host.Start ();
		// Level names are in the configured list, so this queues the scene "Game".
		MadLevel.LoadLevelByName (name);
		// Runs 60 frames: the first builds the level at its end, and the other 59 let it start and
		// place its marbles.
		Host.Command ("wait 0");
	}

	static void Drag (params int[] cells) {
		// Cell (1, 2) is (-4.41 + 1.39, 3.45 - 2.78) = (-3.02, 0.67), so Drag (1, 2, 1, 3) drags
		// from about (-3.02, 0.67) to (-3.02, -0.72).
		Host.Command ("drag " + string.Join (" ", Enumerable.Range (0, cells.Length / 2).Select (i => Cell (cells[2 * i], cells[2 * i + 1]))));
	}

	[Fact]
	public void Play_loads_the_last_unlocked_level_after_25_frames () {
		Host.Start ();
		// (0, 1) is inside the Play button; it is pressed for one frame, then 23 more frames still
		// show the menu.
		Input.SetMouse (new Vector3 (0f, 1f, 0f), true);
		Host.Run (1);
		Input.SetMouse (Input.mousePosition, false);
		Host.Run (23);
		Assert.Equal ("Main Menu", Application.loadedLevelName);
		Host.Run (1);
		Assert.Equal ("Game", Application.loadedLevelName);
		// After Configure only "0" is unlocked, so it is the last unlocked level.
		Assert.Equal ("0", MadLevel.currentLevelName);
	}

	[Fact]
	public void Exit_quits () {
		Host.Start ();
		Host.Command ("click 0 -2");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Level_Select_opens_from_the_menu_and_from_a_level () {
		Host.Start ();
		// "Level Select" has no builder and loads empty; the game scene's button is at (3.3,
		// -2.8).
		Host.Command ("click 0 -0.5");
		Assert.Equal ("Level Select", Application.loadedLevelName);
		Level ("0");
		Host.Command ("click 3.3 -2.8");
		Assert.Equal ("Level Select", Application.loadedLevelName);
	}

	[Fact]
	public void Restart_reloads_the_level_and_To_Menu_opens_the_menu () {
		Level ("0");
		Drag (1, 2, 1, 3);
		// Restart is at (5.2, -1.2); marble 1 returns to [1, 2] and the gold count is back to 3.
		Host.Command ("click 5.2 -1.2");
		Assert.Equal (1, Balls[1, 2]);
		Assert.Equal ("Gold moves left: 3", Steps);
		Host.Command ("click 5.2 -2.8");
		Assert.Equal ("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Level_places_marbles_and_solution_after_the_display_delay () {
		Level ("0");
		Assert.Equal (new[] { 0, 0, 1, 3, 0, 0 }, Enumerable.Range (0, 6).Select (h => Balls[1, h]));
		Assert.Equal (new[] { 0, 0, 2, 3, 0, 0 }, Enumerable.Range (0, 6).Select (h => Find<Tile_Handler> ().SolutionBalls[1, h]));
		Assert.Equal (new[] { "Marble_1", "Marble_2", "Marble_3", "Marble_4" }, Object.FindObjectsOfType<BallScript> ().Select (b => b.GetComponent<SpriteRenderer> ().sprite.name).OrderBy (n => n));
		Assert.Equal (4, Object.FindObjectsOfType<SolBallScript> ().Length);
	}

	[Fact]
	public void Drag_onto_a_neighbour_the_rule_allows_swaps_and_spends_a_move () {
		Level ("0");
		// Marble 1 moves diagonally; it is odd, so it may use all eight directions, and the count
		// drops from 3 to 2.
		Drag (1, 2, 2, 3);
		Assert.Equal (4, Balls[1, 2]);
		Assert.Equal (1, Balls[2, 3]);
		Assert.Equal (2, Find<Steps_Counter> ().CurrentStepCount);
	}

	[Fact]
	public void Drag_onto_a_neighbour_the_rule_forbids_does_not_swap () {
		Level ("0");
		// Marble 2 at [2, 2] is even, so the diagonal move to [1, 3] is refused.
		Drag (2, 2, 1, 3);
		Assert.Equal (2, Balls[2, 2]);
		Assert.Equal (3, Balls[1, 3]);
		Assert.Equal ("Gold moves left: 3", Steps);
	}

	[Fact]
	public void One_drag_chains_two_swaps_and_the_rule_moves_with_the_marble () {
		Level ("0");
		// Marble 3 first swaps right with 4, then diagonally with 1 from its new cell. Each swap
		// costs one move, so the count goes from 3 to 1.
		Drag (1, 3, 2, 3, 1, 2);
		Assert.Equal (new[] { 3, 4, 2, 1 }, new[] { Balls[1, 2], Balls[1, 3], Balls[2, 2], Balls[2, 3] });
		Assert.Equal (1, Find<Steps_Counter> ().CurrentStepCount);
	}

	[Fact]
	public void Undo_takes_the_last_swap_back_and_refunds_the_move () {
		Level ("0");
		Drag (1, 2, 1, 3);
		Host.Command ("click 3.3 -1.2");
		Assert.Equal (1, Balls[1, 2]);
		Assert.Equal (3, Balls[1, 3]);
		Assert.Equal ("Gold moves left: 3", Steps);
	}

	[Fact]
	public void Undo_with_nothing_to_undo_changes_nothing () {
		Level ("0");
		// Clears the sounds of the level start so that only the click's sounds are checked.
		Engine.sounds.Clear ();
		Host.Command ("click 3.3 -1.2");
		Assert.Equal (1, Balls[1, 2]);
		Assert.Equal ("Gold moves left: 3", Steps);
		Assert.DoesNotContain ("Undo", Engine.sounds);
	}

	[Fact]
	public void Gold_runs_out_into_silver_then_bronze_and_undo_brings_the_higher_rank_back () {
		Level ("0");
		Assert.Equal ("Gold moves left: 3", Steps);
		// One drag through four points makes three swaps, which use up all three gold moves.
		Drag (1, 2, 1, 3, 1, 2, 1, 3);
		Assert.Equal ("Silver moves left: 3", Steps);
		Assert.False (Find<Steps_Counter> ().GoldStar.activeSelf);
		Drag (1, 3, 1, 2, 1, 3, 1, 2);
		Assert.Equal ("Bronze star, too bad!", Steps);
		// Six swaps were spent; one undo leaves five, so Silver has 1 left. Four undos leave two
		// spent, so Gold has 1 left.
		Host.Command ("click 3.3 -1.2");
		Assert.Equal ("Silver moves left: 1", Steps);
		Host.Command ("click 3.3 -1.2");
		Host.Command ("click 3.3 -1.2");
		Host.Command ("click 3.3 -1.2");
		Assert.Equal ("Gold moves left: 1", Steps);
		Assert.True (Find<Steps_Counter> ().GoldStar.activeSelf);
	}

	[Fact]
	public void Winning_saves_the_stars_completes_unlocks_and_loads_the_next_level () {
		Level ("0");
		Drag (1, 2, 2, 2);
		// The label has moved from its start at x = 10.
		Assert.True (Find<Tile_Handler> ().Excellent_Label.transform.position.x <= -0.16f);
		Assert.False (MadLevelProfile.IsCompleted ("0"));
		Host.Command ("wait 2");
		Assert.True (new[] { "star_1", "star_2", "star_3" }.All (s => MadLevelProfile.GetLevelBoolean ("0", s)));
		Assert.True (MadLevelProfile.IsCompleted ("0"));
		Assert.False (MadLevelProfile.IsLocked ("1"));
		Assert.Equal ("1", MadLevel.currentLevelName);
		// Balls now reads the new Tile_Handler of level "1".
		Assert.Equal (2, Balls[1, 2]);
	}

	[Fact]
	public void Stars_are_saved_by_rank () {
		Level ("0");
		// Five swaps use the three gold moves and two silver ones, so the winning swap is the
		// sixth.
		Drag (1, 2, 1, 3, 1, 2, 1, 3, 1, 2);
		Drag (1, 2, 2, 2);
		Assert.True (Find<Tile_Handler> ().NotBad_Label.transform.position.x <= -0.16f);
		Host.Command ("wait 2");
		Assert.True (MadLevelProfile.GetLevelBoolean ("0", "star_2"));
		Assert.False (MadLevelProfile.GetLevelBoolean ("0", "star_3"));

		Level ("0");
		// Seven swaps use gold and silver up and one bronze move, so the winning swap is the
		// eighth.
		Drag (1, 2, 1, 3, 1, 2, 1, 3, 1, 2, 1, 3, 1, 2);
		Drag (1, 2, 2, 2);
		Assert.True (Find<Tile_Handler> ().YouCanDoBetter_Label.transform.position.x <= -0.3f);
		Host.Command ("wait 2");
		Assert.True (MadLevelProfile.GetLevelBoolean ("0", "star_1"));
		Assert.False (MadLevelProfile.GetLevelBoolean ("0", "star_2"));
	}

	[Fact]
	public void Winning_the_last_level_loads_Ending () {
		// "119" is the last configured name, so there is no next level.
		Level ("119");
		Drag (0, 0, 1, 0);
		Host.Command ("wait 2");
		Assert.True (MadLevelProfile.IsCompleted ("119"));
		Assert.Equal ("Ending", Application.loadedLevelName);
	}

	[Fact]
	public void After_a_win_Play_opens_the_newly_unlocked_level () {
		Level ("0");
		Drag (1, 2, 2, 2);
		Host.Command ("wait 2");
		Host.Command ("click 5.2 -2.8");
		// To Menu, then Play: level "1" is now the last unlocked one.
		Host.Command ("click 0 1");
		Assert.Equal ("1", MadLevel.currentLevelName);
		Assert.Equal ("Game", Application.loadedLevelName);
	}

	[Fact]
	public void Level_counter_shows_the_number_and_the_first_band_theme () {
		Level ("0");
		Level_Counter counter = Find<Level_Counter> ();
		Assert.Equal ("Level 1", counter.GetComponent<TextMesh> ().text);
		Assert.Equal (counter.ColorTemplates[0], counter.GetComponent<TextMesh> ().color);
		// Theme_21 and Theme_22 start hidden in BuildGame, so their state here comes from the
		// counter.
		Assert.True (counter.Activatables[21].activeSelf);
		Assert.False (counter.Activatables[22].activeSelf);
		Level ("1");
		counter = Find<Level_Counter> ();
		Assert.False (counter.Activatables[21].activeSelf);
		Assert.True (counter.Activatables[22].activeSelf);
	}

	[Fact]
	public void Last_band_switches_colour_sprites_objects_and_music () {
		Level ("119");
		Level_Counter counter = Find<Level_Counter> ();
		Assert.Equal ("Level 120", counter.GetComponent<TextMesh> ().text);
		Assert.Equal (counter.ColorTemplates[4], counter.GetComponent<TextMesh> ().color);
		Assert.All (new[] { 0, 1, 2, 8 }, i => Assert.Same (counter.ReplacementSprites[3], counter.Activatables[i].GetComponent<SpriteRenderer> ().sprite));
		Assert.Equal (new[] { false, true, false, true }, new[] { 3, 18, 5, 19 }.Select (i => counter.Activatables[i].activeSelf));
		Assert.Equal ("Music_6", DoNotDestroy.Instance.GetComponent<AudioSource> ().clip.name);
	}

	[Fact]
	public void One_music_player_lasts_across_scenes () {
		Host.Start ();
		// One second of frames on the menu lets the music start.
		Host.Command ("wait 0");
		DoNotDestroy music = DoNotDestroy.Instance;
		Assert.Equal ("Music_1", music.GetComponent<AudioSource> ().clip.name);
		Host.Command ("click 0 1");
		Assert.Same (music, DoNotDestroy.Instance);
		// Play's Game scene builds a second Music object, yet only one survives and only one music
		// sound started.
		Assert.Single (Object.FindObjectsOfType<DoNotDestroy> ());
		Assert.Equal (1, Engine.sounds.Count (s => s.StartsWith ("Music")));
	}

	[Fact]
	public void Button_shrinks_and_darkens_while_pressed_then_restores () {
		Level ("0");
		Input.SetMouse (new Vector3 (3.3f, -1.2f, 0f), true);
		// Holds the button down on Undo for 10 frames without releasing it.
		Host.Run (10);
		Renderer undo = Find<UndoBtn_Click> ().GetComponent<Renderer> ();
		Assert.InRange (undo.transform.localScale.x, 0.84f, 0.9f);
		Assert.InRange (undo.material.color.r, 0.6f, 0.9f);
		Input.SetMouse (Input.mousePosition, false);
		Host.Run (30);
		Assert.Equal (1f, undo.transform.localScale.x);
		Assert.Equal (new Color (1f, 1f, 1f), undo.material.color);
	}

	[Fact]
	public void Touch_on_a_button_works_as_a_click () {
		Host.Start ();
		// (0, 1) is the Play button.
		Host.Command ("touch 0 1");
		Assert.Equal ("Game", Application.loadedLevelName);
	}

	[Fact]
	public void Effects_glide_marbles_back_grow_and_shrink_tiles_burst_and_order_layers () {
		Level ("0");
		Host.Command ("wait 1");
		Txt txt = Find<Txt> ();
		Assert.Equal (txt.ParentSprite.sortingOrder + 1, txt.GetComponent<Renderer> ().sortingOrder);
		Assert.Equal (3, Find<Particle_Script_2> ().SnowStorm.GetComponent<Renderer> ().sortingOrder);
		Assert.All (Object.FindObjectsOfType<Tile_Script> (), t => Assert.True (t.transform.localScale.x >= 1f));
		BallScript moved = Object.FindObjectsOfType<BallScript> ().First (b => b.GetComponent<SpriteRenderer> ().sprite.name == "Marble_2");
		// (-3.02, 0.67) is Cell (1, 2) and (-1.63, 0.67) is Cell (2, 2); the press is held 5
		// frames before the mouse moves on.
		Input.SetMouse (new Vector3 (-3.02f, 0.67f, 0f), true);
		Host.Run (5);
		Input.SetMouse (new Vector3 (-1.63f, 0.67f, 0f), true);
		Host.Run (1);
		Assert.InRange (moved.transform.position.x, -3.02f, -2.8f);
		Host.Run (20);
		// After 20 more frames it has reached the new cell to two decimals.
		Assert.Equal (-1.63f, moved.transform.position.x, 2);
		Assert.Equal (8, Object.FindObjectsOfType<ParticleSystem> ().Count (p => p.gameObject.name == "DisAppear(Clone)"));
		Host.Run (90);
		Assert.DoesNotContain (Object.FindObjectsOfType<ParticleSystem> (), p => p.gameObject.name == "DisAppear(Clone)");
		Assert.All (Object.FindObjectsOfType<Tile_Script> (), t => Assert.True (t.transform.localScale.x <= 0f));
		Assert.All (Object.FindObjectsOfType<SolTile_Script> (), t => Assert.True (t.transform.localScale.x <= 0f));
		Assert.All (Object.FindObjectsOfType<BallScript> (), b => Assert.False (b.GetComponent<Renderer> ().enabled));
	}
}
