using UnityEngine;

public class bcGame : MonoBehaviour {

	public static bcGame instance;
	public static float gameTime;

	public Options options = new Options();
	public Customization customization;
	public ParticleMgr particleMgr;
	public Ads ads;
	public Achievements achievements;
	public LevelMgr levelMgr;
	public SoundSys soundSys;
	public GameCamera gameCamera;

	public LevelStatus levelStatus;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Finds the game in the scene when its Awake has not run yet.
	/// </summary>
	public static bcGame GetInstance () {
		if (!instance) {
			instance = FindObjectOfType<bcGame>();
		}
		return instance;
	}

	void Update () {
		gameTime += Time.deltaTime;
	}

	public bool IsLevelStatus (LevelStatus status) {
		return levelStatus == status;
	}
}
