using UnityEngine;

/// <summary>
/// An effect made of the particle systems on this object and its children.
/// </summary>
public class ParticleExtras : MonoBehaviour {

	public void Play () {
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) {
			ps.Play();
		}
	}
}
