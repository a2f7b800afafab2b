/*
 * Spawns the play field's hazards and pickups around a moving player in a Unity scene, each on its
 * own timer or distance trigger: diamonds, bonus items, special items, bosses, solar-rain waves
 * and meteor waves. Update drives everything each unpaused frame, and every spawn type reads
 * Player.distanciaTierra to pick its difficulty band from nested Rango* tables. Spawn points come
 * either from PosicionAleatoria (a point about 1600 units ahead of the player along the joystick
 * direction) or from the zonasSpawn markers, with the chosen point written into the shared
 * posicionAleatoriaSpawn field. Meteors and solar rain are registered in a Factoria, which the
 * pause and resume methods walk so every live object can be frozen and later told how long the
 * pause lasted. Awake must run before Start, and Start before the first Update, because Start
 * fetches the GameManager that every other method dereferences.
 */
using UnityEngine;
using System;

[Serializable]
public class AlgoritmosGeneracion : MonoBehaviour {

    /// <summary>
    /// Spawn markers read by index: 0–7 and 8–15 form the group the code labels "Arriba-Abajo", and
    /// 16–19 and 20–23 form the "Izquierda-Derecha" group, so the array needs at least 24 entries.
    /// </summary>
    public GameObject[] zonasSpawn;
    /// <summary>
    /// Time.time captured in Awake; every timer check subtracts it from both sides of its
    /// comparison, so it cancels out and the test reduces to interval + lastSpawn &lt; now.
    /// </summary>
    private float tiempoInicial ;
    private GameManager game;
    public static int valoresBonus = 1;
    /// <summary>
    /// Shared output slot: PosicionAleatoria and PosicionRespawnAleatoria write it and the spawning
    /// code reads it immediately afterwards, so no other position call may come between the two.
    /// </summary>
    private Vector3 posicionAleatoriaSpawn;

    /// <summary>
    /// Scratch slot for the prefab about to be instantiated, overwritten by each spawn path just
    /// before it is used.
    /// </summary>
    private GameObject prefabElegido;
    /// <summary>
    /// Indexed by RangoBoss, which can return up to 3, so at least four boss prefabs are needed.
    /// </summary>
    public GameObject[] prefabsBosses;

    /* Meteoritos */
    public GameObject[] prefabsMeteoritos;
    /// <summary>
    /// Registry of live meteors and solar-rain objects; Add returns a key (or -1), and the pause,
    /// resume and removal methods all go through it.
    /// </summary>
    Factoria factoriaInstanciados;
    GameObject ultimoMeteorInstanciado;

    /// <summary>
    /// Seconds until the next meteor wave; starts at 1.5 and is replaced by RangoSpawnMeteorito
    /// after every wave.
    /// </summary>
    private float tiempoSpawnMeteoritos = 1.5f;
    private float tiempoUltimoSpawnMeteoritos;
    GameObject zona;

    /// <summary>
    /// Indexed by RangoDiamantes, whose bands reach index 10 before the last band uses the array
    /// length, so at least 11 prefabs are needed.
    /// </summary>
    public GameObject[] prefabsDiamantes;
    /// <summary>
    /// Fixed interval: unlike the rain, item and meteor timers, this one is never redrawn.
    /// </summary>
    private float tiempoSpawnDiamantes = 2f;
    private float tiempoUltimoSpawnDiamantes;

    /// <summary>
    /// Indexed by RangoTipoLluvia, whose highest bands return up to 6, so at least seven prefabs
    /// are needed.
    /// </summary>
    public GameObject[] prefabsLluviaSolar;
    private float tiempoSpawnLluvia = 2f;
    private float tiempoUltimoSpawnLluvia;

    public GameObject prefabsItemDiamante;
    public GameObject prefabsItemIman;
    public GameObject prefabsItemInmaterial;
    public GameObject prefabsItemStar;
    public GameObject prefabItemItem;

    /// <summary>
    /// Player.distanciaTierra thresholds, filled in Start, at which CrearItemItem places one
    /// special item each, 11 at most per run.
    /// </summary>
    int[] distanciasSpawnItem = new int[11];
    /// <summary>
    /// Next unused threshold in distanciasSpawnItem; it only ever increases.
    /// </summary>
    int indiceSpawnItem;
    private float tiempoSpawnItem= 5;
    private float tiempoUltimoSpawnItem;
    GameObject ultimaItemInstanciado;

    /// <summary>
    /// Size of bossesCreado; nothing in this file reads bossesCreado.
    /// </summary>
    int constNumBosses = 5;
    /// <summary>
    /// Bosses already counted; the next boss is due once distance passes (numBoss + 1) * 4000.
    /// </summary>
    int numBoss;
    bool[] bossesCreado;

    /// <summary>
    /// Ring of the last three spawn positions used by diamonds, bonus items and special items
    /// alike, so each of the three spawners avoids the others' recent spots as well as its own.
    /// </summary>
    Vector3[] cercaniaUltimos3ItemsDiamantes;
    /// <summary>
    /// Write index into the three-slot ring, wrapping from 3 back to 0.
    /// </summary>
    int indiceCercaniaUltimos3ItemsDiamantes;
    GameObject diamante;
    GameObject ultimoBoss;

    int realNum;
    /// <summary>
    /// Index of the previous boss prefab; -1 never matches a real index, so the first boss needs no
    /// reroll.
    /// </summary>
    int lastBoss = -1;

    /// <summary>
    /// Last bonus roll from CrearItems: 0, 4 and 5 mean a diamond bonus, 1 magnet, 2 immaterial, 3
    /// star.
    /// </summary>
    public int item;

    GameObject zonaDireccion;
    GameObject zonaSpawn;
    GameObject ultimaLluviaInstanciada;
    GameObject zonaAux;
    private Quaternion newRotation;

    int numLluvia;

    Vector3 posi;
    GameObject ultimaPosLanzamientoSolar; // Para que no salgan dos lluvias en el mismo sitio
    GameObject ultimaPosLanzamientoMeteorito; //Para que no se generen 2 meteoritos seguidos en el mismo lugar
    /// <summary>
    /// Zone indices for the current meteor wave, rebuilt by SacarPosicionesAleatorias with one
    /// entry per meteor.
    /// </summary>
    public int[] posicionesRespawn;

    /*  FACTORIA  */

