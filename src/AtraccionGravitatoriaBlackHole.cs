/*
 * Drives a rotating black hole: it spins its parent, pulls a player who stays inside its sphere
 * trigger, and redirects meteors and solar rain that enter toward its centre. Start sizes the pull
 * radius from the parent scale and collider radius, and picks one random strength for this
 * instance from a table keyed on Player.distanciaTierra. Both the player pull and the object
 * launches scale with that strength. A player with itemBonusEstrella set is not pulled.
 */
using System;
using UnityEngine;

[Serializable]
public class AtraccionGravitatoriaBlackHole : MonoBehaviour
{
    private int fuerzaAtraccion;
    private float maxMagnitud;
    private float minMagnitud;
    public Vector3 vectorDireccion;
    private float porcentajeIntensidad;
    private Quaternion newRotation;

    public AtraccionGravitatoriaBlackHole()
    {
        // Replaced in Start by CalculoFuerza; 1200 applies only before Start runs.
        this.fuerzaAtraccion = 1200;
        this.porcentajeIntensidad = 1f;
    }

    public virtual void Start()
    {
        SphereCollider collider = (SphereCollider) this.collider;
        // Pull radius equals the parent's x scale times the collider radius, e.g. 200 * 0.5 = 100.
        this.maxMagnitud = this.transform.parent.gameObject.transform.localScale.x * collider.radius;
        this.minMagnitud = 0f;
        this.fuerzaAtraccion = this.CalculoFuerza();
    }

    public virtual void Update()
    {
        // Spins the parent 20 degrees per second about z.
        this.transform.parent.Rotate(0f, 0f, 20 * Time.deltaTime);
    }

    public virtual int CalculoFuerza()
    {
        // Picks a band by distance thresholds from 6000 up to 90000. Integer Random.Range excludes
        // its upper bound, so a distance of 10000 falls in the 9000 band and yields 1300 to 1499.
        // Under 6000 yields 1150 to 1299, and 90000 or more yields 1800 to 2399.
        return ((Player.distanciaTierra >= 6000) ? ((Player.distanciaTierra >= 9000) ? ((Player.distanciaTierra >= 13000) ? ((Player.distanciaTierra >= 17000) ? ((Player.distanciaTierra >= 21000) ? ((Player.distanciaTierra >= 25000) ? ((Player.distanciaTierra >= 29000) ? ((Player.distanciaTierra >= 38000) ? ((Player.distanciaTierra >= 45000) ? ((Player.distanciaTierra >= 60000) ? ((Player.distanciaTierra >= 68000) ? ((Player.distanciaTierra >= 75000) ? ((Player.distanciaTierra >= 90000) ? UnityEngine.Random.Range(1800, 2400) : UnityEngine.Random.Range(1750, 2200)) : UnityEngine.Random.Range(1700, 2000)) : UnityEngine.Random.Range(1700, 1900)) : UnityEngine.Random.Range(1600, 1850)) : UnityEngine.Random.Range(1550, 1750)) : UnityEngine.Random.Range(1500, 1700)) : UnityEngine.Random.Range(1500, 1650)) : UnityEngine.Random.Range(1400, 1600)) : UnityEngine.Random.Range(1350, 1550)) : UnityEngine.Random.Range(1300, 1500)) : UnityEngine.Random.Range(1300, 1400)) : UnityEngine.Random.Range(1200, 1350)) : UnityEngine.Random.Range(1150, 1300));
    }

    public virtual void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.CompareTag("Meteorito") || c.gameObject.CompareTag("LluviaSolar"))
        {
            if (c.gameObject.rigidbody != null)
            {
                this.vectorDireccion = this.transform.position - c.gameObject.transform.position;
                // Overwrites the velocity so it points at this object with speed strength/5, e.g.
                // 1400 gives 280.
                c.gameObject.rigidbody.velocity = (this.vectorDireccion.normalized * ((float) this.fuerzaAtraccion)) / 5f;
            }
            else if (c.gameObject.CompareTag("LluviaSolar"))
            {
                // Rain without a rigidbody is turned to face along the line from the hole, keeping
                // only the z rotation and adding 90 degrees, then launched toward the parent at
                // strength/7 (1400 gives 200). ObjetoBasico is looked up on the object first, then
                // on its parent, whose position is then used for the direction.
                this.newRotation = Quaternion.LookRotation(c.gameObject.transform.position - this.transform.position, Vector3.forward);
                this.newRotation.x = 0f;
                this.newRotation.y = 0f;
                c.gameObject.transform.rotation = this.newRotation;
                float rotacionZ = c.gameObject.transform.rotation.eulerAngles.z + 90f;
                Quaternion rotacion = c.gameObject.transform.rotation;
                Vector3 angulos = rotacion.eulerAngles;
                angulos.z = rotacionZ;
                rotacion.eulerAngles = angulos;
                c.gameObject.transform.rotation = rotacion;
                if (((ObjetoBasico) c.gameObject.GetComponent(typeof(ObjetoBasico))) != null)
                {
                    ((ObjetoBasico) c.gameObject.GetComponent(typeof(ObjetoBasico))).LanzarLluvia(((this.gameObject.transform.parent.transform.position - c.gameObject.transform.position).normalized * ((float) this.fuerzaAtraccion)) / 7f);
                }
                else
                {
                    ((ObjetoBasico) c.gameObject.transform.parent.GetComponent(typeof(ObjetoBasico))).LanzarLluvia(((this.gameObject.transform.parent.transform.position - c.gameObject.transform.parent.position).normalized * ((float) this.fuerzaAtraccion)) / 7f);
                }
            }
        }
    }

    public virtual void OnTriggerStay(Collider c)
    {
        if (c.gameObject.CompareTag("Player") && c.gameObject.collider.enabled)
        {
            if (((Player) c.gameObject.GetComponent(typeof(Player))).itemBonusEstrella)
            {
                return;
            }
            this.CalculosAtraccionRepulsion(c.gameObject, false);
        }
    }

    private void CalculosAtraccionRepulsion(GameObject g, bool maximo)
    {
        this.vectorDireccion = this.transform.position - g.transform.position;
        // With maximo true the factor stays 1 for full strength; OnTriggerStay passes false.
        this.porcentajeIntensidad = 1f;
        if (!maximo)
        {
            // Strength factor: the inverted percentage past maxMagnitud minus 0.896, floored at 0.
            // With maxMagnitud 100, d=50 gives 1.5-0.896 = 0.604, d=100 gives 0.104, and from
            // about d=110.4 on the pull is 0.
            this.porcentajeIntensidad = (this.vectorDireccion.magnitude - this.maxMagnitud) * 100f / this.maxMagnitud;
            if (this.porcentajeIntensidad > 100f)
            {
                this.porcentajeIntensidad = 100f;
            }
            this.porcentajeIntensidad = (100f - this.porcentajeIntensidad) / 100f;
            this.porcentajeIntensidad -= 0.896f;
            if (this.porcentajeIntensidad < 0f)
            {
                this.porcentajeIntensidad = 0f;
            }
        }
        // Force toward this object, e.g. 1400 * 0.104 ≈ 146 at distance maxMagnitud.
        g.rigidbody.AddForce(this.vectorDireccion.normalized * ((float) this.fuerzaAtraccion) * this.porcentajeIntensidad, ForceMode.Force);
    }

    public virtual void Main()
    {
    }
}
