using UnityEngine;

/// <summary>
/// A float moving from one value to another over time; the default is inactive at 0.
/// </summary>
public struct LerpData {
	public bool active;

	float from, to, value;
	float startTime, duration;
	bool smooth;

	public void Start (float from, float to, float duration, float delay, bool smooth) {
		this.from = from;
		this.to = to;
		this.duration = duration;
		this.smooth = smooth;
		startTime = Time.time + delay;
		value = from;
		active = true;
	}

	/// <summary>
	/// The value now; the lerp ends once it reaches to.
	/// </summary>
	public float GetValue () {
		if (active) {
			float t = duration > 0 ? Mathf.Clamp01((Time.time - startTime) / duration) : 1f;
			if (smooth) {
				t = t * t * (3f - 2f * t);
			}
			value = from + (to - from) * t;
			active = t < 1f;
		}
		return value;
	}

	public void SetValue (float v) {
		value = v;
		active = false;
	}
}