    void Awake() {
        // The ring starts at the origin, so early spawns whose distance from the origin is within
        // 100 units of zero are rerolled.
        cercaniaUltimos3ItemsDiamantes = new Vector3[3];
        cercaniaUltimos3ItemsDiamantes[0] = Vector3.zero;
        cercaniaUltimos3ItemsDiamantes[1] = Vector3.zero;
        cercaniaUltimos3ItemsDiamantes[2] = Vector3.zero;
        factoriaInstanciados = new Factoria();

        // All four timers start at the same instant, so each first spawn waits one full interval:
        // 2 s for diamonds and rain, 5 s for items, 1.5 s for meteors.
        tiempoInicial = Time.time;
        tiempoUltimoSpawnItem = tiempoInicial;
        tiempoUltimoSpawnLluvia = tiempoInicial;
        tiempoUltimoSpawnDiamantes = tiempoInicial;
        tiempoUltimoSpawnMeteoritos = tiempoInicial;
        // One flag per boss slot.
        bossesCreado = new bool[constNumBosses];
    }

    // Use this for initialization
    void Start () {
        // The GameManager must sit on the same GameObject; every later method dereferences game,
        // so Update would fail if this returned null.
        game = (GameManager)GetComponent(typeof(GameManager));

        // Thresholds must be ascending, because CrearItemItem only ever compares against the next
        // one in order.
        distanciasSpawnItem[0] = 6000;
        distanciasSpawnItem[1] = 12000;
        distanciasSpawnItem[2] = 20000;
        distanciasSpawnItem[3] = 28000;
        distanciasSpawnItem[4] = 35000;
        distanciasSpawnItem[5] = 45000;
        distanciasSpawnItem[6] = 55000;
        distanciasSpawnItem[7] = 65000;
        distanciasSpawnItem[8] = 75000;
        distanciasSpawnItem[9] = 85000;
        distanciasSpawnItem[10] = 95000;   
    }

	// Update is called once per frame
	void Update () {
		// While paused, no timer advances either, so a resumed game continues counting from the
		// old timestamps.
		if (GameManager.pause)
			return;
        // Diamantes
        if(!game.input.pulsado) tiempoUltimoSpawnDiamantes = Time.time;
        else if (tiempoSpawnDiamantes + tiempoUltimoSpawnDiamantes - tiempoInicial < Time.time - tiempoInicial) {
            // Reached only after the input has been held longer than tiempoSpawnDiamantes; each
            // frame without input resets the timestamp, so releasing restarts the 2 s wait, e.g.
            // held from 10.0 s gives the first diamond on the first frame after 12.0 s.
            tiempoUltimoSpawnDiamantes = Time.time;
            PosicionAleatoria();
            int intentos = 0;
            // The test compares each point's distance from the world origin, not the distance
            // between points, e.g. (1000,0) and (0,1000) both have magnitude 1000 and count as too
            // close.
            while(intentos !=4 && Mathf.Abs(posicionAleatoriaSpawn.magnitude - cercaniaUltimos3ItemsDiamantes[0].magnitude) < 100 ||
                Mathf.Abs(posicionAleatoriaSpawn.magnitude - cercaniaUltimos3ItemsDiamantes[1].magnitude) < 100 ||
                Mathf.Abs(posicionAleatoriaSpawn.magnitude - cercaniaUltimos3ItemsDiamantes[2].magnitude) < 100) {
                PosicionAleatoria();
                intentos++;
            }

            // Records the accepted spot over the oldest ring slot so later spawns keep away from
            // it.
            cercaniaUltimos3ItemsDiamantes[indiceCercaniaUltimos3ItemsDiamantes] = posicionAleatoriaSpawn;
            indiceCercaniaUltimos3ItemsDiamantes++;
            if (indiceCercaniaUltimos3ItemsDiamantes == 3)
                indiceCercaniaUltimos3ItemsDiamantes = 0;
           
            // The diamond tier depends on distance travelled: further runs draw from higher
            // indices.
            prefabElegido = prefabsDiamantes[RangoDiamantes()];
            // Keeps the prefab's own depth instead of the player's z taken by PosicionAleatoria.
            posicionAleatoriaSpawn.z = prefabElegido.transform.position.z;
            diamante = (GameObject)Instantiate(prefabElegido, posicionAleatoriaSpawn, prefabElegido.transform.rotation);
        }
        // Starts one coroutine for every frame the input is held; each waits for the end of the
        // frame and then checks the item timer, so only one of them spawns per interval.
        if(game.input.pulsado)
            StartCoroutine(CrearItems());

        // These run on every unpaused frame whether or not the input is held; each one checks its
        // own trigger.
        CrearMeteoritos();

        CrearLluviaSolar();

        CrearBoss();

        CrearItemItem();
    }

    /// <summary>
    /// Places one special item each time the player passes the next distance threshold, until three
    /// have been collected; it advances one threshold per frame, so a player who jumps past several
    /// gets one per frame after that.
    /// </summary>
    public virtual void CrearItemItem() {
        // After three pickups the remaining thresholds are skipped, and indiceSpawnItem stays
        // where it was.
        if (game.player.numItemItemCogido >= 3)
            return;

        // The length check keeps indiceSpawnItem inside the array once all 11 thresholds are used.
        if(indiceSpawnItem < distanciasSpawnItem.Length && Player.distanciaTierra > distanciasSpawnItem[indiceSpawnItem] ) {
            indiceSpawnItem++;
            
            PosicionAleatoria();
            int intentos = 0;
            while (intentos != 3 && Mathf.Abs(posicionAleatoriaSpawn.magnitude - cercaniaUltimos3ItemsDiamantes[0].magnitude) < 100 ||
                Mathf.Abs(posicionAleatoriaSpawn.magnitude - cercaniaUltimos3ItemsDiamantes[1].magnitude) < 100 ||
                Mathf.Abs(posicionAleatoriaSpawn.magnitude - cercaniaUltimos3ItemsDiamantes[2].magnitude) < 100) {
                PosicionAleatoria();
                intentos++;
            }

            cercaniaUltimos3ItemsDiamantes[indiceCercaniaUltimos3ItemsDiamantes] = posicionAleatoriaSpawn;
            indiceCercaniaUltimos3ItemsDiamantes++;
            if (indiceCercaniaUltimos3ItemsDiamantes == 3)
                indiceCercaniaUltimos3ItemsDiamantes = 0;

            // The new object must carry a BonusItem component; its type comes from TipoItemItem.
            ultimaItemInstanciado = (GameObject)Instantiate(prefabItemItem,
                posicionAleatoriaSpawn,
                prefabItemItem.transform.rotation);
            ((BonusItem)ultimaItemInstanciado.GetComponent(typeof(BonusItem))).SetTipo(TipoItemItem());
        }
    }

