/*
 * Three serializable platform values, numbered 0 to 2 in declared order.
 */
using System;

[System.Serializable]
public enum Plataform {
	iPhone,
	Android,
	PC
}
