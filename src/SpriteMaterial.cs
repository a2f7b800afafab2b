/*
 * Loops a texture-offset flipbook from the time elapsed since timeInicial. If desactivarTrasCiclo
 * is set, it deactivates the object when the last frame shows.
 */
using UnityEngine;

[System.Serializable]
public class SpriteMaterial : MonoBehaviour 
{
	public Vector2[] frames;
	public float framesPorSegundo = 10;
	public int index;
	public bool ciclo;
	public bool desactivarTrasCiclo;
	public float timeInicial;
	
public void Update () 
{
	index = (int) ( (Time.time - timeInicial) * framesPorSegundo );
	index = index % frames.Length;

	renderer.material.mainTextureOffset = frames[ index ];
	
	
	if( index == frames.Length - 1 )
	{
		ciclo = true;
		
	}else ciclo = false;
	
	
	if( desactivarTrasCiclo && ciclo ) gameObject.active = false;
}
}
