/// <summary>
/// An enum of three values: STOP, PLAY and CLEAR.
/// </summary>
public enum ParticleParam {
	STOP,
	PLAY,
	CLEAR
}