    /// <summary>
    /// Rolls 0–9 (Range's upper bound is exclusive for ints): 0 gives type 0 (10%), 1–3 give type 1
    /// (30%), 4–9 give type 2 (60%).
    /// </summary>
    public virtual int TipoItemItem() {
        int tirada= UnityEngine.Random.Range(0, 10);
        if (tirada == 0)
            return 0;
        if (tirada > 0 && tirada < 4)
            return 1;
        else
            return 2;
    }

    /// <summary>
    /// Spawns at most one boss per frame, each time distance crosses the next multiple of 4000, and
    /// never the same prefab twice in a row.
    /// </summary>
    public virtual void CrearBoss() {
        // For example, with numBoss 0 the first boss appears once distance exceeds 4000, and with
        // numBoss 2 once it exceeds 12000.
        if ((numBoss + 1) * 4000 < Player.distanciaTierra) {
            // With bonusFastStart the threshold is consumed without spawning, so bosses in that
            // stretch are skipped, not queued.
            if (game.player.bonusFastStart) {
                numBoss++;
            } else {
                realNum = RangoBoss();
                // Always ends: each RangoBoss band offers at least two indices (0–1, 1–2 or 1–3).
                while (lastBoss == realNum)
                    realNum = RangoBoss();
                lastBoss = realNum;
                PosicionAleatoria();
                ultimoBoss = (GameObject)Instantiate(
                    prefabsBosses[realNum],
                    posicionAleatoriaSpawn,
                    prefabsBosses[realNum].transform.rotation);

                // Adds the player's z rotation to the prefab's own, so the boss faces relative to
                // the player's heading.
                float nZ = ultimoBoss.transform.localEulerAngles.z + game.player.transform.localEulerAngles.z;
                Vector3 angulos = ultimoBoss.transform.localEulerAngles;
                angulos.z = nZ;
                ultimoBoss.transform.localEulerAngles = angulos;

                numBoss++;
            }
        }
    }

    /// <summary>
    /// When the rain interval runs out, draws the next interval and fires a wave of 1–6 launches
    /// depending on distance.
    /// </summary>
    public virtual void CrearLluviaSolar() {
        if(tiempoSpawnLluvia + (tiempoUltimoSpawnLluvia - tiempoInicial) < Time.time - tiempoInicial) {
            tiempoUltimoSpawnLluvia = Time.time;
            // The new interval is drawn at firing time, so the band used is the one in force when
            // the previous wave went out.
            tiempoSpawnLluvia = RangoSpawnLluvia();

            int oleada = RangoOleadaLluvia();
            for (int i = 0; i < oleada; i++)
                LanzamientoSolar();
        }
    }

    /// <summary>
    /// Spawns one bonus pickup per interval; its timer starts at 5 s and is redrawn from
    /// RangoSpawnItem each time.
    /// </summary>
    public virtual System.Collections.IEnumerator CrearItems() {
        // Defers the timer check to the end of the frame.
        yield return new WaitForEndOfFrame();
        if (tiempoSpawnItem + (tiempoUltimoSpawnItem - tiempoInicial) < Time.time - tiempoInicial) {
            tiempoUltimoSpawnItem = Time.time;
            tiempoSpawnItem = RangoSpawnItem();

            // Range(0, 6) yields 0–5, so the diamond bonus (0, 4, 5) has a 1 in 2 chance and the
            // other three types 1 in 6 each.
            item = UnityEngine.Random.Range(0, 6);
            if (item == 0 || item == 4 || item == 5)
                prefabElegido = prefabsItemDiamante;
            else if (item == 1)
                prefabElegido = prefabsItemIman;
            else if (item == 2)
                prefabElegido = prefabsItemInmaterial;
            else if (item == 3)
                prefabElegido = prefabsItemStar;

            PosicionAleatoria();
            int intentos = 0;
            while (intentos != 3 && Mathf.Abs(posicionAleatoriaSpawn.magnitude - cercaniaUltimos3ItemsDiamantes[0].magnitude) < 100 ||
                Mathf.Abs(posicionAleatoriaSpawn.magnitude - cercaniaUltimos3ItemsDiamantes[1].magnitude) < 100 ||
                Mathf.Abs(posicionAleatoriaSpawn.magnitude - cercaniaUltimos3ItemsDiamantes[2].magnitude) < 100) {
                PosicionAleatoria();
                intentos++;
            }

            cercaniaUltimos3ItemsDiamantes[indiceCercaniaUltimos3ItemsDiamantes] = posicionAleatoriaSpawn;
            indiceCercaniaUltimos3ItemsDiamantes++;
            if (indiceCercaniaUltimos3ItemsDiamantes == 3)
                indiceCercaniaUltimos3ItemsDiamantes = 0;

            ultimaItemInstanciado = (GameObject)Instantiate(prefabElegido,
                posicionAleatoriaSpawn,
                prefabElegido.transform.rotation);

            // Only diamond bonuses get a bonus value and a reference back to this spawner; the
            // other item prefabs are left as instantiated.
            if (item == 0 || item == 4 || item == 5) {
                ((BonusDiamantes)ultimaItemInstanciado.GetComponent(typeof(BonusDiamantes))).bonus = RangoBonusItem();
                ((BonusDiamantes)ultimaItemInstanciado.GetComponent(typeof(BonusDiamantes))).algoritmoGeneracion = this;
            }
        }
    }

    /// <summary>
    /// Below 5000 returns 0 or 1; from 5000 returns 1 or 2; from 9000 returns 1, 2 or 3, so boss 0
    /// only appears early in a run.
    /// </summary>
    public virtual int RangoBoss() {
        if (Player.distanciaTierra >= 5000) {
            if(Player.distanciaTierra >= 9000)
                return UnityEngine.Random.Range(1, 4);
            return UnityEngine.Random.Range(1, 3);
        }
        return UnityEngine.Random.Range(0, 2);
    }

