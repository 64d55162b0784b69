// Replaces MadLevel of the third-party level manager MadLevelManager: a configuration of the levels of
// group "Levels", each loading the scene "Game", and loading by name; any other name loads the scene
// of that name.
using System.Collections.Generic;
using UnityEngine;

namespace MadLevelManager {

	public static class MadLevel {
		public enum Type { Level }

		public static string currentLevelName;
		internal static List<string> levels = new List<string> ();

		// The host's configuration: the ordered names of group "Levels". The profile starts anew.
		public static void Configure (IEnumerable<string> levelNames) {
			levels = new List<string> (levelNames);
			currentLevelName = null;
			MadLevelProfile.values.Clear ();
		}

		public static void LoadLevelByName (string levelName) {
			currentLevelName = levelName;
			Application.LoadLevel (levels.Contains (levelName) ? "Game" : levelName);
		}

		public static string GetNextLevelName (Type levelType) {
			int next = levels.IndexOf (currentLevelName) + 1;
			return next > 0 && next < levels.Count ? levels[next] : null;
		}

		public static void LoadNext (Type levelType) { LoadLevelByName (GetNextLevelName (levelType)); }

		public static string FindLastUnlockedLevelName (string groupName) { return levels.FindLast (l => !MadLevelProfile.IsLocked (l)); }
	}
}
