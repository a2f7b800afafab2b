/*
 * Component that only stores a public integer plataforma.
 */
using System;

[System.Serializable]
public class SocialApi : UnityEngine.MonoBehaviour {
	public int plataforma;
	
	public SocialApi (  ) {
	}
}
