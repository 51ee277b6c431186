/// <summary>
/// The four states a level can be in, READY through FINISHED.
/// </summary>
public enum LevelStatus {
	READY,
	RACING,
	FAILED,
	FINISHED
}
