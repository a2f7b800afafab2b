/*
 * Runs the main menu scene: it builds the animated title and the play, hangar and missions
 * buttons, blinks the scene lights and manages the menu music. Start launches the
 * PlayMenuPrincipal coroutine, and Update runs the light, volume and skip checks every frame.
 * Choosing play or hangar hides the menu and starts a timed scene animation that ends in a loading
 * screen. During that animation any click sets forzandoCargado, which stops the animation at its
 * next check and loads the target scene at once. A Game Center button, social buttons that grant a
 * one-time coin reward and ad event handlers share the same dark overlay sprite.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuPrincipal : MonoBehaviour
{
	/// <summary>
	/// Clips in audios are used by index 0 to 4, so the array needs at least five entries: 0 is the
	/// play launch sound, 1 the hangar sound, 2 the button click, 3 the looping menu music and 4
	/// the intro one-shot.
	/// </summary>
	public InputManager input;
	public GameObject luzHangar;
	public GameObject luzLanzadera1;
	public GameObject luzLanzadera2;
	public GameObject bigotes;
	public GameObject nave;
	public Ruedas naveRuedas;
	public GameObject naveFuego;
	public GameObject puertaNasa;
	public GameObject puertaHangar;
	public bool abriendoHangar;
	public AudioClip[] audios;
	/// <summary>
	/// Light fade state: timer runs from 0 to 1 over tiempoCicloLuz seconds, and min and max are
	/// swapped at the end of each fade, with aux as the swap temporary.
	/// </summary>
	private float timer = 0.0f;
	private float tiempoCicloLuz = 0.5f;
	private int min = 0;
	private int max = 1;
	private int aux;
	private UISprite oferta;
	private UISprite ofertaFlecha1;
	private UISprite ofertaFlecha2;
	private UISprite infinity;
	private UISprite space;
	private UISprite aro;
	private UISprite alas;
	private UIButton hangar;
	private UIButton mission;
	/// <summary>
	/// Left public while the other buttons are private.
	/// </summary>
	public UIButton play;
	private UIButton flechaHangar;
	private UIButton flechaMission;
	private UIButton flechaPlay;
	private UIAnimation animFlecha1;
	private UIAnimation animFlecha2;
	private UIAnimation animFlecha3;
	private UIAnimation animFlecha4;
	private UIAnimation animFlecha5;

	/// <summary>
	/// Only one of these three flags is ever set, because each button handler refuses to run while
	/// any of them is true.
	/// </summary>
	public bool playPulsado;
	public bool misionesPulsado;
	public bool hangarPulsado;
	private UISprite numCuentaAtras;
	/// <summary>
	/// While bajarVolumen is true, Volumen fades the camera audio from 1 to 0 over the second after
	/// tiempoBajarVolumen.
	/// </summary>
	private bool bajarVolumen;
	private float tiempoBajarVolumen;
	/// <summary>
	/// Set when the player clicks during the play or hangar animation; every later step of those
	/// coroutines checks it and stops.
	/// </summary>
	private bool forzandoCargado;
	private Pantalla plataforma;
	private bool ocultandoMenu;
	/// <summary>
	/// Arrow bob endpoints: slot 0 is hangar, 1 missions, 2 play, 3 and 4 the two offer arrows.
	/// </summary>
	private Vector2[] ori;
	private Vector2[] desti;
	/// <summary>
	/// Full-screen dark sprite shared by the loading screen and the connecting overlay; each one
	/// reuses it if it already exists.
	/// </summary>
	private UISprite pixelNegro;
	private bool loadingHome;
	private UIButton facebook;
	private UIButton twitter;
	private bool facebookPulsado;
	private bool twitterPulsado;
	public GameObject fondoCross;
	public UIAnimation animGameCenter;
	private UIAnimation animCuentaAtras;
	private UISprite loadingCirculo;
	private UISprite loading;
	private UIAnimation animCircu;

	private void Start()
	{
		Herramientas.ForzarResolucionAndroid();
		// Review prompt requested through the plugin at every menu start; the plugin's arguments
		// are passed unchanged.
		EtceteraAndroid.askForReview(1, 24, 24, "Do you like this game?", "Please review the game if you do!", false);

		// For screen widths other than these two, the orthographic size is set to half the screen
		// height, so one world unit maps to one pixel; for example a 720-pixel screen gives size
		// 360 (integer division).
		if (Screen.width != 960 && Screen.width != 480)
		{
			Camera.main.orthographicSize = Screen.height/2;
			Camera.main.transform.position += new Vector3(0, 1, 0);
		}

		// plataforma is read by every sprite creation below to decide whether to halve sizes.
		plataforma = Herramientas.DetectarPantalla();

		// Luces later overwrites timer with its own 0-to-1 progress; a start time above 1 is reset
		// to 0 on the first frame.
		timer = Time.time;
		StartCoroutine(PlayMenuPrincipal());

		// Allocated after StartCoroutine, but the coroutine's first 0.2 s wait means the arrays
		// exist before it writes to them.
		ori = new Vector2[5];
		desti = new Vector2[5];

		StartCoroutine(MostrarChartBoost());
	}

	/// <summary>
	/// Shows an interstitial ad after 1.2 seconds, only when PlayerConfig.GetTutorial returns true.
	/// </summary>
	public IEnumerator MostrarChartBoost()
	{
		if(PlayerConfig.GetInstance().GetTutorial())
		{
			yield return new WaitForSeconds(1.2f);
			ChartBoostAndroid.showInterstitial(null);		
		}
	}
	
	private void Update()
	{
		Luces();
		Volumen();
		ForzarCargado();

		// loadingHome makes sure Application.Quit is requested only once, even if Escape is
		// pressed again before the app exits.
		if(Input.GetKeyDown(KeyCode.Escape) && !loadingHome)
		{
			loadingHome = true;
			Application.Quit();
		}
	}

	/// <summary>
	/// Lets the player skip the play or hangar animation with a click. Once forzandoCargado is set,
	/// the click branch is never taken again, so only one loading coroutine is started, and the
	/// music drops by deltaTime per frame, reaching silence within one second. The missions choice
	/// is not covered here.
	/// </summary>
	public virtual void ForzarCargado()
	{
		if(forzandoCargado)
			Camera.main.audio.volume -= Time.deltaTime;
		else
		{
			if(playPulsado && Input.GetMouseButtonDown(0))
			{
				forzandoCargado = true;
				StartCoroutine(PantallaLoading(PlayerConfig.GetInstance().escenaPlay));
			}
			if(hangarPulsado && Input.GetMouseButtonDown(0))
			{
				forzandoCargado = true;
				StartCoroutine(PantallaLoading(PlayerConfig.GetInstance().escenaHangar));
			}
		}
	}

	public virtual void Volumen()
	{
		if(bajarVolumen)
		{
			// Mathf.Lerp clamps its parameter, so the volume reaches exactly 0 one second after
			// the button press, which is what ends the fade on the next check.
			Camera.main.audio.volume = Mathf.Lerp(1, 0, Time.time - tiempoBajarVolumen);
			if(Camera.main.audio.volume == 0)
				bajarVolumen = false;
		}

		// Whenever nothing is playing, the looping menu music (audios[3]) is restarted, which also
		// sets it up the first time.
		if(!Camera.main.audio.isPlaying)
		{
			Camera.main.audio.clip = audios[3];
			Camera.main.audio.loop = true;
			Camera.main.audio.Play();
		}
	}

	/// <summary>
	/// Builds the menu step by step with short waits between pieces: the ring, the two title words,
	/// the wings, then the three arrows with their labels, the social buttons and, if enabled, the
	/// offer banner. The arrow bobbing loops start only at the end, after every arrow exists. On
	/// the iPhone3g screen type every sprite is halved in size.
	/// </summary>
	public virtual IEnumerator PlayMenuPrincipal()
	{
		yield return new WaitForSeconds(0.2f);
		Camera.main.audio.PlayOneShot(audios[4], 0.8f);

		aro = UI.firstToolkit.addSprite("aro.png", 0, 0, 1);
		if(plataforma == Pantalla.iPhone3g)
			aro.setSize(aro.width/2, aro.height/2);
		aro.centerize();
		aro.positionFromTopLeft(0.28f, 0.5f);
		// The ring shrinks from 1.5 to normal scale over 0.5 s; the title words and wings are
		// placed relative to the ring's final position.
		aro.scaleFromTo(0.5f, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(1, 1, 1), Easing.Linear.easeIn);

		yield return new WaitForSeconds(0.2f);
		infinity = UI.firstToolkit.addSprite("infinity.png", 0, 0, 1);
		if(plataforma == Pantalla.iPhone3g)
			infinity.setSize(infinity.width/2, infinity.height/2);
		infinity.centerize();
		infinity.positionFromTo(0.4f, new Vector3(Screen.width/2, infinity.height), new Vector3(Screen.width/2, aro.position.y + infinity.height/1.15f), Easing.Linear.easeIn);

		yield return new WaitForSeconds(0.2f);
		space = UI.firstToolkit.addSprite("space.png", 0, 0, 1);
		if(plataforma == Pantalla.iPhone3g)
			space.setSize(space.width/2, space.height/2);
		space.centerize();
		space.positionFromTo(0.4f, new Vector3(Screen.width/2, -Screen.height), new Vector3(Screen.width/2, aro.position.y - space.height/5.5f), Easing.Linear.easeIn);

		yield return new WaitForSeconds(0.5f);
		alas = UI.firstToolkit.addSprite("alas.png", 0, 0, 1);
		if(plataforma == Pantalla.iPhone3g)
			alas.setSize(alas.width/2, alas.height/2);
		alas.centerize();
		alas.position = aro.position;
		var posAlas = alas.position;	posAlas.y += alas.height/4;	alas.position = posAlas;
		alas.alphaFromTo(0.4f ,0, 1, Easing.Linear.easeIn);

		yield return new WaitForSeconds(0.4f);
		flechaHangar = UIButton.create("flecha_verde.png", "flecha_verde.png", 0, 0);
		if(plataforma == Pantalla.iPhone3g)
			flechaHangar.setSize(flechaHangar.width/2, flechaHangar.height/2);
		flechaHangar.positionFromTopLeft(0.49f, 0.125f);
		// ori and desti hold the arrow's rest point and a point 15 units lower in y; the bob
		// animation moves between them and plays back.
		ori[0] = flechaHangar.position;
		desti[0] = new Vector2(flechaHangar.position.x, flechaHangar.position.y - 15);
		// The arrow and its label are wired to the same handler, so touching either one selects
		// the option.
		flechaHangar.onTouchDown += OnButtonHangarEnter;

		flechaMission = UIButton.create("flecha_verde.png", "flecha_verde.png", 0, 0);
		if(plataforma == Pantalla.iPhone3g)
			flechaMission.setSize(flechaMission.width/2, flechaMission.height/2);
		flechaMission.positionFromTopRight(0.48f, 0.15f);
		ori[1] = flechaMission.position;
		desti[1] = new Vector2(flechaMission.position.x, flechaMission.position.y - 15);
		flechaMission.onTouchDown += OnButtonMisionesEnter;

		flechaPlay = UIButton.create("flecha_verde.png", "flecha_verde.png", 0, 0);
		if(plataforma == Pantalla.iPhone3g)
			flechaPlay.setSize(flechaPlay.width/2, flechaPlay.height/2);
		flechaPlay.positionCenter();
		var posFlechaPlay = flechaPlay.position;	posFlechaPlay.y -= flechaPlay.height;	flechaPlay.position = posFlechaPlay;
		ori[2] = flechaPlay.position;
		desti[2] = new Vector2(flechaPlay.position.x, flechaPlay.position.y - 15);
		flechaPlay.onTouchDown += OnButtonPlayEnter;

		hangar = UIButton.create("en_hangar.png", "en_hangar.png", 0, 0);
		if(plataforma == Pantalla.iPhone3g)
			hangar.setSize(hangar.width/2, hangar.height/2);
		hangar.position = flechaHangar.position;
		// The label is moved by its own height off the arrow, then shifted in x by half its width
		// minus half an arrow width. For example, a 200-wide label over a 40-wide arrow moves 100
		// - 20 = 80 to the left. All arrows use the same texture, so flechaPlay's width stands for
		// each of them.
		var posHangar = hangar.position;	posHangar.y += hangar.height;	hangar.position = posHangar;
		posHangar = hangar.position;	posHangar.x -= (hangar.width/2) - flechaPlay.width/2;	hangar.position = posHangar;
		hangar.onTouchDown += OnButtonHangarEnter;

		play = UIButton.create("en_play.png", "en_play.png", 0, 1);
		if(plataforma == Pantalla.iPhone3g)
			play.setSize(play.width/2, play.height/2);
		play.position = flechaPlay.position;
		var posPlay = play.position;	posPlay.y += play.height;	play.position = posPlay;
		posPlay = play.position;	posPlay.x -= (play.width/2) - flechaPlay.width/2;	play.position = posPlay;
		play.onTouchDown += OnButtonPlayEnter;

		mission = UIButton.create("en_missions.png", "en_missions.png", 0, 0);
		if(plataforma == Pantalla.iPhone3g)
			mission.setSize(mission.width/2, mission.height/2);
		mission.onTouchDown += OnButtonMisionesEnter;
		mission.position = flechaMission.position;
		var posMission = mission.position;	posMission.y += mission.height;	mission.position = posMission;
		posMission = mission.position;	posMission.x -= (mission.width/2) - flechaPlay.width/2;	mission.position = posMission;

		facebook = UIButton.create("facebook.png", "facebook.png", 0, 1);
		if(plataforma == Pantalla.iPhone3g)
			facebook.setSize(facebook.width/2, facebook.height/2);
		facebook.positionFromTopRight(0.05f, 0.12f);
		facebook.onTouchDown += sender => OnBotonFacebookEnter();

		twitter = UIButton.create("twitter.png", "twitter.png", 0, 0);
		if(plataforma == Pantalla.iPhone3g)
			twitter.setSize(twitter.width/2, twitter.height/2);
		twitter.position = facebook.position;
		// Twitter sits to the right of Facebook, one Facebook width plus half its own width
		// further along.
		var posTwitter = twitter.position;	posTwitter.x += facebook.width + (twitter.width/2);	twitter.position = posTwitter;
		twitter.onTouchDown += sender => OnBotonTwitterEnter();
		
		// The offer banner and its arrows are created only here, so oferta, ofertaFlecha1 and
		// ofertaFlecha2 can stay null; later code checks them before use.
		if (PlayerConfig.GetInstance().MostrarOfertaSociales())
		{
			oferta = UIButton.create("follow.png", "follow.png", 0, 0);
			if(plataforma == Pantalla.iPhone3g)
				oferta.setSize(oferta.width/2, oferta.height/2);
			oferta.position = twitter.position;
			var posOferta = oferta.position;	posOferta.x -= oferta.width / 1.65f;	oferta.position = posOferta;
			posOferta = oferta.position;	posOferta.y -= oferta.height * 1.8f;	oferta.position = posOferta;
			
			// Offer slot 0 is the Facebook reward; its arrow is shown only while that reward is
			// still 0 (not yet claimed).
			if (PlayerConfig.GetInstance().GetOfertas()[0] == 0)
			{
				ofertaFlecha1 = UIButton.create("flecha_oferta.png", "flecha_oferta.png", 0, 0);
				if(plataforma == Pantalla.iPhone3g)
					ofertaFlecha1.setSize(ofertaFlecha1.width/2, ofertaFlecha1.height/2);
				ofertaFlecha1.centerize();
				ofertaFlecha1.position = facebook.position;
				var posFlecha1 = ofertaFlecha1.position;	posFlecha1.x += facebook.width / 2;	ofertaFlecha1.position = posFlecha1;
				posFlecha1 = ofertaFlecha1.position;	posFlecha1.y -= facebook.height + (ofertaFlecha1.height / 1.55f);	ofertaFlecha1.position = posFlecha1;
				ori[3] = ofertaFlecha1.position;
				// Offer arrows bob only 5 units and the other way in y from the menu arrows, which
				// move 15.
				desti[3] = new Vector2(ofertaFlecha1.position.x, ofertaFlecha1.position.y + 5);
				animFlecha4 = ofertaFlecha1.positionTo(0.5f, desti[3], Easing.Linear.easeIn);	animFlecha4.autoreverse = true;	animFlecha4.onComplete = FlechaLoop4;
			}
			
			// Offer slot 1 is the Twitter reward, handled the same way as slot 0.
			if (PlayerConfig.GetInstance().GetOfertas()[1] == 0)
			{
				ofertaFlecha2 = UIButton.create("flecha_oferta.png", "flecha_oferta.png", 0, 0);
				if(plataforma == Pantalla.iPhone3g)
					ofertaFlecha2.setSize(ofertaFlecha2.width/2, ofertaFlecha2.height/2);
				ofertaFlecha2.centerize();
				ofertaFlecha2.position = twitter.position;
				var posFlecha2 = ofertaFlecha2.position;	posFlecha2.x += twitter.width / 2;	ofertaFlecha2.position = posFlecha2;
				posFlecha2 = ofertaFlecha2.position;	posFlecha2.y -= twitter.height + (ofertaFlecha2.height / 1.55f);	ofertaFlecha2.position = posFlecha2;
				ori[4] = ofertaFlecha2.position;
				desti[4] = new Vector2(ofertaFlecha2.position.x, ofertaFlecha2.position.y + 5);
				animFlecha5 = ofertaFlecha2.positionTo(0.5f, desti[4], Easing.Linear.easeIn);	animFlecha5.autoreverse = true;	animFlecha5.onComplete = FlechaLoop5;
			}
		}

		// Each bob plays forward and back, and its onComplete callback starts the next cycle, so
		// the loops continue until ocultandoMenu stops them.
		animFlecha1 = flechaHangar.positionTo(0.5f, desti[0], Easing.Linear.easeIn);	animFlecha1.autoreverse = true;	animFlecha1.onComplete = FlechaLoop1;
		animFlecha2 = flechaMission.positionTo(0.5f, desti[1], Easing.Linear.easeIn);	animFlecha2.autoreverse = true;	animFlecha2.onComplete = FlechaLoop2;
		animFlecha3 = flechaPlay.positionTo(0.5f, desti[2], Easing.Linear.easeIn);	animFlecha3.autoreverse = true;	animFlecha3.onComplete = FlechaLoop3;
	}

	/// <summary>
	/// Fades every menu element to alpha 0 over 0.5 s. Setting ocultandoMenu stops the arrow loops
	/// from restarting when their current cycle ends; the sprites are faded but not destroyed.
	/// </summary>
	public virtual void OcultarMenu()
	{
		ocultandoMenu = true;

		infinity.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		space.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		aro.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		alas.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		hangar.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		mission.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		play.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		flechaHangar.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		flechaMission.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		flechaPlay.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		twitter.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		facebook.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		if (oferta != null)
			oferta.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		if (ofertaFlecha1 != null)
			ofertaFlecha1.alphaTo(0.5f, 0, Easing.Linear.easeIn);
		if (ofertaFlecha2 != null)
			ofertaFlecha2.alphaTo(0.5f, 0, Easing.Linear.easeIn);
	}

	/// <summary>
	/// Covers the screen with the dark sprite and a loading label, then about 0.35 s later stores
	/// level as the bridge scene's destination and loads the bridge scene asynchronously. The
	/// destination must be written before the load starts.
	/// </summary>
	public virtual IEnumerator PantallaLoading(int level)
	{
		if (pixelNegro != null)
			pixelNegro.hidden = false;
		else
			pixelNegro = UI.firstToolkit.addSprite("pixel_negro.jpg", 0, 0, -2);
		// Scale 24 stretches the one-pixel sprite over the screen; the 20-unit offsets below are
		// applied again each time the sprite is reused.
		pixelNegro.localScale = new Vector3(24, 24, 1);
		pixelNegro.alphaFromTo(0.5f, 0, 1, Easing.Linear.easeIn);
		var posNegro = pixelNegro.position;	posNegro.x -= 20;	pixelNegro.position = posNegro;
		posNegro = pixelNegro.position;	posNegro.y += 20;	pixelNegro.position = posNegro;

		yield return new WaitForSeconds(0.2f);
		// The label goes into a local variable, so the loading field used by the connecting
		// overlay is not changed.
		UISprite loading = UI.firstToolkit.addSprite("en_loading.png", 0, 0, -3);
		if(plataforma == Pantalla.iPhone3g)
			loading.setSize(loading.width/2, loading.height/2);
		loading.alphaFromTo(0.3f ,0, 1, Easing.Linear.easeIn);
		loading.positionCenter();
		yield return new WaitForSeconds(0.15f);

		PlayerConfig.GetInstance().escenaDestinoPuente = level;
		AsyncOperation estado = Application.LoadLevelAsync(PlayerConfig.GetInstance().escenaPuente);
	}

	/// <summary>
	/// Runs only when no play choice is active and the local user is signed in. The sender button
	/// dims to alpha 0.3, the connecting overlay is shown, and when the scores for the board
	/// "is_score" arrive, ScoreCargado removes the overlay and opens the leaderboard.
	/// </summary>
	public virtual void OnButtonGameCenter(UIButton sender)
	{
		if (!playPulsado && Social.localUser.authenticated)
		{
			Camera.main.audio.PlayOneShot(audios[2]);
			animGameCenter = sender.alphaTo(0.2f, 0.3f, Easing.Linear.easeIn);
			StartCoroutine(ReverseAlphaGameCenter());

			Social.LoadScores("is_score", scores => ScoreCargado());

			LanzarConnecting();	
		}
	}

	private void ScoreCargado()
	{
		StartCoroutine(EliminarConnecting(0.3f, 0.15f, 0.3f, 0.85f));
		Social.ShowLeaderboardUI();
	}

	private void LanzarConnecting()
	{
		// Darkens to 85 percent alpha over 0.5 s and fades the text in over 0.3 s.
		CargarConnecting(0.5f, 0.3f, 0.85f);
	}

	private IEnumerator ReverseAlphaGameCenter()
	{
		yield return new WaitForSeconds(0.2f);
	}

	/// <summary>
	/// Accepted only when no other choice is active and fondoCross is not shown. It plays the
	/// click, starts the one-second music fade, hides the menu and starts the launch animation.
	/// </summary>
	public virtual void OnButtonPlayEnter(UIButton sender)
	{
		if (!playPulsado && !hangarPulsado && !misionesPulsado && !fondoCross.active)
		{
			Camera.main.audio.PlayOneShot(audios[2]);
			bajarVolumen = true;
			tiempoBajarVolumen = Time.time;
			playPulsado = true;
			OcultarMenu();
			StartCoroutine(AnimacionPlay());					
		}
	}

	public virtual void OnButtonHangarEnter(UIButton sender)
	{
		if (!playPulsado && !hangarPulsado && !misionesPulsado && !fondoCross.active)
		{
			Camera.main.audio.PlayOneShot(audios[2]);
			bajarVolumen = true;
			tiempoBajarVolumen = Time.time;
			hangarPulsado = true;
			OcultarMenu();
			StartCoroutine(AnimacionHangar());	
		}
	}

	/// <summary>
	/// Unlike play and hangar there is no scene animation: the missions scene is loaded half a
	/// second after the press.
	/// </summary>
	public virtual void OnButtonMisionesEnter(UIButton sender)
	{
		if (!playPulsado && !hangarPulsado && !misionesPulsado && !fondoCross.active)
		{
			Camera.main.audio.PlayOneShot(audios[2]);
			bajarVolumen = true;
			tiempoBajarVolumen = Time.time;
			misionesPulsado = true;
			OcultarMenu();

			PlayerConfig.GetInstance().escenaDestinoPuente = PlayerConfig.GetInstance().escenaMisiones;
			StartCoroutine(Next(PlayerConfig.GetInstance().escenaDestinoPuente, 0.5f));	
		}
	}

	/// <summary>
	/// Each FlechaLoop restarts its own arrow's bob and assigns itself as the next onComplete;
	/// returning while the menu is hiding ends its chain.
	/// </summary>
	public virtual void FlechaLoop1()
	{
		if (ocultandoMenu)
			return;

		animFlecha1 = flechaHangar.positionTo(0.5f, desti[0], Easing.Linear.easeIn);	animFlecha1.autoreverse = true;	animFlecha1.onComplete = FlechaLoop1;
	}
	public virtual void FlechaLoop3()
	{
		if (ocultandoMenu)
			return;

		animFlecha3 = flechaPlay.positionTo(0.5f, desti[2], Easing.Linear.easeIn);	animFlecha3.autoreverse = true;	animFlecha3.onComplete = FlechaLoop3;
	}
	public virtual void FlechaLoop2()
	{
		if (ocultandoMenu)
			return;

		animFlecha2 = flechaMission.positionTo(0.5f, desti[1], Easing.Linear.easeIn);	animFlecha2.autoreverse = true;	animFlecha2.onComplete = FlechaLoop2;
	}
	public virtual void FlechaLoop4()
	{
		if (ocultandoMenu)
			return;

		animFlecha4 = ofertaFlecha1.positionTo(0.5f, desti[3], Easing.Linear.easeIn);	animFlecha4.autoreverse = true;	animFlecha4.onComplete = FlechaLoop4;
	}
	public virtual void FlechaLoop5()
	{
		if (ocultandoMenu)
			return;

		animFlecha5 = ofertaFlecha2.positionTo(0.5f, desti[4], Easing.Linear.easeIn);	animFlecha5.autoreverse = true;	animFlecha5.onComplete = FlechaLoop5;
	}

	/// <summary>
	/// Fades the launcher lights, and the hangar light while abriendoHangar is true, back and
	/// forth. With tiempoCicloLuz 0.5 and 50 frames per second, timer grows by 0.02 / 0.5 = 0.04
	/// per frame, so each fade takes 25 frames; when timer passes 1, it resets and min and max
	/// swap, turning a rise into a fall.
	/// </summary>
	public virtual void Luces()
	{
		if(abriendoHangar)
		{
			var c = luzHangar.renderer.material.color;	c.a = Mathf.Lerp(min, max, timer);	luzHangar.renderer.material.color = c;
		}

		var c1 = luzLanzadera1.renderer.material.color;	c1.a = Mathf.Lerp(min, max, timer);	luzLanzadera1.renderer.material.color = c1;
		var c2 = luzLanzadera2.renderer.material.color;	c2.a = Mathf.Lerp(min, max, timer);	luzLanzadera2.renderer.material.color = c2;

		timer += Time.deltaTime / tiempoCicloLuz;
		if(timer > 1)
		{
			timer = 0;
			aux = max;
			max = min;
			min = aux;
		}
	}

	/// <summary>
	/// Launch sequence after play is pressed: music switch, a 3-2-1 countdown, door opening,
	/// character animations and ship launch. The waits add up to 10.2 s before Next adds 4.5 s
	/// more. Each forzandoCargado check stops the sequence if the player has clicked, because
	/// ForzarCargado already started the load.
	/// </summary>
	public virtual IEnumerator AnimacionPlay()
	{
		yield return new WaitForSeconds(0.8f);
		if(forzandoCargado)
			yield break;

		// Stops the menu music fade and plays the launch sound at full volume, starting 1.02 s
		// into the clip.
		bajarVolumen = false;
		Camera.main.audio.volume = 1;
		Camera.main.audio.clip = audios[0];
		Camera.main.audio.time = 1.02f;
		Camera.main.audio.Play();

		yield return new WaitForSeconds(0.2f);
		if(forzandoCargado)
			yield break;

		// Each countdown number is centered, raised by its own height, shrinks from 1.5 to normal
		// scale over 0.5 s, and is destroyed after 0.7 s.
		numCuentaAtras = UI.firstToolkit.addSprite("cuenta_3.png", 0, 0, 1);
		if(plataforma == Pantalla.iPhone3g)
			numCuentaAtras.setSize(numCuentaAtras.width/2, numCuentaAtras.height/2);
		numCuentaAtras.positionCenter();
		var posCuenta = numCuentaAtras.position;	posCuenta.y += numCuentaAtras.height;	numCuentaAtras.position = posCuenta;
		animCuentaAtras = numCuentaAtras.scaleFromTo(0.5f, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(1, 1, 1), Easing.Linear.easeIn);

		yield return new WaitForSeconds(0.7f);
		numCuentaAtras.destroy();
		if(forzandoCargado)
			yield break;
		yield return new WaitForSeconds(0.2f);

		numCuentaAtras = UI.firstToolkit.addSprite("cuenta_2.png", 0, 0, 1);
		if(plataforma == Pantalla.iPhone3g)
			numCuentaAtras.setSize(numCuentaAtras.width/2, numCuentaAtras.height/2);
		numCuentaAtras.positionCenter();
		posCuenta = numCuentaAtras.position;	posCuenta.y += numCuentaAtras.height;	numCuentaAtras.position = posCuenta;
		animCuentaAtras = numCuentaAtras.scaleFromTo(0.5f, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(1, 1, 1), Easing.Linear.easeIn);
		if(forzandoCargado)
			yield break;

		yield return new WaitForSeconds(0.7f);
		numCuentaAtras.destroy();
		if(forzandoCargado)
			yield break;
		yield return new WaitForSeconds(0.2f);
		if(forzandoCargado)
			yield break;

		numCuentaAtras = UI.firstToolkit.addSprite("cuenta_1.png", 0, 0, 1);
		if(plataforma == Pantalla.iPhone3g)
			numCuentaAtras.setSize(numCuentaAtras.width/2, numCuentaAtras.height/2);
		numCuentaAtras.positionCenter();
		posCuenta = numCuentaAtras.position;	posCuenta.y += numCuentaAtras.height;	numCuentaAtras.position = posCuenta;
		animCuentaAtras = numCuentaAtras.scaleFromTo(0.5f, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(1, 1, 1), Easing.Linear.easeIn);

		yield return new WaitForSeconds(0.7f);
		numCuentaAtras.destroy();
		if(forzandoCargado)
			yield break;

		yield return new WaitForSeconds(1.5f);
		if(forzandoCargado)
			yield break;
		puertaNasa.animation.Play();

		yield return new WaitForSeconds(0.2f);
		if(forzandoCargado)
			yield break;
		bigotes.active = true;
		
		yield return new WaitForSeconds(3.5f);
		if(forzandoCargado)
			yield break;
		// desactivarTrasCiclo is set together with each animation change.
		bigotes.GetComponent<SpriteMaterialAnimaciones>().CambioAnimacion(3);
		bigotes.GetComponent<SpriteMaterialAnimaciones>().desactivarTrasCiclo = true;

		yield return new WaitForSeconds(1.5f);

		if(forzandoCargado)
			yield break;
		naveRuedas.IniciasRecogerRuedas();
		nave.animation.Play();
		naveFuego.SetActiveRecursively(true);
		bigotes.GetComponent<SpriteMaterialAnimaciones>().CambioAnimacion(4);
		bigotes.GetComponent<SpriteMaterialAnimaciones>().desactivarTrasCiclo = true;

		// The destination is stored before Next, which passes it on to PantallaLoading.
		PlayerConfig.GetInstance().escenaDestinoPuente = PlayerConfig.GetInstance().escenaPlay;
		StartCoroutine(Next(PlayerConfig.GetInstance().escenaDestinoPuente));	
	}

	/// <summary>
	/// Hangar sequence: music switch, door opening, then the ship pushed into the hangar with the
	/// character parented to it so they move together. The waits total 6.6 s before Next adds 4.5
	/// s, and the same forzandoCargado checks as the launch sequence apply.
	/// </summary>
	public virtual IEnumerator AnimacionHangar()
	{
		yield return new WaitForSeconds(0.8f);
		if(forzandoCargado)
			yield break;
		bajarVolumen = false;
		Camera.main.audio.volume = 1;
		Camera.main.audio.clip = audios[1];
		Camera.main.audio.Play();

		yield return new WaitForSeconds(1.8f);
		if(forzandoCargado)
			yield break;
		puertaNasa.animation.Play();

		yield return new WaitForSeconds(0.2f);
		if(forzandoCargado)
			yield break;
		bigotes.active = true;

		yield return new WaitForSeconds(3.5f);
		if(forzandoCargado)
			yield break;
		nave.animation.Play("NaveMenuEmpujada");
		bigotes.transform.parent = nave.transform;
		bigotes.GetComponent<SpriteMaterialAnimaciones>().CambioAnimacion(5);
		// desactivarTrasCiclo is false here, unlike in the launch sequence.
		bigotes.GetComponent<SpriteMaterialAnimaciones>().desactivarTrasCiclo = false;

		yield return new WaitForSeconds(0.3f);
		if(forzandoCargado)
			yield break;
		puertaHangar.animation.Play();

		PlayerConfig.GetInstance().escenaDestinoPuente = PlayerConfig.GetInstance().escenaHangar;
		StartCoroutine(Next(PlayerConfig.GetInstance().escenaDestinoPuente));
	}

	/// <summary>
	/// Waits 4.5 s so the scene animation can play, then starts the loading screen unless a click
	/// has already forced the load, which keeps PantallaLoading from running twice.
	/// </summary>
	public virtual IEnumerator Next(int level)
	{
		yield return new WaitForSeconds(4.5f);
		if(forzandoCargado)
			yield break;
		StartCoroutine(PantallaLoading(level));
	}

	/// <summary>
	/// Used by the missions button; it does not check forzandoCargado, which only play and hangar
	/// set.
	/// </summary>
	public virtual IEnumerator Next(int level, float espera)
	{
		yield return new WaitForSeconds(espera);
		StartCoroutine(PantallaLoading(level));
	}

	/// <summary>
	/// Shows the connecting overlay: it blocks toolkit touches, fades the dark sprite to
	/// nivelAlphaNegro, shows the text a third of its width left of center, and puts a spinning
	/// icon to its right. EliminarConnecting must be called to undo this, since it is what turns
	/// touches back on.
	/// </summary>
	public virtual void CargarConnecting(float timeNegro, float timeLoading, float nivelAlphaNegro)
	{
		UI.firstToolkit.desactivarTouches = true;
		if (pixelNegro != null)
		{
			loading.destroy();
			pixelNegro.hidden = false;
		}
		else
		{
			pixelNegro = UI.firstToolkit.addSprite("pixel_negro.jpg", 0, 0, -2);
			pixelNegro.localScale = new Vector3(25, 25, 1);
			var posNegro = pixelNegro.position;	posNegro.x -= 20;	pixelNegro.position = posNegro;
			posNegro = pixelNegro.position;	posNegro.y += 20;	pixelNegro.position = posNegro;
		}
		pixelNegro.alphaFromTo(timeNegro, 0, nivelAlphaNegro, Easing.Linear.easeIn);


		loading = UI.firstToolkit.addSprite("en_conectando.png", 0, 0, -2);
		if(plataforma == Pantalla.iPhone3g)
			loading.setSize(loading.width/2, loading.height/2);
		loading.alphaFromTo(timeLoading, 0, 1, Easing.Linear.easeIn);
		loading.positionCenter();
		// Text and spinner use a z one unit below the dark sprite's z, so they draw in front of
		// it.
		var posLoading = loading.position;	posLoading.z = pixelNegro.position.z - 1;	loading.position = posLoading;

		posLoading = loading.position;	posLoading.x -= loading.width / 3;	loading.position = posLoading;


		loadingCirculo = UI.firstToolkit.addSprite("icon_conectando.png", 0, 0, -2);
		if(plataforma == Pantalla.iPhone3g)
			loadingCirculo.setSize(loadingCirculo.width/2, loadingCirculo.height/2);
		loadingCirculo.alphaFromTo(timeLoading, 0, 1, Easing.Linear.easeIn);
		// One full turn every 5 s; LoopRueda restarts the rotation until loadingCirculo is
		// cleared.
		animCircu = loadingCirculo.eulerAnglesFromTo(5, new Vector3(0, 0, 360), new Vector3(0, 0, 0), Easing.Linear.easeIn); animCircu.onComplete = LoopRueda;
		loadingCirculo.positionCenter();
		var posCirculo = loadingCirculo.position;	posCirculo.z = pixelNegro.position.z - 1;	loadingCirculo.position = posCirculo;

		posCirculo = loadingCirculo.position;	posCirculo.x = loading.position.x + loading.width + (loadingCirculo.width / 2);	loadingCirculo.position = posCirculo;
		loadingCirculo.centerize();
	}

	/// <summary>
	/// Grants the one-time social reward: offer slot 0 for Facebook, 1 for Twitter. If still
	/// unclaimed, it marks the slot, writes the offer flag (file ids 1 and 2) and the balance plus
	/// 300 (game data field 3) through XMLManager, then updates the balance in memory. The offer
	/// arrow is hidden, and the banner too once MostrarOfertaSociales returns false.
	/// </summary>
	public virtual void PagarFacebookTwitter(bool facebook)
	{
		if (facebook)
		{
			if (PlayerConfig.GetInstance().GetOfertas()[0] == 0)
			{
				PlayerConfig.GetInstance().SetOferta(0, 1);
				XMLManager.EscribirDatosOfertas(1, 1);
				XMLManager.EscribirDatosGame(3, PlayerConfig.GetInstance().GetSaldo() + 300);
				PlayerConfig.GetInstance().SetSaldo(PlayerConfig.GetInstance().GetSaldo() + 300);
				
				ofertaFlecha1.hidden = true;
				if (!PlayerConfig.GetInstance().MostrarOfertaSociales())
					oferta.hidden = true;
			}
		}
		else
		{
			if (PlayerConfig.GetInstance().GetOfertas()[1] == 0)
			{
				PlayerConfig.GetInstance().SetOferta(1, 1);
				XMLManager.EscribirDatosOfertas(2, 1);
				XMLManager.EscribirDatosGame(3, PlayerConfig.GetInstance().GetSaldo() + 300);
				PlayerConfig.GetInstance().SetSaldo(PlayerConfig.GetInstance().GetSaldo() + 300);
				
				ofertaFlecha2.hidden = true;
				if (!PlayerConfig.GetInstance().MostrarOfertaSociales())
					oferta.hidden = true;
			}
		}
	}

	/// <summary>
	/// Fades out the connecting text and spinner, and after timeDelay turns touches back on and
	/// hides the dark sprite. Clearing loadingCirculo is what makes LoopRueda stop.
	/// </summary>
	public virtual IEnumerator EliminarConnecting(float timeNegro, float timeLoading, float timeDelay, float nivelAlphaNegro)
	{
		if (loading != null)
			loading.alphaFromTo(timeLoading, 1, 0, Easing.Linear.easeIn);
		if (loadingCirculo != null)
			loadingCirculo.alphaFromTo(timeLoading, 1, 0, Easing.Linear.easeIn);
		yield return new WaitForSeconds(timeDelay);

		UI.firstToolkit.desactivarTouches = false;
		if (pixelNegro != null)
			pixelNegro.hidden = true;

		if (loading != null)
		{
			loading.hidden = true;
			loading.destroy();
		}

		if (loadingCirculo != null)
		{
			animCircu.stop();
			loadingCirculo.hidden = true;
			UI.firstToolkit.removeElement(loadingCirculo);
			loadingCirculo = null;
		}
	}

	public virtual void LoopRueda()
	{
		if (loadingCirculo == null)
			return;
		
		animCircu = loadingCirculo.eulerAnglesFromTo(5, new Vector3(0, 0, 360), new Vector3(0, 0, 0), Easing.Linear.easeIn); animCircu.onComplete = LoopRueda;
	}

	/// <summary>
	/// Clearing the press flags when focus is lost lets the social buttons work again after the
	/// player returns from the opened page.
	/// </summary>
	private void OnApplicationFocus (bool focus)
	{
		if (!focus)
		{
			facebookPulsado = false;
			twitterPulsado = false;
		}
		Herramientas.ForzarResolucionAndroid();
	}

	/// <summary>
	/// The flag stops repeated presses from paying or opening the page again until focus is lost.
	/// </summary>
	public virtual void OnBotonFacebookEnter()
	{
		if (!facebookPulsado)
		{
			facebookPulsado = true;
			PagarFacebookTwitter(true);
			Application.OpenURL("http://www.facebook.com/ZaltaNix");
		}
	}

	public virtual void OnBotonTwitterEnter()
	{
		if (!twitterPulsado)
		{
			twitterPulsado = true;
			PagarFacebookTwitter(false);
			Application.OpenURL("https://twitter.com/zaltanix");
		}
	}

	/// <summary>
	/// When an interstitial fails to load, a smart banner is shown at the bottom center instead.
	/// </summary>
	public virtual void didFailToLoadInterstitialEvent(string location)
	{
		Debug.Log("didFailToLoadInterstitialEvent: "+ location);
		StartCoroutine(Admob.BannerSmart(8, AdMobAdPlacement.BottomCenter));
	}

	public virtual void LanzarFlurry()
	{
		Flurry.LanzarFlurry();
	}

	public virtual void LanzarRevMob()
	{
	}

	/// <summary>
	/// Subscribed here and removed in OnDisable, so the handler is registered only while this
	/// object is enabled.
	/// </summary>
	private void OnEnable()
	{
		// listen for events
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent += didFailToLoadInterstitialEvent;
	}

	private void OnDisable()
	{
		// Remove all event handlers
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent -= didFailToLoadInterstitialEvent;
		// Also hides the banner that the failed-interstitial handler may have shown.
		AdMobAndroid.hideBanner(true);
	}

	/// <summary>
	/// Ends the analytics session when the app quits.
	/// </summary>
	public virtual void OnApplicationQuit()
	{
		FlurryAndroid.onEndSession();
	}


}
