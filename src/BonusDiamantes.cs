/*
 * Collectible that, when an object tagged Player enters its trigger, applies a diamond bonus and
 * plays its closing animation and a sound. It destroys itself once it has stayed off screen for
 * more than twelve seconds.
 */
using UnityEngine;

[System.Serializable]
public class BonusDiamantes : MonoBehaviour 
{
	public AudioClip audios;
	public Material materialDiamante;
	
	public AlgoritmosGeneracion algoritmoGeneracion;
	
	public int bonus = 2;
	
	public Color[] colores;

	private float tiempoAutodestruccion = 12;
	private float tiempoInicioInvisible;
	private bool invisible;
	
public void OnTriggerEnter ( Collider c )
{
	if( c.gameObject.tag == "Player" )
	{
		// Colors are indexed from bonus minus 2, so bonus 2 picks the first color; the array needs
		// at least bonus minus 1 entries.
		materialDiamante.color = colores[ bonus - 2 ];
		
		// The bonus level is stored in a static field, so it is shared across the whole generator
		// type.
		AlgoritmosGeneracion.valoresBonus = bonus;
		
		( (Player) c.gameObject.GetComponent (typeof( Player ))).ItemBonusDiamantes( bonus, Time.time );
		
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
