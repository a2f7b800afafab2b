/*
 * Plays one of five frame sets chosen through CambioAnimacion, computing each frame from the time
 * since the last switch. A set with a single frame is applied once as a static offset, and Update
 * then leaves it alone.
 */
using UnityEngine;

[System.Serializable]
public class SpriteMaterialAnimaciones : MonoBehaviour 
{
	private Vector2[] framesEjecucion;
	public Vector2[] frames1;
	public Vector2[] frames2;
	public Vector2[] frames3;
	public Vector2[] frames4;
	public Vector2[] frames5;
	public float framesPorSegundo = 10;
	public int index;
	public bool ciclo;
	public bool desactivarTrasCiclo;
	public float timeInicial;
	
	public void Start ()
	{
		timeInicial = Time.time;
		
		framesEjecucion = frames1;
	}
	
	public void Update () 
	{
		// Single-frame sets skip animation entirely, so the offset set by CambioAnimacion or the
		// last shown frame stays in place.
		if( framesEjecucion.Length == 1 ) return;
			
		index = (int) ( (Time.time - timeInicial) * framesPorSegundo );
		index = index % framesEjecucion.Length;
	
		renderer.material.mainTextureOffset = framesEjecucion[ index ];
		
		
		if( index == framesEjecucion.Length - 1 )
		{
			ciclo = true;
			
		}else ciclo = false;
		
		
		if( desactivarTrasCiclo && ciclo ) Desactivar();
	}
	
	public void CambioAnimacion( int num )
	{	
		ciclo = true;
		
		timeInicial = Time.time;
		
		desactivarTrasCiclo = false;
		
		switch( num )
		{
		case 1: framesEjecucion = frames1; break;
		case 2: framesEjecucion = frames2; break;
		case 3: framesEjecucion = frames3; break;
		case 4: framesEjecucion = frames4; break;
		case 5: framesEjecucion = frames5; break;
		// Any number outside 1 to 5 falls back to frames1.
		default: framesEjecucion = frames1; break;
		}
		
		if( framesEjecucion.Length == 1 ) renderer.material.mainTextureOffset = framesEjecucion[0];
	}
	
	public void Desactivar()
	{
		// A one-element array makes Update return early, freezing the texture on whatever offset
		// was last shown.
		framesEjecucion = new Vector2[1];
	}	
}
