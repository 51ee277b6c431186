/*
 * Wraps the music source's playback time and plays one-shot clips at a point.
 */
using UnityEngine;

public class SoundSys : MonoBehaviour {

	public AudioSource music;

	public void PlaySoundAtPos (AudioClip clip, Vector3 pos) {
		AudioSource.PlayClipAtPoint(clip, pos);
	}

	public float GetMusicTime () {
		return music.time;
	}

	public void SetMusicTime (float t) {
		music.time = t;
	}
}
