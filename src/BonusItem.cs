/*
 * Generic bonus pickup whose kind is set through SetTipo and passed, with the pickup time, to the
 * player on trigger entry. It then plays its final sprite sequence and a sound, and removes itself
 * after twelve seconds off screen.
 */
using UnityEngine;

[System.Serializable]
public class BonusItem : MonoBehaviour 
{
	public AudioClip audios;

	public AlgoritmosGeneracion algoritmoGeneracion;

	private float tiempoAutodestruccion = 12;
	private float tiempoInicioInvisible;
	private bool invisible;
	
	/// <summary>
	/// Stays 0 unless SetTipo runs before the player touches the item.
	/// </summary>
	private int tipo;
	
public void SetTipo( int tip )
{
	tipo = tip;
}
public void OnTriggerEnter ( Collider c )
{
	if( c.gameObject.tag == "Player" )
	{
		( (Player) c.gameObject.GetComponent (typeof( Player ))).ItemBonusItem( Time.time, tipo );
		
		( (SpriteItem) this.GetComponent (typeof( SpriteItem ))).SecuenciaFinal();
		
		Camera.main.audio.PlayOneShot( audios );
	}
}

public void Update()
{
	if( ! gameObject.renderer.isVisible ) 
	{
		if( invisible == false )
		{
			tiempoInicioInvisible = Time.time;
			
			invisible = true;
		}
			
		if( Time.time - tiempoInicioInvisible > tiempoAutodestruccion ) Destroy( gameObject );
	
	}else if( invisible ) invisible = false;
}
}
