using UnityEngine;
using System.Collections;

public class GameCamera : MonoBehaviour {

	/// <summary>
	/// Shakes the camera up and down wobbles times, power far, over uniformTime seconds, dying away,
	/// then puts it back where it was.
	/// </summary>
	public void Wobble (int wobbles, float power, float uniformTime) {
		StartCoroutine(RunWobble(wobbles, power, uniformTime));
	}

	IEnumerator RunWobble (int wobbles, float power, float uniformTime) {
		Vector3 home = transform.localPosition;
		for (float t=0; t<uniformTime; t+=Time.deltaTime) {
			float k = t / uniformTime;
			float offset = Mathf.Sin(k * wobbles * 2 * Mathf.PI) * power * (1 - k);
			transform.localPosition = home + new Vector3(0, offset, 0);
			yield return null;
		}
		transform.localPosition = home;
	}
}
