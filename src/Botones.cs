/*
 * Three serializable values, Jostick, Escudo and Turbo, numbered 0 to 2.
 */
using System;

[System.Serializable]
public enum Botones {
	Jostick,
	Escudo,
	Turbo
}