    // Diamantes
    public virtual int RangoDiamantes() {
        // Bands (int upper bound exclusive): below 6000 gives 0–4, to 12000 gives 2–6, to 20000
        // gives 3–8, to 35000 gives 5–10, beyond that 6 to the last index.
        if (Player.distanciaTierra >= 6000) {
            if (Player.distanciaTierra >= 12000) {
                if (Player.distanciaTierra >= 20000) {
                    if (Player.distanciaTierra >= 35000)
                        return UnityEngine.Random.Range(6, prefabsDiamantes.Length);
                    return UnityEngine.Random.Range(5, 11);
                }
                return UnityEngine.Random.Range(3, 9);
            }
            return UnityEngine.Random.Range(2, 7);
        }
            return UnityEngine.Random.Range(0, 5);
    }

    /// <summary>
    /// Until itemSoloX4Usado is set, the bonus is 2 below 10000, 2–3 up to 20000, and 3–4 after;
    /// once it is set the bonus is always 4.
    /// </summary>
    public virtual int RangoBonusItem() {
        if (!game.itemSoloX4Usado) {
            if (Player.distanciaTierra >= 10000) {
                if (Player.distanciaTierra >= 20000)
                    return UnityEngine.Random.Range(3, 5);
                else
                    return UnityEngine.Random.Range(2, 4);
            }
            return 2;
        }
        return 4;
    }

    /// <summary>
    /// Float Range includes both ends: 11–14 s below 8000, narrowing in steps to 7.5–10.5 s from
    /// 52000, so items come more often further out.
    /// </summary>
    public virtual float RangoSpawnItem() {
        if(Player.distanciaTierra >= 8000) {
            if(Player.distanciaTierra >= 15000) {
                if(Player.distanciaTierra >= 24000) {
                    if(Player.distanciaTierra >= 32000) {
                        if(Player.distanciaTierra >= 52000)
                            return UnityEngine.Random.Range(7.5f, 10.5f);

                        return UnityEngine.Random.Range(7.5f, 11f);
                    }
                    return UnityEngine.Random.Range(8f, 11.5f);
                }
                return UnityEngine.Random.Range(9f, 12f);
            }
            return UnityEngine.Random.Range(10f, 13.5f);
        }
        return UnityEngine.Random.Range(11f, 14f);
    }

    /* Lluvia Solar */
    public virtual void LanzamientoSolar() {
        // Fires one solar rain: picks a prefab by distance, a start zone and a target zone from
        // the same group, aims the start zone's forward at the target, and launches along it.
        prefabElegido = prefabsLluviaSolar[RangoTipoLluvia()];

        // Coin flip between the two zone groups; each group pairs a start range with a target
        // range.
        if (UnityEngine.Random.Range(0, 2) != 0) { // Arriba-Abajo
            zonaSpawn = zonasSpawn[UnityEngine.Random.Range(0, 8)];
            while (zonaSpawn == ultimaPosLanzamientoSolar)
                zonaSpawn = zonasSpawn[UnityEngine.Random.Range(0, 8)];
            // Recorded before the optional swap below, so the no-repeat rule applies to the drawn
            // 0–7 or 16–19 zone even if the rain ends up starting from the other side.
            ultimaPosLanzamientoSolar = zonaSpawn;

            // The target is drawn from the paired range with no repeat check.
            zonaDireccion = zonasSpawn[UnityEngine.Random.Range(8, 16)];

            if (UnityEngine.Random.Range(0, 2) != 0) {  // El spawn podria estar arriba y la rotacion abajo
                zonaAux = zonaSpawn;
                zonaSpawn = zonaDireccion;
                zonaDireccion = zonaAux;
            }
        } else {                                         // Izquierda-Derecha
            zonaSpawn = zonasSpawn[UnityEngine.Random.Range(16, 20)];
            while (zonaSpawn == ultimaPosLanzamientoSolar)
                zonaSpawn = zonasSpawn[UnityEngine.Random.Range(16, 20)];
            ultimaPosLanzamientoSolar = zonaSpawn;

            zonaDireccion = zonasSpawn[UnityEngine.Random.Range(20, 24)];

            if (UnityEngine.Random.Range(0, 2) != 0) {  // El spawn podria estar arriba y la rotacion abajo
                zonaAux = zonaSpawn;
                zonaSpawn = zonaDireccion;
                zonaDireccion = zonaAux;
            }
        }

        // Turning the start zone here matters: its forward vector is what LanzarLluvia receives as
        // the direction at the end.
        zonaSpawn.transform.LookAt(zonaDireccion.transform.position);
        posi = zonaSpawn.transform.position;
        // Uses the same depth as meteors.
        posi.z = -2;

        ultimaLluviaInstanciada = (GameObject)Instantiate(prefabElegido,
            posi,
            prefabElegido.transform.rotation);

        // A key of -1 means the registry did not accept the object, so SetAG is skipped below.
        int key = factoriaInstanciados.Add(ultimaLluviaInstanciada);
        float nZ = Vector3.Angle(zonaSpawn.transform.position, zonaDireccion.transform.position);
        Vector3 angulos;
        Quaternion rot = ultimaLluviaInstanciada.transform.rotation;
        angulos = rot.eulerAngles;
        angulos.z = nZ;
        rot.eulerAngles = angulos;
        ultimaLluviaInstanciada.transform.rotation = rot;

        // A single rain carries LluviaSolar on its root; otherwise each child is given the same
        // key, so removing that key covers the whole group.
        if (key != -1 && ultimaLluviaInstanciada.GetComponent(typeof(LluviaSolar)) != null)
            ((LluviaSolar)ultimaLluviaInstanciada.GetComponent(typeof(LluviaSolar))).SetAG(this, key);
        else if(key!=-1) { // Para comprobar si es un objeto compuesto(tiene mas de un LluviaSolar , si no lo es ya implica que arriba si existe al igual que su key)
            // Assumes every child of a composite rain has a LluviaSolar component.
            foreach (Transform child in ultimaLluviaInstanciada.transform) {
                ((LluviaSolar)child.GetComponent(typeof(LluviaSolar))).SetAG(this, key);
            }
        }

        /* Correccion */
        newRotation = Quaternion.LookRotation(zonaSpawn.transform.position - zonaDireccion.transform.position, Vector3.forward);
        // Keeps only the z and w components of the look rotation, so the rain is turned within the
        // play plane.
        newRotation.x = 0;
        newRotation.y = 0;
        ultimaLluviaInstanciada.transform.rotation = newRotation;
        // Adds 90 degrees to that z angle.
        float nZCorrecion = ultimaLluviaInstanciada.transform.rotation.eulerAngles.z + 90;
        rot = ultimaLluviaInstanciada.transform.rotation;
        angulos = rot.eulerAngles;
        angulos.z = nZCorrecion;
        rot.eulerAngles = angulos;
        ultimaLluviaInstanciada.transform.rotation = rot;
       
        ((ObjetoBasico)ultimaLluviaInstanciada.GetComponent(typeof(ObjetoBasico))).LanzarLluvia((zonaSpawn.transform.forward)*RangoFuerzaLluvia());

        numLluvia++;
    }

