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
    private Vector3 posicionRaton;
    private Vector2 posicionRaton2D;
    private Vector2 posicionFlecha2D;
    private Vector2 vectorHaciaRaton;
    private Vector2 vectorUnitarioHaciaRaton;

    public FlechaMisiones()
    {
        this.vel = 1;
    }

    public virtual void Update()
    {
        this.CalculoDirecc();
    }

    /// <summary>
    /// Sets the target before placing the arrow, since CalculoDirecc reads it. The arrow starts
    /// fully transparent and then fades in.
    /// </summary>
    public virtual void Iniciar(GameObject t)
    {
        this.target = t;
        ((Component) this).gameObject.active = true;
        this.CalculoDirecc();
        Color color = ((Component) this).renderer.material.color;
        color.a = 0f;
        ((Component) this).renderer.material.color = color;
        this.StartCoroutine_Auto(this.Mostrar());
    }

    public virtual void CalculoDirecc()
    {
        this.posicionRaton = this.target.transform.position;
        this.posicionRaton2D = (Vector2) new Vector2(((Vector3) this.posicionRaton).x, ((Vector3) this.posicionRaton).y);
        this.posicionFlecha2D = (Vector2) new Vector2(((Vector3) ((Component) this).transform.position).x, ((Vector3) ((Component) this).transform.position).y);
        this.vectorHaciaRaton = (Vector2) (((Vector2) this.posicionRaton2D) - ((Vector2) this.posicionFlecha2D));
        this.vectorUnitarioHaciaRaton = (Vector2) new Vector2((((Vector2) ((Vector2) ((Vector2) this.vectorHaciaRaton).normalized)).x * ((float) ((Vector2) ((Vector2) this.vectorHaciaRaton).normalized).x)), (((Vector2) ((Vector2) ((Vector2) this.vectorHaciaRaton).normalized)).y * ((float) ((Vector2) ((Vector2) this.vectorHaciaRaton).normalized).y)));
        ((Component) this).transform.position = this.player.transform.position + (Vector3) (this.vectorHaciaRaton.normalized * 160f);
        // Faces the arrow along the target line with -forward as up, keeping only the z rotation.
        this.newRotation = Quaternion.LookRotation(((Vector3) ((Component) this).transform.position) - ((Vector3) this.target.transform.position), -Vector3.forward);
        this.newRotation.x = 0f;
        this.newRotation.y = 0f;
        ((Component) this).transform.rotation = this.newRotation;
    }

    /// <summary>
    /// Alpha rises by vel per second, so vel 1 takes about one second. It is then snapped to
    /// exactly 1 and the hide sequence starts.
    /// </summary>
    public virtual IEnumerator Mostrar()
    {
        while (((Component) this).renderer.material.color.a < 1f)
        {
            float alfa = ((Component) this).renderer.material.color.a + (Time.deltaTime * ((float) this.vel));
            Color color = ((Component) this).renderer.material.color;
            color.a = alfa;
            ((Component) this).renderer.material.color = color;
            yield return null;
        }
        Color colorFinal = ((Component) this).renderer.material.color;
        colorFinal.a = 1f;
        ((Component) this).renderer.material.color = colorFinal;
        this.StartCoroutine_Auto(this.Ocultar());
    }

    public virtual IEnumerator Ocultar()
    {
        // Holds full alpha for 3 seconds, then fades over 3 seconds and deactivates the arrow.
        yield return new WaitForSeconds(3f);
        this.timeInicioOcultar = Time.time;
        while (((float) ((Component) this).renderer.material.color.a) > 0f)
        {
            // Lerp clamps t at 1, so alpha reaches 0 and the loop ends after 3 seconds.
            float num = Mathf.Lerp(1f, 0f, ((Time.time - this.timeInicioOcultar) / 3f));
            Color color = (Color) ((Component) this).renderer.material.color;
            color.a = num;
            ((Component) this).renderer.material.color = color;
            yield return null;
        }
        Color colorFinal = ((Component) this).renderer.material.color;
        colorFinal.a = 0f;
        ((Component) this).renderer.material.color = colorFinal;
        ((Component) this).gameObject.active = false;
    }

    public virtual void Main()
    {
    }
}
