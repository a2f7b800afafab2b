/*
 * Each frame stores the offset from this object to game.player in auxPosicion, dropping the z
 * component.
 */
using System;

[System.Serializable]
public class Distancia : UnityEngine.MonoBehaviour {
	public GameManager game;
	private float auxDistancia;
	private UnityEngine.Vector2 auxPosicion;
	
	public Distancia (  ) {
	}
	
	public virtual void Start (  ) {
	}
	
	public virtual void Update (  ) {
		auxPosicion = game.player.transform.position - this.transform.position;
	}
}