    /// <summary>
    /// Int Range, upper bound exclusive: 110–159 below 2000, rising by bands to 175–239 from
    /// 106000; the result scales the start zone's forward vector.
    /// </summary>
    public virtual int RangoFuerzaLluvia() {
        if (Player.distanciaTierra >= 2000) {
            if (Player.distanciaTierra >= 4000) {
                if (Player.distanciaTierra >= 6000) {
                    if (Player.distanciaTierra >= 8000) {
                        if (Player.distanciaTierra >= 16000) {
                            if (Player.distanciaTierra >= 24000) {
                                if (Player.distanciaTierra >= 32000) {
                                    if (Player.distanciaTierra >= 40000) {
                                        if (Player.distanciaTierra >= 48000) {
                                            if (Player.distanciaTierra >= 56000) {
                                                if (Player.distanciaTierra >= 66000) {
                                                    if (Player.distanciaTierra >= 80000) {
                                                        if (Player.distanciaTierra >= 88000) {
                                                            if (Player.distanciaTierra >= 96000) {
                                                                if (Player.distanciaTierra >= 106000)
                                                                    return UnityEngine.Random.Range(175, 240);
                                                                else
                                                                    return UnityEngine.Random.Range(175, 235);
                                                            } else
                                                                return UnityEngine.Random.Range(170, 235);
                                                        } else
                                                            return UnityEngine.Random.Range(170, 230);
                                                    } else
                                                        return UnityEngine.Random.Range(170, 230);
                                                } else
                                                    return UnityEngine.Random.Range(170, 225);
                                            } else
                                                return UnityEngine.Random.Range(165, 225);
                                        } else
                                            return UnityEngine.Random.Range(165, 220);
                                    } else
                                        return UnityEngine.Random.Range(165, 220);
                                } else
                                    return UnityEngine.Random.Range(160, 220);
                            } else
                                return UnityEngine.Random.Range(155, 220);
                        } else
                            return UnityEngine.Random.Range(150, 215);
                    } else
                        return UnityEngine.Random.Range(140, 210);
                } else
                    return UnityEngine.Random.Range(130, 200);
            } else
                return UnityEngine.Random.Range(120, 180);
        }
        return UnityEngine.Random.Range(110, 160);
    }

    /// <summary>
    /// Float Range includes both ends: 1.8–3.2 s below 2000, with both bounds shrinking through the
    /// bands to 1.4–2.3 s from 106000.
    /// </summary>
    public virtual float RangoSpawnLluvia() {
        if (Player.distanciaTierra >= 2000) {
            if (Player.distanciaTierra >= 5000) {
                if (Player.distanciaTierra >= 6000) {
                    if (Player.distanciaTierra >= 8000) {
                        if (Player.distanciaTierra >= 16000) {
                            if (Player.distanciaTierra >= 32000) {
                                if (Player.distanciaTierra >= 40000) {
                                    if (Player.distanciaTierra >= 48000) {
                                        if (Player.distanciaTierra >= 56000) {
                                            if (Player.distanciaTierra >= 66000) {
                                                if (Player.distanciaTierra >= 80000) {
                                                    if (Player.distanciaTierra >= 88000) {
                                                        if (Player.distanciaTierra >= 96000) {
                                                            if (Player.distanciaTierra >= 106000)
                                                                return UnityEngine.Random.Range(1.4f, 2.3f);
                                                            else
                                                                return UnityEngine.Random.Range(1.4f, 2.4f);
                                                        }
                                                        else
                                                            return UnityEngine.Random.Range(1.4f, 2.45f);
                                                    }
                                                    else
                                                        return UnityEngine.Random.Range(1.4f, 2.5f);
                                                }
                                                else
                                                    return UnityEngine.Random.Range(1.4f, 2.5f);
                                            }
                                            else
                                                return UnityEngine.Random.Range(1.4f, 2.6f);
                                        }
                                        else
                                            return UnityEngine.Random.Range(1.4f, 2.6f);
                                    }
                                    else
                                        return UnityEngine.Random.Range(1.4f, 2.7f);
                                }
                                else
                                    return UnityEngine.Random.Range(1.4f, 2.8f);
                            }
                            else
                                return UnityEngine.Random.Range(1.4f, 2.8f);
                        }
                        else
                            return UnityEngine.Random.Range(1.45f, 2.9f);
                    }
                    else
                        return UnityEngine.Random.Range(1.5f, 3f);
                }
                else
                    return UnityEngine.Random.Range(1.6f, 3.1f);
            }
            else
                return UnityEngine.Random.Range(1.7f, 3.1f);
        }
        return UnityEngine.Random.Range(1.8f, 3.2f);
    }

    /// <summary>
    /// Waves of 1–2 below 4000, 1–3 to 16000, 1–4 to 56000, 1–5 to 88000, 1–6 to 106000, then 2–6.
    /// </summary>
    public virtual int RangoOleadaLluvia() {
        if (Player.distanciaTierra >= 2000) {
            if (Player.distanciaTierra >= 4000) {
                if (Player.distanciaTierra >= 6000) {
                    if (Player.distanciaTierra >= 8000) {
                        if (Player.distanciaTierra >= 16000) {
                            if (Player.distanciaTierra >= 32000) {
                                if (Player.distanciaTierra >= 40000) {
                                    if (Player.distanciaTierra >= 48000) {
                                        if (Player.distanciaTierra >= 56000) {
                                            if (Player.distanciaTierra >= 66000) {
                                                if (Player.distanciaTierra >= 80000) {
                                                    if (Player.distanciaTierra >= 88000) {
                                                        if (Player.distanciaTierra >= 96000) {
                                                            if (Player.distanciaTierra >= 106000)
                                                                return UnityEngine.Random.Range(2, 7);
                                                            else
                                                                return UnityEngine.Random.Range(1, 7);
                                                        } else
                                                            return UnityEngine.Random.Range(1, 7);
                                                    } else
                                                        return UnityEngine.Random.Range(1, 6);
                                                } else
                                                    return UnityEngine.Random.Range(1, 6);
                                            } else
                                                return UnityEngine.Random.Range(1, 6);
                                        } else
                                            return UnityEngine.Random.Range(1, 5);
                                    } else
                                        return UnityEngine.Random.Range(1, 5);
                                } else
                                    return UnityEngine.Random.Range(1, 5);
                            } else
                                return UnityEngine.Random.Range(1, 5);
                        } else
                            return UnityEngine.Random.Range(1, 4);
                    } else
                        return UnityEngine.Random.Range(1, 4);
                } else
                    return UnityEngine.Random.Range(1, 4);
            } else
                return UnityEngine.Random.Range(1, 3);
        }
        return UnityEngine.Random.Range(1, 3);
    }

