using UnityEngine;
using System.Collections;

/// <summary>
/// On planets, the moon, meteors and solar rains: freezes and restores the object's own motion
/// when the universe is paused, and launches rains. A rain with no rigidbody is moved here.
/// </summary>
[System.Serializable]
public class ObjetoBasico : MonoBehaviour {
	private bool pausado;
	private Vector3 velocidadActual;
	private Vector3 velocidadAngularActual;
	private Vector3 velocidadLluvia;
	
	public ObjetoBasico (  ) {
	}
	
	public virtual void Update () {
		// Only a rain without a rigidbody moves by itself, and never while the game is paused.
		if (rigidbody == null && !GameManager.pause)
			transform.position += velocidadLluvia * Time.deltaTime;
	}
	
	// Same as Player.Pausar: the guard keeps a second call from saving a kinematic body's zero
	// velocities. Objects without a rigidbody have nothing to freeze.
	public virtual void Pausar () {
		if (!pausado && rigidbody != null) {
			pausado = true;
			velocidadActual = rigidbody.velocity;
			velocidadAngularActual = rigidbody.angularVelocity;
			rigidbody.isKinematic = true;
		}
	}
	
	public virtual void Despausar () {
		if (pausado) {
			pausado = false;
			rigidbody.isKinematic = false;
			rigidbody.velocity = velocidadActual;
			rigidbody.angularVelocity = velocidadAngularActual;
		}
	}
	
	// Launches or redirects a rain: a rigidbody gets the velocity, otherwise Update moves it.
	public virtual void LanzarLluvia ( Vector3 velocidad ) {
		if (rigidbody != null)
			rigidbody.velocity = velocidad;
		else
			velocidadLluvia = velocidad;
	}
}
