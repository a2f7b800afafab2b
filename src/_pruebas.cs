/*
 * An empty MonoBehaviour with only a parameterless constructor and no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class _pruebas : MonoBehaviour
{
	public _pruebas()
	{
	}
}
