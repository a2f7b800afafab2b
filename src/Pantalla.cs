/*
 * Four serializable screen values, numbered 0 to 3 in declared order.
 */
using System;

[System.Serializable]
public enum Pantalla {
	iPhone4,
	iPhone3g,
	iPad,
	iPhoem5
}
