/*
 * Flipbook animator for pickups with three frame sets. When a normal cycle ends, a delayed
 * sequence is swapped in three seconds later. When that sequence completes a cycle, the normal
 * loop returns. SecuenciaFinal plays a closing set that ends by destroying the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpriteItem : MonoBehaviour 
{
	private Vector2[] frames;
	public Vector2[] framesNormal;
	public Vector2[] framesSecuenciaDelay;
	public Vector2[] framesFinales;
	
	public float framesPorSegundo = 10;
	public int index;
	public bool ciclo;
	public bool desactivarTrasCiclo;
	public bool cambiarSecuenciaTrasCiclo;
	public float timeInicial;
	
	private bool swtichSecuencia;
	
public void Start () 
{	
	frames = framesNormal;
}

public void Update () 
{
	// A one-frame set only tries to schedule the delayed sequence. The guard inside
	// SecuenciaPorSegundo makes these repeated calls return at once.
	if( frames.Length == 1 )
	{
		StartCoroutine( SecuenciaPorSegundo() );
		return;
	}
	
	if( frames.Length == 0 ) return;
	
	index = (int) ( (Time.time - timeInicial) * framesPorSegundo );
	index = index % frames.Length;

	renderer.material.mainTextureOffset = frames[ index ];
	
	if( index == frames.Length - 1 )
	{
		ciclo = true;
		
	}else ciclo = false;
	
	
	// The check runs every frame while the last frame shows, so Desactivar may be started more
	// than once before it takes effect.
	if( desactivarTrasCiclo && ciclo ) StartCoroutine( Desactivar() );
	
	if( cambiarSecuenciaTrasCiclo == false && ciclo ) StartCoroutine( SecuenciaPorSegundo() );
	
	else if( cambiarSecuenciaTrasCiclo && ciclo )
	{
		frames = framesNormal;

		timeInicial = Time.time;
		cambiarSecuenciaTrasCiclo = false;
		swtichSecuencia = false;
	}
}

public IEnumerator SecuenciaPorSegundo()
{
	// Only the first call made while the flag is clear waits and swaps sets. Update clears the
	// flag after the delayed sequence finishes a cycle.
	if( swtichSecuencia == false )
	{
		swtichSecuencia = true;
		
		yield return new WaitForSeconds( 3 );		
				
		timeInicial = Time.time;
		
		frames = framesSecuenciaDelay;
		
		cambiarSecuenciaTrasCiclo = true;
	}
}

public void SecuenciaFinal( )
{
	ciclo = true;
	
	timeInicial = Time.time;
	
	desactivarTrasCiclo = true;
	
	frames = framesFinales;
}

public IEnumerator Desactivar()
{
	frames = new Vector2[1];
	
	yield return new WaitForSeconds( 0.1f );
	
	gameObject.active = false;
	
	Destroy( gameObject );
}
}
