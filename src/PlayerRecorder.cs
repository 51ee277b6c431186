using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Collects a player's path as 2D points while armed; the renderer draws these points.
/// </summary>
public class PlayerRecorder : ScriptableObject {
	const float resolution = 0.2f;	//how far before registering a new point
	[NonSerialized]
	public List<Vector2> tempPathPoints = new List<Vector2>();
	public bool armed {get;set;}
	public bool recording {get;private set;}
	public bool keepRecording {get;set;}

	static PlayerRecorder _instance;
	public static PlayerRecorder instance {
		get {
			return _instance;
		}
	}

	// Registers itself when created, so the renderer can find it.
	void OnEnable () {
		_instance = this;
	}

	public void Restart () {
		if (armed) {
			// Sentinel far from any real position so the first point is always recorded.
			lastPoint = new Vector2(-99999f, -99999f);
			tempPathPoints = new List<Vector2>();
			recording = true;
		} else {
			recording = false;
		}
	}

	void OnPlayModeChanged () {
	}

	public void Stop () {
		if (!recording) return;
		recording = false;
	}

	Vector2 lastPoint;
	public void AddPathPoint (Vector2 p) {
		if (!recording) return;
		//don't record if moved less than 0.2
		if (Vector2.Distance(p, lastPoint) < resolution) return;
		//take out points on same y
		lastPoint = p;

		// Collapses runs on the same y: when the last two points share p's y, the last one is
		// moved to p instead of adding another.
		if (tempPathPoints.Count > 3) {
			if (tempPathPoints[tempPathPoints.Count-2].y == p.y && tempPathPoints[tempPathPoints.Count-1].y == p.y) {
				tempPathPoints[tempPathPoints.Count-1] = p;
				return;
			}
		}

		tempPathPoints.Add(p);
	}
}
