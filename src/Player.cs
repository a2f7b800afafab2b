/*
 * Drives the player's ship as a Unity component. FixedUpdate turns the shared joystick state from
 * game.guiManager into ConstantForce pushes and rotation, times the turbo and shield against the
 * live PlayerConfig durations, scrolls the background and updates the static distanciaTierra.
 * Update animates the star tint and the shield overlay, and crossfades the camera music with this
 * object's own audio source. The four item bonuses (diamonds, magnet, intangible, star) exclude
 * one another, because each activation switches off the other three. Collisions either end the run
 * through the game.GameOver coroutine or are absorbed by a bonus or the shield.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Player : MonoBehaviour
{
	public GameManager game;
	public AudioClip audioTurbo;
	public AudioClip audioExplosion;
	public FlechaMisiones flechaMisiones;
	public GameObject regenerarExplosion;
	[NonSerialized]
	public static int distanciaTierra;
	public Transform respawnZone;
	public GameObject explosion;
	/// <summary>
	/// Guards Pausar and Despausar so that a repeated call cannot overwrite the saved velocities.
	/// </summary>
	private bool pausado;
	private Vector3 originalPosition;
	private Vector3 velocidadActual;
	private Vector3 velocidadAngularActual;
	public PlayerSpriteMaterialEspecifico sprite;
	private Quaternion rotacionOriginalPlayer;
	private int diamantes;
	private Camera camara;
	private GameObject fondo1;
	private bool turboActivo;
	private float tiempoInicioTurboActivo;
	private bool escudoActivo;
	private float tiempoInicioEscudoActivo;
	private int velocidadMovimiento;
	private int velRotacionNave;
	private int velocidadTurbo;
	private Vector2 posicionRealBoton;
	private Vector2 vectorDireccion;
	private float angle;
	private float tiempoInicioAngulo;
	private float smoothTime;
	private Vector3 velo;
	private Vector3 dir;
	private Vector3 rotacionDestino;
	public GameObject colisionExtra;
	public GameObject extra;
	public Texture[] extraImagenes;
	public bool itemBonusDiamantes;
	public float tiempoItemBonusDiamante;
	public int valorBonusItemDiamantes;
	public bool itemBonusIman;
	public float tiempoItemBonusIman;
	public bool itemBonusInmaterial;
	public float tiempoItemBonusInmaterial;
	public bool itemBonusEstrella;
	public float tiempoItemBonusEstrella;
	/// <summary>
	/// Added to velocidadMovimiento while the star bonus is on, so the default 1200 becomes 1500.
	/// </summary>
	private int extraVelocidadEstrella = 300;
	public bool bonusFastStart;
	private int extraVelocidadFastStart = 1800;
	private bool incrementarAudio;
	private bool decrementarAudio;
	/// <summary>
	/// Progress from 0 to 1 of the current 0.7 s crossfade, shared by both fade directions and
	/// reset by ActivarSonidoEstrella and DesactivarSonidoEstrella.
	/// </summary>
	private float valorDecremento;
	public int numItemItemCogido;
	private float timeEstrellaAnimacion;
	public Color colorEstrella1;
	public Color colorEstrella2;
	/// <summary>
	/// Phase of the star tint cycle: 0 goes from white to colorEstrella1, 1 goes to colorEstrella2,
	/// and 2 goes back to white.
	/// </summary>
	public int estado;
	public float val;

	/// <summary>
	/// Movement, rotation and turbo force are copied from the config singleton once, when the
	/// component is constructed, so later SetLevel calls do not change them on an existing Player.
	/// The turbo and shield durations, by contrast, are read live every step.
	/// </summary>
	public Player()
	{
		velocidadMovimiento = PlayerConfig.GetInstance().GetVelocidadMovimiento();
		velRotacionNave = PlayerConfig.GetInstance().GetVelocidadRotacion();
		velocidadTurbo = PlayerConfig.GetInstance().GetVelocidadTurbo();
		vectorDireccion = new Vector2(0f, 1f);
		smoothTime = 0.35f;
		velo = Vector3.zero;
	}

	public virtual void Awake()
	{
		// The skin number selects the resource by name, so skin 1 loads "Skin/skin_1".
		renderer.material.mainTexture = (Texture)Resources.Load("Skin/skin_" + PlayerConfig.GetInstance().GetSkin());
	}

	public virtual void Start()
	{
		camara = Camera.main;
		// The main camera's first child is the background whose texture offset FixedUpdate
		// scrolls.
		fondo1 = camara.transform.GetChild(0).gameObject;
		transform.position = respawnZone.position;
		rotacionOriginalPlayer = transform.rotation;
		timeEstrellaAnimacion = Time.time;
		// The turbo sound follows the configured duration: 2 or less picks audios[4], 3 picks
		// audios[5], and anything longer picks audios[6].
		if (PlayerConfig.GetInstance().GetDuracionTurbo() <= 2)
		{
			audioTurbo = game.audios[4];
		}
		else if (PlayerConfig.GetInstance().GetDuracionTurbo() == 3)
		{
			audioTurbo = game.audios[5];
		}
		else
		{
			audioTurbo = game.audios[6];
		}
		// This source carries the star music that DelayAudio starts and the Update crossfade
		// controls.
		audio.clip = game.audios[9];
	}

	public virtual void FixedUpdate()
	{
		if (game.GetBoton(Botones.Jostick))
		{
			if (itemBonusEstrella)
			{
				constantForce.force = game.guiManager.direccionJostick * (velocidadMovimiento + extraVelocidadEstrella);
				constantForce.enabled = true;
			}
			else
			{
				constantForce.force = game.guiManager.direccionJostick * velocidadMovimiento;
				constantForce.enabled = true;
			}
			// Each step covers the fraction velRotacionNave × deltaTime of the remaining angle, so
			// a rate of 3 with a 0.02 s step turns the ship 6% of the way toward the stick angle.
			float anguloZ = Mathf.LerpAngle(transform.eulerAngles.z, game.guiManager.anguloJostick, velRotacionNave * Time.deltaTime);
			Vector3 eulerAngles = transform.eulerAngles;
			eulerAngles.z = anguloZ;
			transform.eulerAngles = eulerAngles;
		}
		else
		{
			// Disabling the component also stops relativeForce. The turbo branch below enables the
			// component again, but the fast-start branch does not, so the fast-start push acts
			// only while the stick is held.
			constantForce.enabled = false;
			angle = 0f;
		}
		if (escudoActivo && Time.time - tiempoInicioEscudoActivo > PlayerConfig.GetInstance().GetDuracionEscudo())
		{
			DesactivarEscudo();
		}
		// While fast start is on, the turbo timer is not checked and its force is replaced.
		if (bonusFastStart)
		{
			constantForce.relativeForce = new Vector3(0f, extraVelocidadFastStart, 0f);
		}
		else
		{
			constantForce.relativeForce = new Vector3(0f, 0f, 0f);
			if (turboActivo)
			{
				if (Time.time - tiempoInicioTurboActivo < PlayerConfig.GetInstance().GetDuracionTurbo())
				{
					constantForce.relativeForce = new Vector3(0f, velocidadTurbo, 0f);
					constantForce.enabled = true;
				}
				else
				{
					DesactivarTurbo();
					constantForce.relativeForce = new Vector3(0f, 0f, 0f);
				}
			}
		}
		// Parallax: both axes are divided by -10000 after an offset, so x = 8000 gives an offset
		// of -1 and y = 150 gives 0.
		fondo1.renderer.material.mainTextureOffset = new Vector2((transform.position.x + 2000f) / -10000f, (transform.position.y - 150f) / -10000f);
		distanciaTierra = (int)((transform.position - game.planetas[0].transform.position).magnitude - game.planetas[0].transform.localScale.x / 2f);
	}

	public virtual void Update()
	{
		EfectoEstrella();
		AlphaExtra();
		// Fades the camera music out and the star music in. After 0.35 s valorDecremento is 0.5
		// and both volumes are 0.5. Lerp clamps t, so the music reaches exactly 0 and is then
		// paused rather than stopped.
		if (decrementarAudio)
		{
			valorDecremento += Time.deltaTime / 0.7f;
			Camera.main.audio.volume = Mathf.Lerp(1f, 0f, valorDecremento);
			audio.volume = Mathf.Lerp(0f, 1f, valorDecremento);
			if (Camera.main.audio.volume == 0f)
			{
				decrementarAudio = false;
				Camera.main.audio.Pause();
			}
		}
		// Reverse fade: Play resumes the paused music, and the star music is stopped once the
		// music is back at full volume.
		if (incrementarAudio)
		{
			if (!Camera.main.audio.isPlaying)
			{
				Camera.main.audio.Play();
			}
			valorDecremento += Time.deltaTime / 0.7f;
			Camera.main.audio.volume = Mathf.Lerp(0f, 1f, valorDecremento);
			audio.volume = Mathf.Lerp(1f, 0f, valorDecremento);
			if (Camera.main.audio.volume == 1f)
			{
				incrementarAudio = false;
				audio.Stop();
			}
		}
	}

	public virtual void ItemBonusDiamantes(int valor, float tiempo)
	{
		itemBonusDiamantes = true;
		tiempoItemBonusDiamante = tiempo;
		valorBonusItemDiamantes = valor;
		StartCoroutine(game.guiManager.MostrarBonusPantalla(0));
		// The other bonuses are switched off after this one is set; each bonus activation follows
		// the same rule.
		DesactivarBonusIman();
		DesactivarBonusInmaterial();
		DesactivarBonusEstrella();
	}

	/// <summary>
	/// Turns on the extra object's trigger with a kinematic rigidbody so that PlayerIman receives
	/// OnTriggerStay. The rigidbody is added only if absent, and DesactivarBonusIman destroys it
	/// again.
	/// </summary>
	public virtual void ItemBonusIman(float tiempo)
	{
		StartCoroutine(game.guiManager.MostrarBonusPantalla(1));
		itemBonusIman = true;
		extra.collider.enabled = true;
		if (extra.rigidbody == null)
		{
			extra.AddComponent(typeof(Rigidbody));
		}
		extra.rigidbody.isKinematic = true;
		((PlayerIman)extra.GetComponent(typeof(PlayerIman))).enabled = true;
		tiempoItemBonusIman = tiempo;
		DesactivarBonusDiamante();
		DesactivarBonusInmaterial();
		DesactivarBonusEstrella();
	}

	public virtual void ItemBonusInmaterial(float tiempo)
	{
		// These calls must come before the alpha is set, because DesactivarBonusEstrella resets
		// the colour to opaque white. The ship is then drawn at 40% opacity with both colliders
		// off.
		DesactivarBonusDiamante();
		DesactivarBonusIman();
		DesactivarBonusEstrella();
		StartCoroutine(game.guiManager.MostrarBonusPantalla(2));
		itemBonusInmaterial = true;
		tiempoItemBonusInmaterial = tiempo;
		Color color = renderer.material.color;
		color.a = 0.4f;
		renderer.material.color = color;
		collider.enabled = false;
		colisionExtra.collider.enabled = false;
	}

	public virtual void ItemBonusEstrella(float tiempo)
	{
		StartCoroutine(game.guiManager.MostrarBonusPantalla(3));
		itemBonusEstrella = true;
		tiempoItemBonusEstrella = tiempo;
		DesactivarBonusDiamante();
		DesactivarBonusInmaterial();
		DesactivarBonusIman();
		ActivarSonidoEstrella();
	}

	public virtual void ItemBonusItem(float tiempo, int tipo)
	{
		numItemItemCogido++;
		game.AumentarBonusItem(tipo);
	}

	/// <summary>
	/// Clears the velocities and moves both the camera and the ship to respawnZone, restoring the
	/// rotation saved in Start.
	/// </summary>
	public virtual void Respawn()
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		camara.transform.position = respawnZone.position;
		transform.position = respawnZone.position;
		transform.rotation = rotacionOriginalPlayer;
	}

	public virtual void AumentarDiamantes(int val)
	{
		diamantes += val;
		game.guiManager.Diamantes();
	}

	public virtual void DisminuirDiamantes(int val)
	{
		diamantes -= val;
	}

	public virtual void ResetearDiamantes()
	{
		diamantes = 0;
	}

	public virtual int GetDiamantes()
	{
		return diamantes;
	}

	/// <summary>
	/// Shows the overlay with extraImagenes[0], starting fully transparent so that AlphaExtra can
	/// fade it in.
	/// </summary>
	public virtual void ActivarEscudo()
	{
		escudoActivo = true;
		tiempoInicioEscudoActivo = Time.time;
		extra.renderer.enabled = true;
		extra.renderer.material.mainTexture = extraImagenes[0];
		Color color = extra.renderer.material.color;
		color.a = 0f;
		extra.renderer.material.color = color;
	}

	public virtual void DesactivarEscudo()
	{
		escudoActivo = false;
		// Resetting the start time lets AlphaExtra measure the fade-out from this moment.
		tiempoInicioEscudoActivo = Time.time;
	}

	public virtual void ActivarTurbo()
	{
		sprite.Turbo();
		turboActivo = true;
		tiempoInicioTurboActivo = Time.time;
	}

	public virtual void DesactivarTurbo()
	{
		sprite.Normal();
		turboActivo = false;
		// Clears the push at once instead of waiting for the next FixedUpdate.
		constantForce.relativeForce = new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Returns 0 when the run is already over or the ship is intangible, and -1 when the star bonus
	/// is on. Otherwise it returns 1: either a shield still inside its duration is consumed, or the
	/// ship explodes and GameOver starts.
	/// </summary>
	public virtual int ColisionMeteoritoLluvia()
	{
		if (game.gameOver)
		{
			return 0;
		}
		if (itemBonusInmaterial)
		{
			return 0;
		}
		if (itemBonusEstrella)
		{
			return -1;
		}
		if (escudoActivo && Time.time - tiempoInicioEscudoActivo < PlayerConfig.GetInstance().GetDuracionEscudo())
		{
			escudoActivo = false;
		}
		else
		{
			escudoActivo = false;
			// Death sequence: the body is frozen, the colliders are disabled, the explosion is
			// shown, the ship is hidden and the explosion clip plays on the camera's audio.
			gameObject.rigidbody.isKinematic = true;
			gameObject.collider.enabled = false;
			colisionExtra.collider.enabled = false;
			explosion.active = true;
			renderer.enabled = false;
			Camera.main.audio.PlayOneShot(audioExplosion);
			StartCoroutine(game.GameOver());
		}
		return 1;
	}

	public virtual void ReiniciarVida()
	{
		// Replaces the explosion object with a fresh copy of regenerarExplosion, parented to the
		// ship and left inactive until the next death.
		explosion = (GameObject)UnityEngine.Object.Instantiate(regenerarExplosion, regenerarExplosion.transform.position, regenerarExplosion.transform.rotation);
		explosion.transform.parent = gameObject.transform;
		explosion.transform.localPosition = regenerarExplosion.transform.position;
		explosion.transform.localRotation = regenerarExplosion.transform.rotation;
		gameObject.rigidbody.isKinematic = false;
		gameObject.collider.enabled = true;
		colisionExtra.collider.enabled = true;
		explosion.active = false;
		renderer.enabled = true;
		// Restarts in the intangible state, with a start time stored 7 seconds before now.
		InmaterialReiniciarVida(Time.time - 7f);
		DesactivarTurbo();
		DesactivarEscudo();
	}

	public virtual void InmaterialReiniciarVida(float tiempo)
	{
		DesactivarBonusDiamante();
		DesactivarBonusIman();
		DesactivarBonusEstrella();
		itemBonusInmaterial = true;
		tiempoItemBonusInmaterial = tiempo;
		Color color = renderer.material.color;
		color.a = 0.4f;
		renderer.material.color = color;
		collider.enabled = false;
		colisionExtra.collider.enabled = false;
	}

	/// <summary>
	/// Works like the intangible bonus, but also raises bonusFastStart and shows the turbo sprite.
	/// DesactivarBonusInmaterial clears bonusFastStart, which ends the forward push.
	/// </summary>
	public virtual void InmaterialFastStart(float tiempo)
	{
		DesactivarBonusDiamante();
		DesactivarBonusIman();
		DesactivarBonusEstrella();
		bonusFastStart = true;
		itemBonusInmaterial = true;
		tiempoItemBonusInmaterial = tiempo;
		Color color = renderer.material.color;
		color.a = 0.4f;
		renderer.material.color = color;
		collider.enabled = false;
		colisionExtra.collider.enabled = false;
		sprite.Turbo();
	}

	/// <summary>
	/// Always fatal: neither the shield nor any bonus is checked.
	/// </summary>
	public virtual void ColisionPlaneta()
	{
		escudoActivo = false;
		gameObject.rigidbody.isKinematic = true;
		gameObject.collider.enabled = false;
		colisionExtra.collider.enabled = false;
		explosion.active = true;
		renderer.enabled = false;
		Camera.main.audio.PlayOneShot(audioExplosion);
		StartCoroutine(game.GameOver());
	}

	/// <summary>
	/// Unlike ColisionPlaneta, this leaves colisionExtra's collider and the shield flag unchanged.
	/// </summary>
	public virtual void ColisionBlackHole()
	{
		gameObject.rigidbody.isKinematic = true;
		gameObject.collider.enabled = false;
		explosion.active = true;
		renderer.enabled = false;
		Camera.main.audio.PlayOneShot(audioExplosion);
		StartCoroutine(game.GameOver());
	}

	/// <summary>
	/// Reports only the diamond bonus.
	/// </summary>
	public virtual bool BonusActivo()
	{
		return itemBonusDiamantes;
	}

	public virtual void DesactivarBonusDiamante()
	{
		itemBonusDiamantes = false;
		game.ResetBonusDiamantes();
	}

	public virtual void DesactivarBonusIman()
	{
		itemBonusIman = false;
		// The shield overlay uses the same renderer, so switching the magnet off also hides the
		// shield image.
		extra.renderer.enabled = false;
		extra.collider.enabled = false;
		((PlayerIman)extra.GetComponent(typeof(PlayerIman))).enabled = false;
		if (extra.rigidbody)
		{
			UnityEngine.Object.Destroy(extra.rigidbody);
		}
	}

	public virtual void DesactivarBonusEstrella()
	{
		itemBonusEstrella = false;
		renderer.material.color = Color.white;
		DesactivarSonidoEstrella();
	}

	public virtual void DesactivarBonusInmaterial()
	{
		itemBonusInmaterial = false;
		Color color = renderer.material.color;
		color.a = 1f;
		renderer.material.color = color;
		collider.enabled = true;
		colisionExtra.collider.enabled = true;
		bonusFastStart = false;
	}

	/// <summary>
	/// Adding 0.5 s makes each fade start half done and finish after 0.5 s: 0.2 s into the shield
	/// the alpha is 0.7. The exact test against 0 works because Lerp clamps.
	/// </summary>
	public virtual void AlphaExtra()
	{
		if (extra.renderer.enabled)
		{
			if (escudoActivo)
			{
				float alpha = Mathf.Lerp(0f, 1f, Time.time - tiempoInicioEscudoActivo + 0.5f);
				Color color = extra.renderer.material.color;
				color.a = alpha;
				extra.renderer.material.color = color;
			}
			else
			{
				float alpha = Mathf.Lerp(1f, 0f, Time.time - tiempoInicioEscudoActivo + 0.5f);
				Color color = extra.renderer.material.color;
				color.a = alpha;
				extra.renderer.material.color = color;
				if (extra.renderer.material.color.a == 0f)
				{
					extra.renderer.enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Each phase lasts 0.1 s, since val × 10 reaches 1. The exact colour comparison succeeds once
	/// the clamped Lerp lands on the target.
	/// </summary>
	public virtual void EfectoEstrella()
	{
		if (itemBonusEstrella)
		{
			if (estado == 0)
			{
				val = Time.time - timeEstrellaAnimacion;
				renderer.material.color = Color.Lerp(Color.white, colorEstrella1, val * 10f);
				if (renderer.material.color == colorEstrella1)
				{
					estado = 1;
					timeEstrellaAnimacion = Time.time;
				}
			}
			else if (estado == 1)
			{
				val = Time.time - timeEstrellaAnimacion;
				renderer.material.color = Color.Lerp(colorEstrella1, colorEstrella2, val * 10f);
				if (renderer.material.color == colorEstrella2)
				{
					estado = 2;
					timeEstrellaAnimacion = Time.time;
				}
			}
			else if (estado == 2)
			{
				val = Time.time - timeEstrellaAnimacion;
				renderer.material.color = Color.Lerp(colorEstrella2, Color.white, val * 10f);
				if (renderer.material.color == Color.white)
				{
					estado = 0;
					timeEstrellaAnimacion = Time.time;
				}
			}
		}
	}

	/// <summary>
	/// If the star music is already playing it is restarted; otherwise it starts silent and fades
	/// in. Both paths wait until GameManager.pause clears.
	/// </summary>
	public virtual void ActivarSonidoEstrella()
	{
		valorDecremento = 0f;
		if (audio.isPlaying)
		{
			StartCoroutine(DelayAudio2());
		}
		else
		{
			StartCoroutine(DelayAudio());
		}
	}

	public virtual IEnumerator DelayAudio2()
	{
		while (GameManager.pause)
		{
			yield return null;
		}
		audio.Stop();
		audio.Play();
	}

	public virtual IEnumerator DelayAudio()
	{
		while (GameManager.pause)
		{
			yield return null;
		}
		audio.volume = 0f;
		audio.Play();
		decrementarAudio = true;
	}

	public virtual void DesactivarSonidoEstrella()
	{
		// After a finished fade-out the camera music is paused and not playing, which starts the
		// fade back in; a fade-out still running is turned back into a fade-in.
		if (!Camera.main.audio.isPlaying || decrementarAudio)
		{
			decrementarAudio = false;
			incrementarAudio = true;
		}
		valorDecremento = 0f;
	}

	/// <summary>
	/// Saves the velocities before the body goes kinematic so that Despausar can restore them.
	/// </summary>
	public virtual void Pausar()
	{
		if (!pausado)
		{
			pausado = true;
			velocidadActual = rigidbody.velocity;
			velocidadAngularActual = rigidbody.angularVelocity;
			rigidbody.isKinematic = true;
		}
	}

	public virtual void Despausar()
	{
		if (pausado)
		{
			pausado = false;
			rigidbody.isKinematic = false;
			rigidbody.velocity = velocidadActual;
			rigidbody.angularVelocity = velocidadAngularActual;
			// Shifts each bonus time by the pause length reported by game.
			tiempoItemBonusInmaterial += game.tiempoPause;
			tiempoItemBonusIman += game.tiempoPause;
			tiempoItemBonusDiamante += game.tiempoPause;
			tiempoItemBonusEstrella += game.tiempoPause;
		}
	}

	public virtual void Main()
	{
	}
}
