using UnityEngine;
using System.Collections.Generic;

public class Achievements : MonoBehaviour {

	public BannerPanel bannerPanel;

	List<string> toasts = new List<string>();

	/// <summary>
	/// True while newly earned achievements wait unshown.
	/// </summary>
	public bool achievementsPending {
		get { return toasts.Count > 0; }
	}

	/// <summary>
	/// The race calls this when an achievement is earned; it waits as a toast until shown.
	/// </summary>
	public void Earn (string achievement) {
		toasts.Add(achievement);
	}

	/// <summary>
	/// Shows the waiting toasts on the banner: all of them, or only the first when showAll is false.
	/// </summary>
	public void ShowNewToasts (bool showAll) {
		if (toasts.Count == 0) return;
		int count = showAll ? toasts.Count : 1;
		bannerPanel.Show(string.Join("\n", toasts.GetRange(0, count)));
		toasts.RemoveRange(0, count);
	}
}
