/*
 * On its first Update this loads the level given by PlayerConfig's escenaDestinoPuente, then
 * removes itself. Start first sets the orthographic size to half the screen height on screens not
 * 960 or 480 wide.
 */
using System;

[System.Serializable]
public class LoadEscenaVacia : UnityEngine.MonoBehaviour {
	
	public LoadEscenaVacia (  ) {
	}
	
	public virtual void Start (  ) {
		if (UnityEngine.Screen.width != 960 && UnityEngine.Screen.width != 480) {
			UnityEngine.Camera.main.orthographicSize = UnityEngine.Screen.height / 2;
			UnityEngine.Vector3 posicionCamara = UnityEngine.Camera.main.transform.position;
			posicionCamara.y += 1;
			UnityEngine.Camera.main.transform.position = posicionCamara;
		}
	}
	
	public virtual void Update (  ) {
		UnityEngine.Application.LoadLevel(PlayerConfig.GetInstance().escenaDestinoPuente);
		UnityEngine.Object.Destroy(this);
	}
}
