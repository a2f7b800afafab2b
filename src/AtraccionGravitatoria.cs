/*
 * Pulls the player toward a planet while the player is inside this object's sphere trigger, and
 * checks whether the player has come close enough to discover that planet. Trigger callbacks set
 * campoActivo and remember the player. Each FixedUpdate then applies a force scaled by distance
 * and, when within 500 units of the parent, starts a discovery coroutine. InicializarPlaneta must
 * run first to supply the game manager, planet id and discovered flag, which the coroutine uses to
 * record progress, update the radar and pay mission rewards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AtraccionGravitatoria : MonoBehaviour
{
    public bool campoActivo;
    public float intensidad;
    private GameObject player;
    private Vector2 direccion;
    private Vector2 vectorMagnitud;
    private Vector2 posicionWorldScreen;
    private float maxMagnitud;
    private float minMagnitud;
    public float porcentajeIntensidad;
    private GameManager gameManager;
    private int identificadorPlaneta;
    private bool descubierto;

    public AtraccionGravitatoria()
    {
        this.intensidad = 2f;
        this.porcentajeIntensidad = 1f;
        this.descubierto = true;
    }

    public virtual void Start()
    {
        SphereCollider collider = (SphereCollider) this.collider;
        // Radius of the pull in world units, derived from the parent's x scale s and the collider
        // radius r as s*(2r-1)/2; for s=100 and r=1 it gives (200-100)/2 = 50.
        this.maxMagnitud = ((this.transform.parent.gameObject.transform.localScale.x * 2f) * collider.radius - this.transform.parent.gameObject.transform.localScale.x) / 2f;
        this.minMagnitud = 0f;
    }

    public virtual void FixedUpdate()
    {
        if (this.campoActivo && (this.player != null && this.player.collider.enabled))
        {
            this.CalculosAtraccionRepulsion();
            // Discovery is only checked within 500 units of the parent, and a new coroutine starts
            // on every physics step while that holds.
            if (!(this.vectorMagnitud.magnitude > 500f))
            {
                this.StartCoroutine(this.ComprobarDescubrimientoPlaneta());
            }
        }
    }

    private void CalculosAtraccionRepulsion()
    {
        this.vectorMagnitud = ((Vector2) this.transform.parent.gameObject.transform.position) - ((Vector2) this.player.transform.position);
        // Turns distance into a strength factor: the percentage past maxMagnitud, capped at 100,
        // then inverted. With maxMagnitud 50, d=75 gives 50% and factor 0.5, d=50 gives 1, d>=100
        // gives 0, and d=25 gives -50% and factor 1.5, since only the upper end is capped.
        this.porcentajeIntensidad = (this.vectorMagnitud.magnitude - this.maxMagnitud) * 100f / this.maxMagnitud;
        if (this.porcentajeIntensidad > 100f)
        {
            this.porcentajeIntensidad = 100f;
        }
        this.porcentajeIntensidad = (100f - this.porcentajeIntensidad) / 100f;
        this.direccion = this.vectorMagnitud.normalized;
        // Direction points from the player to the parent, so the force attracts, with size
        // intensidad times the factor (2 * 0.5 = 1 by default at d=75).
        this.player.rigidbody.AddForce((Vector3) (this.direccion * this.intensidad * this.porcentajeIntensidad), ForceMode.Force);
    }

    public virtual void OnTriggerEnter(Collider c)
    {
        if ((c.gameObject.tag == "Player") && c.gameObject.collider.enabled)
        {
            this.campoActivo = true;
            // Only the first player to enter is kept; later entries just switch the field back on.
            if (this.player == null)
            {
                this.player = c.gameObject;
            }
        }
    }

    public virtual void OnTriggerExit(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            this.campoActivo = false;
        }
    }

    public virtual IEnumerator ComprobarDescubrimientoPlaneta()
    {
        // Defers the check by one yield, so it runs on a later frame rather than inside
        // FixedUpdate.
        yield return typeof(WaitForEndOfFrame);
        // Awards the planet only when it is undiscovered, the mission system accepts this id, and
        // the player is within 400 plus a third of the parent's x scale of this object (400 +
        // 300/3 = 500 for scale 300).
        if ((!this.descubierto && MisionesConfig.GetInstance().ComprobarMisionConseguidaPlaneta(this.identificadorPlaneta)) && !((this.player.transform.position - this.transform.position).magnitude >= (400f + (this.transform.parent.localScale.x / 3f))))
        {
            PlayerConfig.GetInstance().SetPlanetaDescubierto(this.identificadorPlaneta);
            this.StartCoroutine(this.gameManager.guiManager.EliminarPlanetaRadar(this.identificadorPlaneta));
            MisionesConfig.GetInstance().MisionConseguidaPlanetas();
            XMLManager.EscribirMisiones(1, MisionesConfig.GetInstance().GetNumMisionPlanetasActual(), 1);
            // Set before the waits, so coroutine instances that resume after this one skip both
            // branches.
            this.descubierto = true;
            yield return typeof(WaitForEndOfFrame);
            yield return typeof(WaitForEndOfFrame);
            XMLManager.EscribirCobradoMisiones(1, MisionesConfig.GetInstance().GetNumMisionPlanetasActual(), 1);
            MisionesConfig.GetInstance().AumetarCantidadDiamantesMisionesInGame(MisionesConfig.GetInstance().GetMisionPlanetasRecompensa());
            MisionesConfig.GetInstance().SetMisionPlanetaCobrada(true);
            MisionesConfig.GetInstance().AumetarIndicePlanetas();
            yield break;
        }
        // An undiscovered planet that the mission check rejects shows the wrong-mission message
        // for ids above 1, each time this runs in range.
        if ((!this.descubierto && (this.identificadorPlaneta > 1)) && !((this.player.transform.position - this.transform.position).magnitude >= (400f + (this.transform.parent.localScale.x / 3f))))
        {
            this.StartCoroutine(this.gameManager.guiManager.MostrarMissionPlanetaMal());
        }
    }

    public virtual void OnEnable()
    {
        this.campoActivo = false;
    }

    public virtual void OnDisable()
    {
    }

    public virtual void InicializarPlaneta(bool vdescubierto, int videntificadorPlaneta, GameManager vgameManager)
    {
        this.gameManager = vgameManager;
        this.identificadorPlaneta = videntificadorPlaneta;
        // The constructor defaults descubierto to true, so until this is called with false neither
        // discovery branch can run.
        this.descubierto = vdescubierto;
    }

    public virtual void Main()
    {
    }
}
