/*
 * Holds one flag, disableStarSequenceSounds, and no behaviour.
 */
using UnityEngine;

public class LevelMgr : MonoBehaviour {
	public bool disableStarSequenceSounds;
}
