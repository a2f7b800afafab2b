/*
 * Loops frames until SecuenciaFinal swaps in framesFinales and arms removal. When the final set
 * reaches its last frame, Desactivar freezes the animation and destroys the object 0.05 seconds
 * later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpriteMaterialSecuencia : MonoBehaviour 
{
	public Vector2[] frames;
	public Vector2[] framesFinales;
	public float framesPorSegundo = 10;
	public int index;
	public bool ciclo;
	public bool desactivarTrasCiclo;
	
	public float timeInicial;

public void Start () 
{
}


public void Update () 
{
	// One-frame sets stop animation, which also keeps Desactivar from being restarted every frame.
	if( frames.Length == 1 ) return;
	
	index = (int) ( (Time.time - timeInicial) * framesPorSegundo );
	index = index % frames.Length;

	renderer.material.mainTextureOffset = frames[ index ];
	
	
	if( index == frames.Length - 1 )
	{
		ciclo = true;
		
	}else ciclo = false;
	
	
	if( desactivarTrasCiclo && ciclo ) StartCoroutine( Desactivar() );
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
	// The one-element array trips the early return in Update.
	frames = new Vector2[1];
	
	yield return new WaitForSeconds( 0.05f );
	
	Destroy( gameObject );
	
	gameObject.active = false;
}
}
