/*
 * Plays endBlastSnd at this object's position through the game's SoundSys.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public enum ControlType {
		TAP_JUMP,
		TAP_HOVER
	}

	public AudioClip endBlastSnd;

	public void PlayEndBlast () {
		bcGame.GetInstance().soundSys.PlaySoundAtPos(endBlastSnd, transform.position);
	}
}