    /// <summary>
    /// Indices 0–1 below 2000, 0–2 to 4000, 0–3 to 6000, 1–3 to 16000, 1–4 to 32000, 1–5 to 56000,
    /// 2–6 to 66000, then 3–6; the lowest prefabs drop out as distance grows.
    /// </summary>
    public virtual int RangoTipoLluvia() {
        if (Player.distanciaTierra >= 2000) {
            if (Player.distanciaTierra >= 4000) {
                if (Player.distanciaTierra >= 6000) {
                    if (Player.distanciaTierra >= 8000) {
                        if (Player.distanciaTierra >= 16000) {
                            if (Player.distanciaTierra >= 32000) {
                                if (Player.distanciaTierra >= 40000) {
                                    if (Player.distanciaTierra >= 48000) {
                                        if (Player.distanciaTierra >= 56000) {
                                            if (Player.distanciaTierra >= 66000)
                                                return UnityEngine.Random.Range(3, 7);
                                            else
                                                return UnityEngine.Random.Range(2, 7);
                                        } else
                                            return UnityEngine.Random.Range(1, 6);
                                } else
                                    return UnityEngine.Random.Range(1, 6);
                                } else
                                    return UnityEngine.Random.Range(1, 6);
                            } else
                                return UnityEngine.Random.Range(1, 5);
                        } else
                            return UnityEngine.Random.Range(1, 4);
                    } else
                        return UnityEngine.Random.Range(1, 4);
                } else
                    return UnityEngine.Random.Range(0, 4);
            } else
                return UnityEngine.Random.Range(0, 3);
        }
        return UnityEngine.Random.Range(0, 2);
    }

    /* Meteoritos */
    public virtual void CrearMeteoritos() {
        // Meteor waves fire on their own timer; each meteor is aimed at a point ahead of the
        // player along the joystick direction.
        if(tiempoSpawnMeteoritos + tiempoUltimoSpawnMeteoritos - tiempoInicial < Time.time - tiempoInicial) {
            int oleada = RangoOleadaMeteoritos();
            // Must run before the loop, because PosicionRespawnAleatoria(i) reads
            // posicionesRespawn[i].
            SacarPosicionesAleatorias(oleada);
            for (int i = 0; i < oleada; i++) {
                // Redrawn and restamped for every meteor, so the wave's last draw sets the wait
                // before the next wave.
                tiempoSpawnMeteoritos = RangoSpawnMeteorito();
                tiempoUltimoSpawnMeteoritos = Time.time;

                // Sets zona and posicionAleatoriaSpawn, which the lines below depend on.
                PosicionRespawnAleatoria(i);

                prefabElegido = prefabsMeteoritos[UnityEngine.Random.Range(0, prefabsMeteoritos.Length)];
                posicionAleatoriaSpawn.z = -2;
                ultimoMeteorInstanciado = (GameObject)Instantiate(prefabElegido,
                    posicionAleatoriaSpawn,
                    prefabElegido.transform.rotation);

                ultimoMeteorInstanciado.transform.localScale = RangoTamanoMeteorito();

                int key = factoriaInstanciados.Add(ultimoMeteorInstanciado);
                if(key!=-1)
                    ((Meteorito)ultimoMeteorInstanciado.GetComponent(typeof(Meteorito))).SetAG(this, key);

                // The force follows the zone's forward vector set by LookAt in
                // PosicionRespawnAleatoria, scaled by 60000–150000 depending on distance.
                ultimoMeteorInstanciado.rigidbody.AddForce(zona.transform.forward * RangoFuerzaMeteorito());
                // Spin about z only, at a whole number from 0 to 4 radians per second.
                ultimoMeteorInstanciado.rigidbody.angularVelocity = new Vector3(0, 0, UnityEngine.Random.Range(0, 5));
            }
        }
    }

    /// <summary>
    /// Fills one zone index per meteor; a draw equal to the previous one is redrawn once, and that
    /// redraw can still match.
    /// </summary>
    public virtual void SacarPosicionesAleatorias (int numPosiciones) {
        posicionesRespawn = new int[numPosiciones];
        for (int i = 0; i < numPosiciones; i++) {
            posicionesRespawn[i] = RangoSegunPosicionJostick(i);
            // The first slot has no predecessor, so only i > 0 is checked.
            if (i > 0 && posicionesRespawn[i] == posicionesRespawn[i-1]) {
                if (i > 1 && posicionesRespawn[i] == posicionesRespawn[i - 2])
                    posicionesRespawn[i] = RangoSegunPosicionJostick(i);
                else
                    posicionesRespawn[i] = RangoSegunPosicionJostick(i);
            }
        }
    }

    /// <summary>
    /// Sets both the shared spawn position and zona, the marker whose forward vector
    /// CrearMeteoritos uses as launch direction.
    /// </summary>
    public virtual void PosicionRespawnAleatoria(int i) {
        zona = zonasSpawn[posicionesRespawn[i]];
        posicionAleatoriaSpawn = zona.transform.position;
        // Targets 300 units from the player along the joystick vector, scaled by its length; a
        // zero joystick aims straight at the player.
        zona.transform.LookAt(game.player.transform.position + (Vector3)(game.guiManager.direccionJostick * 300));
    }

