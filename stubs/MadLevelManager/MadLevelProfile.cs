// Replaces MadLevelProfile of the third-party level manager MadLevelManager: the player's booleans per
// level, kept in memory. The first level of the group starts unlocked, the others locked.
using System.Collections.Generic;

namespace MadLevelManager {

	public static class MadLevelProfile {
		internal static Dictionary<string, bool> values = new Dictionary<string, bool> ();

		public static void SetLevelBoolean (string levelName, string property, bool value) { values[levelName + "/" + property] = value; }

		public static bool GetLevelBoolean (string levelName, string property) {
			return values.TryGetValue (levelName + "/" + property, out bool value) && value;
		}

		public static void SetCompleted (string levelName, bool completed) { SetLevelBoolean (levelName, "completed", completed); }

		public static bool IsCompleted (string levelName) { return GetLevelBoolean (levelName, "completed"); }

		public static void SetLocked (string levelName, bool locked) { SetLevelBoolean (levelName, "locked", locked); }

		public static bool IsLocked (string levelName) {
			return values.TryGetValue (levelName + "/locked", out bool locked) ? locked : MadLevel.levels.IndexOf (levelName) != 0;
		}
	}
}
