/*
 * Magnet pickup: a Player entering its trigger gets the magnet bonus stamped with the current
 * time, then the item runs its final sprite sequence and plays a sound.
 */
using UnityEngine;

[System.Serializable]
public class BonusIman : MonoBehaviour 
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
		( (Player) c.gameObject.GetComponent (typeof( Player ))).ItemBonusIman( Time.time );
		
		( (SpriteItem) this.GetComponent (typeof( SpriteItem ))).SecuenciaFinal();
		
		Camera.main.audio.PlayOneShot( audios );
	}
}

public void Update()
{
	if( ! gameObject.renderer.isVisible ) 
	{
		// Only an unbroken off-screen stretch counts: seeing the object again resets the flag, and
		// the next unseen frame restarts the timer.
		if( invisible == false )
		{
			tiempoInicioInvisible = Time.time;
			
			invisible = true;
		}
			
		if( Time.time - tiempoInicioInvisible > tiempoAutodestruccion ) Destroy( gameObject );
	
	}else if( invisible ) invisible = false;
}
}
