using UnityEngine;
using System.Collections.Generic;

public class ParticleMgr : MonoBehaviour {

	Dictionary<ParticleExtras, List<ParticleExtras>> cache = new Dictionary<ParticleExtras, List<ParticleExtras>>();
	Dictionary<ParticleExtras, int> nextIdx = new Dictionary<ParticleExtras, int>();

	/// <summary>
	/// Makes count copies of the effect ready, so spawning never has to create one.
	/// </summary>
	public void CacheFX (ParticleExtras fx, int count) {
		List<ParticleExtras> copies = new List<ParticleExtras>();
		for (int i=0; i<count; i++) {
			ParticleExtras copy = Instantiate(fx);
			copy.transform.SetParent(transform, false);
			copies.Add(copy);
		}
		cache[fx] = copies;
		nextIdx[fx] = 0;
	}

	/// <summary>
	/// Plays the next cached copy of fx at pos, round the cache, and stores the time in lastFXTime.
	/// </summary>
	public void SpawnFX (ParticleExtras fx, Vector3 pos, ref float lastFXTime) {
		List<ParticleExtras> copies = cache[fx];
		ParticleExtras copy = copies[nextIdx[fx]];
		nextIdx[fx] = (nextIdx[fx] + 1) % copies.Count;

		copy.transform.position = pos;
		copy.Play();
		lastFXTime = Time.time;
	}
}
