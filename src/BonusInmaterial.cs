/*
 * Intangibility pickup: on trigger entry by a Player it grants the bonus with the current time,
 * plays its final sprite sequence and a sound.
 */
using UnityEngine;

[System.Serializable]
public class BonusInmaterial : MonoBehaviour 
{
	public AudioClip audios;

	private float tiempoAutodestruccion = 12;
	private float tiempoInicioInvisible;
	private bool invisible;
	
public void OnTriggerEnter ( Collider c )
{
	if( c.gameObject.tag == "Player" )
	{
		( (Player) c.gameObject.GetComponent (typeof( Player ))).ItemBonusInmaterial( Time.time );
		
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
			
		// The object is destroyed after more than twelve seconds continuously unseen, for example
		// when it is still invisible 12.1 s after leaving the view.
		if( Time.time - tiempoInicioInvisible > tiempoAutodestruccion ) Destroy( gameObject );
	
	}else if( invisible ) invisible = false;
}
}
