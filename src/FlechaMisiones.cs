/*
 * Shows an arrow that orbits the player at 160 units, points toward a mission target, and fades in
 * and out. Iniciar sets the target, activates the object, places the arrow and starts it at alpha
 * 0. Mostrar fades it in, then starts Ocultar, which holds for three seconds, fades out over three
 * more and deactivates the object. Update repositions the arrow every frame, so player and target
 * must be assigned while it is active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FlechaMisiones : MonoBehaviour
{
    public GameObject player;
    public GameObject target;
    private Vector2 posTarget;
    private Vector2 posYo;
    private int vel;
    private float timeInicioOcultar;
    public Quaternion newRotation;
    public Vector2 resta;
    private Vector3 posicionObjetivo;
    private Vector2 posicionObjetivo2D;
    private Vector2 posicionFlecha2D;
    private Vector2 vectorHaciaObjetivo;
    private Vector2 vectorUnitarioHaciaObjetivo;

    public FlechaMisiones()
    {
        this.vel = 1;
    }

    public virtual void Update()
    {
        this.CalculoDirecc();
    }

    public virtual void Iniciar(GameObject t)
    {
        this.target = t;
        this.gameObject.active = true;
        this.CalculoDirecc();
        Color color = this.renderer.material.color;
        color.a = 0f;
        this.renderer.material.color = color;
        this.StartCoroutine(this.Mostrar());
    }

    public virtual void CalculoDirecc()
    {
        this.posicionObjetivo = this.target.transform.position;
        this.posicionObjetivo2D = new Vector2(this.posicionObjetivo.x, this.posicionObjetivo.y);
        this.posicionFlecha2D = new Vector2(this.transform.position.x, this.transform.position.y);
        // Direction is measured from the arrow's current position, not the player's, so it
        // reflects where the arrow sat after its last placement.
        this.vectorHaciaObjetivo = this.posicionObjetivo2D - this.posicionFlecha2D;
        this.vectorUnitarioHaciaObjetivo = new Vector2(this.vectorHaciaObjetivo.normalized.x * this.vectorHaciaObjetivo.normalized.x, this.vectorHaciaObjetivo.normalized.y * this.vectorHaciaObjetivo.normalized.y);
        // Only x and y set the direction; the added vector has z 0, so the arrow takes the
        // player's z.
        this.transform.position = this.player.transform.position + (Vector3) (this.vectorHaciaObjetivo.normalized * 160f);
        // Looks away from the target with -z as up, then zeroes x and y so only the z and w parts
        // remain, turning the arrow within the x-y plane.
        this.newRotation = Quaternion.LookRotation(this.transform.position - this.target.transform.position, -Vector3.forward);
        this.newRotation.x = 0f;
        this.newRotation.y = 0f;
        this.transform.rotation = this.newRotation;
    }

    public virtual IEnumerator Mostrar()
    {
        while (this.renderer.material.color.a < 1f)
        {
            // Alpha rises by vel per second, taking about one second at vel 1. The value after the
            // loop is set to 1 because the last step can overshoot.
            float alfa = this.renderer.material.color.a + (Time.deltaTime * ((float) this.vel));
            Color color = this.renderer.material.color;
            color.a = alfa;
            this.renderer.material.color = color;
            yield return null;
        }
        Color colorFinal = this.renderer.material.color;
        colorFinal.a = 1f;
        this.renderer.material.color = colorFinal;
        this.StartCoroutine(this.Ocultar());
    }

    public virtual IEnumerator Ocultar()
    {
        yield return new WaitForSeconds(3f);
        this.timeInicioOcultar = Time.time;
        while (this.renderer.material.color.a > 0f)
        {
            // Mathf.Lerp clamps its t, so alpha reaches exactly 0 three seconds after the hold and
            // the loop ends.
            float alfa = Mathf.Lerp(1f, 0f, ((Time.time - this.timeInicioOcultar) / 3f));
            Color color = this.renderer.material.color;
            color.a = alfa;
            this.renderer.material.color = color;
            yield return null;
        }
        Color colorFinal = this.renderer.material.color;
        colorFinal.a = 0f;
        this.renderer.material.color = colorFinal;
        this.gameObject.active = false;
    }

    public virtual void Main()
    {
    }
}
