using UnityEngine;

public static class bcUtil {

	/// <summary>
	/// Eases out past to and back (a back ease-out).
	/// </summary>
	public static float SnappyOvershootLerp (float from, float to, float t) {
		const float overshoot = 1.70158f;
		float u = t - 1;
		return from + (to - from) * (1 + (overshoot + 1) * u * u * u + overshoot * u * u);
	}

	/// <summary>
	/// Elastic ease-out; period 0.3 with shift 0.075 gives the classic one.
	/// </summary>
	public static float ElasticLerp (float from, float to, float t, float period, float shift) {
		if (t >= 1) return to;
		float e = Mathf.Pow(2, -10 * t) * Mathf.Sin((t - shift) * 2 * Mathf.PI / period) + 1;
		return from + (to - from) * e;
	}

	/// <summary>
	/// Hours (when any), minutes and two-digit seconds joined by separator.
	/// </summary>
	public static string GetTimeString (float seconds, string separator) {
		int total = (int)seconds;
		int hours = total / 3600;
		int mins = total / 60 % 60;
		string secs = (total % 60).ToString("00");
		if (hours > 0) {
			return hours + separator + mins.ToString("00") + separator + secs;
		}
		return mins + separator + secs;
	}
}
