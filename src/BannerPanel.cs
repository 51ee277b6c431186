using UnityEngine;
using TMPro;

/// <summary>
/// The achievement banner: it shows a message for showTime seconds, then goes.
/// </summary>
public class BannerPanel : MonoBehaviour {

	public TMP_Text label;
	public float showTime = 3f;

	float hideTime;

	public void Show (string message) {
		label.text = message;
		hideTime = Time.time + showTime;
		gameObject.SetActive(true);
	}

	public bool IsShowing () {
		return gameObject.activeSelf;
	}

	void Update () {
		if (Time.time >= hideTime) {
			gameObject.SetActive(false);
		}
	}
}
