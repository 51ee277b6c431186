using UnityEngine;
using System;
using System.Collections.Generic;

public class OnlineDB : MonoBehaviour {

	public const int myNum = 38396;
	public const string animalType = "CashewOtterDemo";	//how replacement makes sense for pictures on scoreboard

	const string serverURL = "http://scores.example/gg/";

	public bool doLogging;
	const bool isActive = true;	//okay to override this for release or debug testing

	public class WebQuery {
		public bool inProgress;
		public WWW www;
		public string type;
		public Action<string> callback;
	}
	
	List<WebQuery> activeQueries = new List<WebQuery>();

	/// <summary>
	/// Adds version, platform and device fields to the caller's form, so sendVars is modified.
	/// </summary>
	public void DoWebQuery (string type, WWWForm sendVars, Action<string> callback) {
		WebQuery newQuery = new WebQuery();

		//general call metrics
		sendVars.AddField("version", CurrentBundleVersion.version);
		sendVars.AddField("platform", Application.platform.ToString());
		sendVars.AddField("device", SystemInfo.deviceModel);

		newQuery.www = new WWW(serverURL + type, sendVars);
		newQuery.type = type;
		newQuery.inProgress = true;
		newQuery.callback = callback;

		activeQueries.Add(newQuery);
		if (doLogging) {
			Debug.Log("Run query "+ type + " "+activeQueries.Count+". ");
		}
	}

	void Update () {
		UpdateWebQueries();
	}

	void UpdateWebQueries () {
		for (int i=0; i<activeQueries.Count; i++) {
			if (activeQueries[i].inProgress) {
				if (activeQueries[i].www.isDone) {

					activeQueries[i].inProgress = false;
					if (activeQueries[i].www.error != null) {
						print("There was an error running query "+activeQueries[i].type+" : " + activeQueries[i].www.error);
						// A failed query passes null to its callback; callbacks must handle null.
						activeQueries[i].callback(null);
					} else {
						if (doLogging) {
							Debug.Log("Query returned : "+activeQueries[i].www.text);
						}
						activeQueries[i].callback(activeQueries[i].www.text);
					}
					activeQueries[i].www = null;
				}
			}
		}

		// Finished queries are dropped after the loop, so removal never shifts indices
		// mid-iteration.
		activeQueries.RemoveAll( item => !item.inProgress);
	}

	//bunch of things to calculate mins in UTC...
	public static int GetCurrentMins () {
		// Whole minutes since year 1 UTC, about 1.06 million now, well within int range.
		return (int)(System.DateTime.UtcNow.Ticks / TimeSpan.TicksPerMinute);
	}

	//base function of checking query based on time difference and pref
	public bool CheckQueryCooldown (int cooldownMins, string prefName_UpdateTime) {
		int currTime = GetCurrentMins();
		int prevTime = PlayerPrefs.GetInt(prefName_UpdateTime, 0);

		//so, time diff needs to be greater than cooldown
		if (doLogging) {
			Debug.Log("Check "+prefName_UpdateTime+" counter = "+(currTime - prevTime) + " of "+cooldownMins);
		}
		// Example: stored 1000, cooldown 60 means true from minute 1060, which then becomes the
		// new stored time. With no stored pref, 0 is used, so the first check passes.
		if (currTime >= prevTime + cooldownMins ) {
			PlayerPrefs.SetInt(prefName_UpdateTime, currTime);
			return true;
		} else {
			return false;
		}
	}
}
