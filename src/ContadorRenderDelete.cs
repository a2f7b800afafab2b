/*
 * Destroys this GameObject after its renderer has been off-screen for more than
 * tiempoAutodestruccion seconds, unless GameManager.pause is set.
 */
using System;

[System.Serializable]
public class ContadorRenderDelete : UnityEngine.MonoBehaviour {
	public float tiempoAutodestruccion;
	private float tiempoInicioInvisible;
	private bool invisible;
	
	public ContadorRenderDelete (  ) {
		tiempoAutodestruccion = 6f;
	}
	
	public virtual void Update (  ) {
		if (!this.gameObject.renderer.isVisible) {
			if (! invisible) {
				tiempoInicioInvisible = UnityEngine.Time.time;
				invisible = true;
			}
			if ((UnityEngine.Time.time - tiempoInicioInvisible) > tiempoAutodestruccion && ! GameManager.pause) {
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}
		else if (invisible)
			invisible = false;
	}
	
	/// <summary>
	/// Moves the invisibility start later by val, so that span is left out of the countdown.
	/// </summary>
	public virtual void SumarTiemoPause ( float val ) {
		tiempoInicioInvisible += val;
	}
}
