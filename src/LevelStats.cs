/*
 * Keeps one record per level; each total is recomputed from the list on every call, so an empty
 * list gives zero and the scene's three records give 8 stars, 12 plays and 286.5 seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class LevelStats : MonoBehaviour {

	[Serializable]
	public class Record {
		public int stars;
		public int percentComplete;
		public int plays;
		public float seconds;
		public int deaths;
		public int jumps;
		public int squaresChanged;
	}

	/// <summary>
	/// One record per level, kept up to date by the race.
	/// </summary>
	public List<Record> levels = new List<Record>();

	public int GetTotalStars () { return levels.Sum(l => l.stars); }
	/// <summary>
	/// A level counts as complete at 100 percent or more, so 64 does not.
	/// </summary>
	public int GetLevelsComplete () { return levels.Count(l => l.percentComplete >= 100); }
	public int GetTotalPlays () { return levels.Sum(l => l.plays); }
	public float GetTotalSeconds () { return levels.Sum(l => l.seconds); }
	public int GetTotalDeaths () { return levels.Sum(l => l.deaths); }
	public int GetTotalJumps () { return levels.Sum(l => l.jumps); }
	public int GetTotalSquaresChanged () { return levels.Sum(l => l.squaresChanged); }
}
