/*
 * Five serializable input phases, Began through Used, numbered 0 to 4.
 */
using System;

[System.Serializable]
public enum InputPhase {
	Began,
	Moved,
	Stationary,
	Ended,
	Used
}