    /* Diamantes */
    public virtual void PosicionAleatoria() {
        // Builds a point ahead of the player: with joystick (1, 0) and the player at the origin, x
        // lands in 1350–1849 and y in -250–249.
        posicionAleatoriaSpawn = game.player.transform.position;
        // A released joystick reads as zero, and the point is then placed straight up from the
        // player.
        if (game.guiManager.direccionJostick == new Vector2(0, 0))
            posicionAleatoriaSpawn += Vector3.up * 1600;
        else
            posicionAleatoriaSpawn += (Vector3)(game.guiManager.direccionJostick * 1600);
        // Int Range gives a jitter from -250 to 249 on x and y, leaving z at the player's depth.
        posicionAleatoriaSpawn.x = posicionAleatoriaSpawn.x + UnityEngine.Random.Range(-250, 250);
        posicionAleatoriaSpawn.y = posicionAleatoriaSpawn.y + UnityEngine.Random.Range(-250, 250);
    }

    /// <summary>
    /// Float Range includes both ends: 1.8–3 s below 2000, shrinking to 1.3–2.2 s from 66000.
    /// </summary>
    public virtual float RangoSpawnMeteorito() {
        if (Player.distanciaTierra >= 2000) {
            if (Player.distanciaTierra >= 4000) {
                if (Player.distanciaTierra >= 6000) {
                    if (Player.distanciaTierra >= 8000) {
                        if (Player.distanciaTierra >= 16000) {
                            if (Player.distanciaTierra >= 32000) {
                                if (Player.distanciaTierra >= 40000) {
                                    if (Player.distanciaTierra >= 48000) {
                                        if (Player.distanciaTierra >= 56000) {
                                            if (Player.distanciaTierra >= 66000)
                                                return UnityEngine.Random.Range(1.3f, 2.2f);
                                            else
                                                return UnityEngine.Random.Range(1.3f, 2.3f);
                                        } else
                                            return UnityEngine.Random.Range(1.3f, 2.4f);
                                    } else
                                        return UnityEngine.Random.Range(1.35f, 2.45f);
                                } else
                                    return UnityEngine.Random.Range(1.4f, 2.5f);
                            } else
                                return UnityEngine.Random.Range(1.5f, 2.6f);
                        } else
                            return UnityEngine.Random.Range(1.5f, 2.7f);
                    } else
                        return UnityEngine.Random.Range(1.6f, 2.7f);
                } else
                    return UnityEngine.Random.Range(1.6f, 2.8f);
            } else
                return UnityEngine.Random.Range(1.7f, 2.9f);
        }
        return UnityEngine.Random.Range(1.8f, 3f);
    }

    /// <summary>
    /// Int Range, upper bound exclusive, applied through AddForce; for example, at 20000 distance
    /// the force is 70000–99999.
    /// </summary>
    public virtual int RangoFuerzaMeteorito() {
        if (Player.distanciaTierra >= 2000) {
            if (Player.distanciaTierra >= 4000) {
                if (Player.distanciaTierra >= 6000) {
                    if (Player.distanciaTierra >= 8000) {
                        if (Player.distanciaTierra >= 16000) {
                            if (Player.distanciaTierra >= 32000) {
                                if (Player.distanciaTierra >= 40000) {
                                    if (Player.distanciaTierra >= 48000) {
                                        if (Player.distanciaTierra >= 56000) {
                                            if (Player.distanciaTierra >= 66000) {
                                                if (Player.distanciaTierra >= 80000) {
                                                    if (Player.distanciaTierra >= 88000) {
                                                        if (Player.distanciaTierra >= 96000) {
                                                            if (Player.distanciaTierra >= 106000)
                                                                return UnityEngine.Random.Range(110000, 150000);
                                                            else
                                                                return UnityEngine.Random.Range(105000, 140000);
                                                        } else
                                                            return UnityEngine.Random.Range(105000, 135000);
                                                    } else
                                                        return UnityEngine.Random.Range(100000, 135000);
                                                } else
                                                    return UnityEngine.Random.Range(100000, 130000);
                                            } else
                                                return UnityEngine.Random.Range(95000, 120000);
                                        } else
                                            return UnityEngine.Random.Range(90000, 120000);
                                    } else
                                        return UnityEngine.Random.Range(80000, 110000);
                                } else
                                    return UnityEngine.Random.Range(75000, 105000);
                            } else
                                return UnityEngine.Random.Range(70000, 100000);
                        } else
                            return UnityEngine.Random.Range(65000, 100000);
                    } else
                        return UnityEngine.Random.Range(65000, 95000);
                } else
                    return UnityEngine.Random.Range(65000, 90000);
            } else
                return UnityEngine.Random.Range(65000, 85000);
        }
        return UnityEngine.Random.Range(60000, 70000);
    }

    /// <summary>
    /// Waves of 1–2 below 2000, 1–3 to 8000, 2–3 to 40000, 2–4 to 66000, then 2–5.
    /// </summary>
    public virtual int RangoOleadaMeteoritos() {
        if (Player.distanciaTierra >= 2000) {
            if (Player.distanciaTierra >= 4000) {
                if (Player.distanciaTierra >= 6000) {
                    if (Player.distanciaTierra >= 8000) {
                        if (Player.distanciaTierra >= 16000) {
                            if (Player.distanciaTierra >= 32000) {
                                if (Player.distanciaTierra >= 40000) {
                                    if (Player.distanciaTierra >= 48000) {
                                        if (Player.distanciaTierra >= 56000) {
                                            if (Player.distanciaTierra >= 66000)
                                                return UnityEngine.Random.Range(2, 6);
                                            else
                                                return UnityEngine.Random.Range(2, 5);
                                        } else
                                            return UnityEngine.Random.Range(2, 5);
                                    } else
                                        return UnityEngine.Random.Range(2, 5);
                                } else
                                    return UnityEngine.Random.Range(2, 4);
                            } else
                                return UnityEngine.Random.Range(2, 4);
                        } else
                            return UnityEngine.Random.Range(2, 4);
                    } else
                        return UnityEngine.Random.Range(1, 4);
                } else
                    return UnityEngine.Random.Range(1, 4);
            } else
                return UnityEngine.Random.Range(1, 4);
        }
        return UnityEngine.Random.Range(1, 3);
    }

