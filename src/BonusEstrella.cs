/*
 * Star pickup: a Player entering its trigger gets the star bonus with the current time, then the
 * item starts its final sprite sequence and plays a sound.
 */
using UnityEngine;

[System.Serializable]
public class BonusEstrella : MonoBehaviour 
{
	public AudioClip audios;
	
	public AlgoritmosGeneracion algoritmoGeneracion;

	private float tiempoAutodestruccion = 12;
	private float tiempoInicioInvisible;
	private bool invisible;
	
public void OnTriggerEnter ( Collider c )
{
	if( c.gameObject.tag == "Player" )
	{
		( (Player) c.gameObject.GetComponent (typeof( Player ))).ItemBonusEstrella( Time.time );
		
		( (SpriteItem) this.GetComponent (typeof( SpriteItem ))).SecuenciaFinal();
		
		Camera.main.audio.PlayOneShot( audios );
	}
}

public void Update()
{
	if( ! gameObject.renderer.isVisible ) 
	{
		// The start time is taken only on the first unseen frame, and becoming visible clears the
		// flag so the twelve-second countdown starts over.
		if( invisible == false )
		{
			tiempoInicioInvisible = Time.time;
			
			invisible = true;
		}
			
		if( Time.time - tiempoInicioInvisible > tiempoAutodestruccion ) Destroy( gameObject );
	
	}else if( invisible ) invisible = false;
}
}
