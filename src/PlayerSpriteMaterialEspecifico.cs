/*
 * Animates the player's texture by switching between two frame sets, each with its own texture
 * tiling. Normal and Turbo restart the animation clock, and Update picks the frame from the
 * elapsed time.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSpriteMaterialEspecifico : MonoBehaviour 
{
	
	private Vector2[] frames;
	public Vector2[] framesNormal;
	public Vector2[] framesTurbo;
	
	private Vector2 tilingNormal = new Vector2(0.33f, 0.546f);
	private Vector2 tilingTurbo = new Vector2(0.33f, 0.449f);
	
	public float framesPorSegundo = 10;
	public int index;
	public float timeInicial;

public void Start () 
{	
	Normal();
}

public void Update () 
{
	// At 10 frames per second, 0.35 s after a switch gives index 3, which then wraps around the
	// frame count.
	index = (int) ( (Time.time - timeInicial) * framesPorSegundo );
	index = index % frames.Length;

	renderer.material.mainTextureOffset = frames[ index ];
}

public void Normal ()
{
	timeInicial = Time.time;
	
	frames = framesNormal;
	
	renderer.material.mainTextureScale = tilingNormal;
	
}

public void Turbo ()
{
	timeInicial = Time.time;
	
	frames = framesTurbo;
	
	renderer.material.mainTextureScale = tilingTurbo;
}
}