    /// <summary>
    /// Each band uses a strict less-than, so a value exactly on a threshold falls in the higher
    /// band; e.g. 2000 draws 85–104.
    /// </summary>
    public virtual Vector3 RangoTamanoMeteorito() {
        int escala=0;
        if (Player.distanciaTierra < 2000)
            escala = UnityEngine.Random.Range(80, 95);
        else if (Player.distanciaTierra < 4000)
            escala = UnityEngine.Random.Range(85, 105);
        else if (Player.distanciaTierra < 6000)
            escala = UnityEngine.Random.Range(85, 115);
        else if (Player.distanciaTierra < 8000)
            escala = UnityEngine.Random.Range(90, 125);
        else if (Player.distanciaTierra < 16000)
            escala = UnityEngine.Random.Range(95, 125);
        else if (Player.distanciaTierra < 32000)
            escala = UnityEngine.Random.Range(100, 130);
        else if (Player.distanciaTierra < 48000)
            escala = UnityEngine.Random.Range(100, 135);
        else if (Player.distanciaTierra < 56000)
            escala = UnityEngine.Random.Range(105, 135);
        else if (Player.distanciaTierra < 66000)
            escala = UnityEngine.Random.Range(110, 140);
        else if (Player.distanciaTierra < 80000)
            escala = UnityEngine.Random.Range(110, 145);
        else if (Player.distanciaTierra < 88000)
            escala = UnityEngine.Random.Range(115, 150);
        else if (Player.distanciaTierra < 96000)
            escala = UnityEngine.Random.Range(115, 155);
        else if (Player.distanciaTierra < 106000)
            escala = UnityEngine.Random.Range(115, 160);
        else
            escala = UnityEngine.Random.Range(125, 200);

        // x and y share one random value so meteors keep their proportions, while z stays at 5.
        return new Vector3(escala, escala, 5);
    }

    /// <summary>
    /// Solar rain shares this path: a composite rain's children all hold the key their root was
    /// registered under.
    /// </summary>
    public virtual void EliminarMeteorito(int key) {
        factoriaInstanciados.Remove(key); // Tambien se eliminan las lluviaSolar propias
    }

    /// <summary>
    /// Exposes the live-object registry to other classes.
    /// </summary>
    public virtual Factoria GetFactoriaInstanciados() {
        return factoriaInstanciados;
    }

    /// <summary>
    /// One in three picks zones 8–15 when the joystick y is zero or negative, or 0–7 otherwise; two
    /// in three pick 16–19 when x is zero or negative, or 20–23 otherwise.
    /// </summary>
    public virtual int RangoSegunPosicionJostick(int i) {
        if (UnityEngine.Random.Range(0, 3) == 0) {
            if (game.guiManager.direccionJostick.y <= 0)
                return UnityEngine.Random.Range(8, 16);
            else
                return UnityEngine.Random.Range(0, 8);
        } else {
            if (game.guiManager.direccionJostick.x <= 0)
                return UnityEngine.Random.Range(16, 20);
            else
                return UnityEngine.Random.Range(20, 24);
        }
    }

    /// <summary>
    /// Draws from zones 0–7 narrowed at both ends, e.g. (1, 2) gives 1–5; the upper bound is
    /// exclusive.
    /// </summary>
    public virtual int RangoZonaArriba(int acotadaIzquierda, int acotadaDerecha) {
        return UnityEngine.Random.Range(0 + acotadaIzquierda, 8 - acotadaDerecha);
    }

    /// <summary>
    /// Hands the player component to the objects created here.
    /// </summary>
    public virtual Player GetPlayer() {
        return game.player;
    }

    /// <summary>
    /// Freezes every registered object, the planets, the player and the moon; empty registry slots
    /// are skipped.
    /// </summary>
    public virtual void PausarUniverso() {
        GameObject obj;
        // The loop runs over every slot up to GetSizeFactoria, including freed ones, which is why
        // each is checked for null.
        for (int i=0; i<factoriaInstanciados.GetSizeFactoria(); i++) {
            obj = factoriaInstanciados.Get(i);
            if (obj != null)
                ((ObjetoBasico)obj.GetComponent(typeof(ObjetoBasico))).Pausar();
        }

        for (int i = 0; i < game.planetas.Length; i++) {
            // Planet index 1 is left running, and DespausarUniverso skips the same index, so the
            // two loops stay symmetric.
            if (i == 1)
                continue;
            obj = game.planetas[i];
            if (obj != null)
                ((ObjetoBasico) obj.GetComponent(typeof(ObjetoBasico))).Pausar();
        }

        // The player and the moon are not held in the registry, so they are paused directly.
        game.player.Pausar();

        ((ObjetoBasico)game.luna.GetComponent(typeof(ObjetoBasico))).Pausar();
    }

    /// <summary>
    /// Reverses PausarUniverso and then passes game.tiempoPause to each meteor and rain, so their
    /// timers can account for the paused time.
    /// </summary>
    public virtual void DespausarUniverso() {
        GameObject obj;
        for (int i = 0; i < factoriaInstanciados.GetSizeFactoria(); i++) {
            obj = factoriaInstanciados.Get(i);
            if (obj != null) {
                ((ObjetoBasico)obj.GetComponent(typeof(ObjetoBasico))).Despausar();
                // Meteors are recognised by tag; the other registered objects are rain, single or
                // composite.
                if (obj.tag == "Meteorito")
                    ((Meteorito)obj.GetComponent(typeof(Meteorito))).SumarTiemoPause(game.tiempoPause);
                else if (obj.GetComponent(typeof(LluviaSolar)) != null) // Si es una lluvia
                    ((LluviaSolar)obj.GetComponent(typeof(LluviaSolar))).SumarTiemoPause(game.tiempoPause);
                else { // Si es una lluvia multiple
                    // Matches how LanzamientoSolar registered composite rains: each child holds
                    // the LluviaSolar that must receive the pause time.
                    foreach (Transform child in obj.transform) {
                        ((LluviaSolar)child.GetComponent(typeof(LluviaSolar))).SumarTiemoPause(game.tiempoPause);
                    }
                }
            }
        }

        for (int i = 0; i < game.planetas.Length; i++) {
            if (i == 1)
                continue;
            obj = game.planetas[i];
            if (obj != null)
                ((ObjetoBasico)obj.GetComponent(typeof(ObjetoBasico))).Despausar();
        }

        game.player.Despausar();

        ((ObjetoBasico)game.luna.GetComponent(typeof(ObjetoBasico))).Despausar();

        // The GUI also gets the pause length, after every object has been resumed.
        game.guiManager.CDTrasPause(game.tiempoPause);
    }
}
