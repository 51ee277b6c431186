/*
 * Serializable player options: a skin index and two flags.
 */
using System;

[Serializable]
public class Options {
	public int skinIdx;
	public bool isPracticeMode;
	public bool firstPlay;
}
