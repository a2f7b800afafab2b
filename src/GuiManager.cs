/*
 * Builds and runs the in-game HUD with the UIToolkit sprite system: a virtual joystick, turbo and
 * shield buttons with cooldown digits, a radar, counters for distance, diamonds and timed bonuses,
 * mission pop-ups, a four-step tutorial, start-item offers and a revive offer. Start creates the
 * lasting widgets once, reading the screen type and the shop levels. After that, Update redraws
 * the joystick, radar, cooldowns, distance and bonus each frame unless GameManager.pause is set,
 * mostly by destroying and re-adding digit sprites. The public methods and coroutines are entry
 * points for other components: pausing, pop-ups, item offers and loading overlays. On the iPhone3g
 * screen type, sprites are created at half size and many offsets are halved.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Start reads InputManager, GameManager, GuiMenuTerminarPartida and GuiMenuPausarPartida from this
/// same GameObject with GetComponent. If any of them is absent, the first use of that reference
/// throws.
/// </summary>
[System.Serializable]
public class GuiManager : MonoBehaviour{


//****************************VARIABLES****************************	
	//TOOLKITS
	public UIToolkit toolkitMisiones;
	/// <summary>
	/// TutorialPantalla1 overwrites this with its argument, and TutorialPantalla2 to 4 create their
	/// sprites on it. That call therefore has to come before the later tutorial screens.
	/// </summary>
	public UIToolkit toolkitTutorial;
	
	
	private InputManager input;
	private GameManager game;
	public UIButton botonJostick;
	public UIButton pivoteJostick;
	public UIButton botonRight;
	public UIButton botonTurbo;
	public UIButton botonEscudo;
	/// <summary>
	/// True means the shield can be pressed. OnButtonEscudoEnter sets it false, and
	/// ActivarBotonEscudo sets it true again after the cooldown. While it is false,
	/// ColdDownHabilidades draws the countdown digits.
	/// </summary>
	private bool botonEscudoActivo=true;
	private bool botonTurboActivo=true;
	private GuiMenuTerminarPartida guiMenuTerminarPartida;
	private GuiMenuPausarPartida guiMenuPausarPartida;
	/// <summary>
	/// Blocks a second AnimacionNoComprado from starting while one is still running.
	/// AnimacionNoComprado clears it as its last step.
	/// </summary>
	private bool textoComprarHabiMostrado;
	/// <summary>
	/// Time.time of the last shield press. CDTrasPause moves it forward by the length of a pause,
	/// so the countdown digits resume where they stopped.
	/// </summary>
	private float escudoActivoTiempo=0;
	private float turboActivoTiempo=0;
	private bool botonPauseActivo = false;
	
	//ITEMS INICIALES COMPRABLES
	private Factoria factoriaMeteoritos;
	/// <summary>
	/// MostrarItemRevivir destroys and re-creates this button on each call.
	/// </summary>
	private UIButton itemRevivir;
	private UIButton itemInicioRapido;
	private UIButton itemBonusX4Diamantes;
	public UIButton flechaAvanzar;
	
	
	
	//CDs de las habilidades
	public UISprite[] cdNumerosTurbo;
	/// <summary>
	/// Two slots, filled in Start: index 0 holds the tens digit and index 1 the ones digit. Both
	/// are null while the shield is ready. The pause methods check only index 0 because
	/// ColdDownHabilidades creates and destroys the two as a pair.
	/// </summary>
	public UISprite[] cdNumerosEscudo;
	//Distancia
	public UISprite[] numerosDistancia;
	//Diamantes
	public UISprite[] numerosDiamantes;
	/// <summary>
	/// Diamantes compares this sprite's x against -1 to decide whether it has already been placed
	/// next to the digits.
	/// </summary>
	public UISprite iconoDiamante;
	//Items
	public UISprite[] numerosItems;
	public UISprite iconoItem;
	//RADAR
	public UIButton baseRadar;
	public UISprite tierraRadar;
	public UISprite solRadar;
	/// <summary>
	/// Start re-allocates this to the meteorite factory's size. Slot j mirrors
	/// factoriaMeteoritos.Get(j) in both meteorite radar methods.
	/// </summary>
	public UISprite[] meteoritoRadar;
	public UISprite naveRadar;
	/// <summary>
	/// One slot per entry of game.planetas after the first descontarTierraSol entries, because
	/// planetas[0] and planetas[1] are drawn by tierraRadar and solRadar. Planet index ind uses
	/// slot ind minus 2.
	/// </summary>
	public UISprite[] planetasRadar;
	//MISSIONS
	public UISprite misionCabecera;
	public UISprite misionPlaneta;
	//BONUS
	public UISprite bonusPantalla;
	public UISprite barraBonus;
	public UISprite bonusTexto;
	public UISprite textoCompraHabilidades;
	//TUTORIAL
	public UISprite conserje;
	public UISprite mensajeConserje;
	public UIButton monitor;
	public UISprite mensajeMonitor1;
	public UISprite mensajeMonitor1Tutorial;
	public UISprite mensajeMonitor2Tutorial;
	public UISprite mensajeMonitor3Tutorial;
	public UISprite mensajeMonitor4Tutorial;
	public UISprite mensajeMonitor5Tutorial;
	public UISprite mensajeMonitor6Tutorial;
	/// <summary>
	/// Current tutorial screen, from 1 to 3. It becomes 4 after the last screen is dismissed. The
	/// blink callbacks stop as soon as it is not 1.
	/// </summary>
	private int zonaTutorial=1;
	/// <summary>
	/// Blocks repeated taps on the monitor or the arrow while a screen change is fading out.
	/// SwitchCambiarZonaTutorial clears it after the fade.
	/// </summary>
	private bool pulsadoZonaTutorial =false;
	
	/// <summary>
	/// Start takes the second AudioSource on the main camera, so the camera must have at least two
	/// of them or Start throws.
	/// </summary>
	private AudioSource audio2Camera;
	
	//Mision
	private UISprite flechaMisionPlaneta;
	private UISprite mainMission;
	private UISprite discoverMission;
	private UISprite planetMission;
	public int margenMis=20;
	public UISprite mensajeMissionPlanetaMal;
	/// <summary>
	/// While true, MostrarMissionPlanetaMal returns without doing anything. It stays true for 10
	/// seconds after each message.
	/// </summary>
	public bool mostrandose=false;
	//GENERAL
	public int desrepciarNumeros=1;
	/// <summary>
	/// Set to "_" for digit positions past the used length of the number, which selects the padding
	/// variant of the digit sprite. Set to empty for real digits.
	/// </summary>
	public string coletillaString="";
	/// <summary>
	/// Extra horizontal spacing added between neighbouring digits. A negative value makes them
	/// overlap slightly. Distancia and Diamantes change it to -1 on iPhone3g.
	/// </summary>
	private int restaAjusteNums=-2;
	/// <summary>
	/// Whole seconds left on the active bonus, recomputed every frame by Bonus.
	/// </summary>
	public int tim;
	private int[] digitosTiempo;
	private UIAnimation animacion1;
	private UIAnimation animacion2;
	private int decenasCD;
	private int unidadesCD;
	private int aux;
	/// <summary>
	/// Subtracted from the x of both cooldown digits, so the pair sits 10 px left of the button's
	/// centre line.
	/// </summary>
	private int constanteRestarIzquierda = 10;
	//JOSTICK
	public Vector2 direccionJostick;
	/// <summary>
	/// Signed angle in degrees between straight up (vectorDireccion) and direccionJostick. Its sign
	/// comes from a cross product, as described in Jostick.
	/// </summary>
	public float anguloJostick;
	/// <summary>
	/// Rest position of the pivot sprite. The pivot returns here on release and is offset from here
	/// while dragged.
	/// </summary>
	private Vector2 originalPositionBaseJostick;
	private float alejadoJostickCenter;
	private Vector2 direccionJostickGUI;
	private Vector2 vectorDireccion = new Vector2(0,1);
	private Vector3 dir;
	/// <summary>
	/// Joystick centre in touch coordinates, computed by ConfigJostickStart.
	/// </summary>
	private Vector2 posicionRealBoton;
	//Radar
	private float auxDistancia;
	private Vector2 auxPosicion;
	private Vector2 posicionOriginalTierra;
	private Vector2 posicionOriginalSol;
	private Vector3 originalPositionMeteoro;
	/// <summary>
	/// Radar radius in pixels at which far objects are drawn: 100 normally and 50 on iPhone3g.
	/// </summary>
	private int factorPorcentaje = 100;
	private	int ind;
	/// <summary>
	/// Number of leading planetas entries (the two drawn as tierraRadar and solRadar) that
	/// PlanetasRadar skips.
	/// </summary>
	private int descontarTierraSol =2;
	private float tiempoRecalculo;
	
	
	private UIAnimation animTuto;
	private Pantalla plataforma;

    public UISprite cuentaAtrasSprite;
    /// <summary>
    /// One-shot guards for the two start items. Nothing in this class sets them back to false, so
    /// each item can be used at most once per instance.
    /// </summary>
    private bool botonFastStartActivo;
    private bool botonBonusx4Activo;
    /// <summary>
    /// Shared press guard for both revive handlers. MostrarItemRevivir resets it, and RetardoHidden
    /// and RetardoHiddenDosFases also clear it.
    /// </summary>
    private bool pulsadoBotonItemRevivir;
    private UISprite pixelNegro;
    private UISprite loading;
    private UISprite loadingCirculo;
    private UIAnimation animCircu;
    /// <summary>
    /// Only one item caption exists at a time. MostrarTextoItem destroys the previous one before
    /// adding the next.
    /// </summary>
    public UISprite textoItemItem;


//*****************************FUNCIONES*********************************	
	
	//FUNCION START: Aquí se cargan los botones y parámetros
	public virtual void Start () {
		
		// Unity calls Start once. The references and sprites created here are what Update and the
		// other methods assume exist, so most of them would throw if called before Start.
		audio2Camera = (AudioSource)Camera.main.GetComponents(typeof(AudioSource))[1];
        guiMenuTerminarPartida = (GuiMenuTerminarPartida) GetComponent(typeof(GuiMenuTerminarPartida));
		guiMenuPausarPartida = (GuiMenuPausarPartida) GetComponent(typeof(GuiMenuPausarPartida));
		// Gives the pause menu its back reference before the radar button, which triggers pausing,
		// is created.
		guiMenuPausarPartida.SetGuiManager(this);
		plataforma = Herramientas.DetectarPantalla();
		// On the small iPhone3g screen the radar radius is halved, so radar icons stay inside the
		// half-size radar base.
		if(plataforma == Pantalla.iPhone3g)factorPorcentaje =50;
		input = (InputManager) GetComponent(typeof(InputManager));
		game = (GameManager) GetComponent(typeof(GameManager));
		factoriaMeteoritos = game.GetFactoriaMeteoritos();
		// This sizes the array once. A factory that grows later would have meteorites with no
		// radar slot.
		meteoritoRadar = new UISprite[factoriaMeteoritos.GetSizeFactoria()];
		
		//Crear botón JOSTIK
		botonJostick = UIButton.create("base_jostick.png","base_jostick.png",0,0); 
		if(plataforma == Pantalla.iPhone3g)botonJostick.setSize(botonJostick.width/2, botonJostick.height/2);
		// Touching down sets the joystick flag and releasing inside clears it. DesactivarBotones
		// also clears it when no touch is held, which covers a release outside the button.
		botonJostick.onTouchUpInside += OnButtonLeftExit;
		botonJostick.onTouchDown += OnButtonLeftEnter;
		botonJostick.positionFromTopLeft(0.65f,0.05f);

		//Crear pivote del JOSTIK
		pivoteJostick = UIButton.create("jostick.png","jostick.png",0,0); 
		if(plataforma == Pantalla.iPhone3g)pivoteJostick.setSize(pivoteJostick.width/2, pivoteJostick.height/2);
		pivoteJostick.onTouchUpInside += OnButtonLeftExit;
		pivoteJostick.onTouchDown += OnButtonLeftEnter;
		// The pivot starts 30 px right of and 30 px below the base's corner, since subtracting
		// from y moves down in this layout. On iPhone3g the offsets below shrink this to 15 px.
		Vector2 aux = (Vector2) botonJostick.position;
		aux.x = aux.x+30;
		aux.y = aux.y-30;
		if(plataforma == Pantalla.iPhone3g){
			aux.x = aux.x - 15;
			aux.y = aux.y + 15;
		}
		pivoteJostick.position = aux;
		// Saved as the rest point that Jostick and DibujarJostick offset from.
		originalPositionBaseJostick = aux;
		
		// This must run after botonJostick has its final size and position, because it converts
		// that position into touch coordinates.
		ConfigJostickStart();
		//Crear botón TURBO
		 botonTurbo = UIButton.create("boton_turbo.png","boton_turbo.png",0,0); 
		 if(plataforma == Pantalla.iPhone3g)botonTurbo.setSize(botonTurbo.width/2, botonTurbo.height/2);
		// Level 0 means the turbo is not bought. The button is dimmed to alpha 0.2 and gets only
		// OnButtonNoComprado, so it can never fire the turbo. A bought level wires the real press
		// handlers.
		if(TiendaConfig.GetInstance().nivelTurbo == 0){ 
			float alpha =0.2f;
			Color color = botonTurbo.color;
			color.a = alpha;
			botonTurbo.color = color;		
			botonTurbo.onTouchDown += OnButtonNoComprado;
		}
		
		else{
			botonTurbo.onTouchUpInside += OnButtonTurboExit;
			botonTurbo.onTouchDown += OnButtonTurboEnter;
		
		}
		botonTurbo.positionFromTopRight(0.58f,0.22f);
		
		//Crear botón ESCUDO
		botonEscudo = UIButton.create("boton_escudo.png","boton_escudo.png",0,0); 
		if(plataforma == Pantalla.iPhone3g)botonEscudo.setSize(botonEscudo.width/2, botonEscudo.height/2);
		if(TiendaConfig.GetInstance().nivelEscudo == 0){ 
			float alpha =0.2f;
			Color color = botonEscudo.color;
			color.a = alpha;
			botonEscudo.color = color;		
			botonEscudo.onTouchDown += OnButtonNoComprado;
		}
		
		else{
			botonEscudo.onTouchUpInside += OnButtonEscudoExit;
			botonEscudo.onTouchDown += OnButtonEscudoEnter;
		
		}
		botonEscudo.positionFromTopRight(0.58f,0.02f);
		
		// Re-creating these replaces any arrays set in the Inspector. Slot 0 holds the tens digit
		// and slot 1 the ones digit.
		cdNumerosTurbo = new UISprite[2];
		cdNumerosEscudo = new UISprite[2];
		// Requires game.planetas to have at least two entries; fewer gives a negative array size
		// and throws.
		planetasRadar = new UISprite[game.planetas.Length-descontarTierraSol];
		
		//Crear Radar
		baseRadar = UIButton.create("radar.png","radar.png",0,0); 
		if(plataforma == Pantalla.iPhone3g)baseRadar.setSize(baseRadar.width/2, baseRadar.height/2);
		// The radar base also acts as the pause button.
		baseRadar.onTouchDown += OnButtonPauseEnter;
		baseRadar.positionFromTopRight(0.025f,0.025f);
		tierraRadar = UI.firstToolkit.addSprite("tierra.png", 0,0,1);
		if(plataforma == Pantalla.iPhone3g)tierraRadar.setSize(tierraRadar.width/2, tierraRadar.height/2);
		// Puts the Earth icon in the middle of the radar base: shift right by half the width
		// difference and down by half the height difference. Example: a 200 px base and a 20 px
		// icon give an offset of 90 px each way.
		tierraRadar.position = baseRadar.position;
		Vector3 pos;
		pos = tierraRadar.position;
		pos.z = 1;
		tierraRadar.position = pos;
		pos = tierraRadar.position;
		pos.x = pos.x + (baseRadar.width/2 - tierraRadar.width/2);
		tierraRadar.position = pos;
		pos = tierraRadar.position;
		pos.y = pos.y -(baseRadar.height/2 - tierraRadar.height/2);
		tierraRadar.position = pos;
		// This centred point is Earth's rest position. Radar offsets from it, and PlanetasRadar
		// uses it as the radar centre for the other planets.
		posicionOriginalTierra = tierraRadar.position;
		solRadar = UI.firstToolkit.addSprite ("sol.png", 0,0,2);
		if(plataforma == Pantalla.iPhone3g)solRadar.setSize(solRadar.width/2, solRadar.height/2);
		solRadar.position = baseRadar.position;
		pos = solRadar.position;
		pos.x = pos.x + (baseRadar.width/2 - solRadar.width /2);
		solRadar.position = pos;
		pos = solRadar.position;
		pos.y = pos.y - (baseRadar.height/2 - solRadar.height /2);
		solRadar.position = pos;
		pos = solRadar.position;
		pos.z = 2;
		solRadar.position = pos;
		
		posicionOriginalSol = solRadar.position;
		
		naveRadar = UI.firstToolkit.addSprite ("flecha.png", 0,0,0);
		if(plataforma == Pantalla.iPhone3g)naveRadar.setSize(naveRadar.width/2, naveRadar.height/2);
		naveRadar.position = baseRadar.position; 
		pos = naveRadar.position;
		pos.x = pos.x + (baseRadar.width/2 - naveRadar.width /2);
		naveRadar.position = pos;
		pos = naveRadar.position;
		pos.y = pos.y - (baseRadar.height/2 - naveRadar.height /2);
		naveRadar.position = pos;
		pos = naveRadar.position;
		pos.z = 0;
		naveRadar.position = pos;
		// centerize makes the arrow rotate about its own middle when Radar sets its z angle.
		naveRadar.centerize();
		
		
		numerosDistancia = new UISprite[6];
		numerosDiamantes = new UISprite[6];
		
		//Crear sprite del diamante
		iconoDiamante = UI.firstToolkit.addSprite ("diamante.png",0,0,0);
		if(plataforma == Pantalla.iPhone3g){
			iconoDiamante.setSize(iconoDiamante.width/2, iconoDiamante.height/2);
			pos = iconoDiamante.position;
			pos.x = pos.x + 0.5f;
			iconoDiamante.position = pos;
		}
		// This replaces any x written above. The icon stays at x -1 until Diamantes first runs and
		// places it.
		pos = iconoDiamante.position;
		pos.x = -1;
		iconoDiamante.position = pos;

		//Crear sprites de los iconos de los ITEMS
		numerosItems = new UISprite[2];
		

		// The purchase hint is only created when at least one ability is unbought. That is also
		// the only case in which OnButtonNoComprado, which animates it, gets attached.
		if(TiendaConfig.GetInstance().nivelTurbo == 0 || TiendaConfig.GetInstance().nivelEscudo ==0){
			textoCompraHabilidades = UI.firstToolkit.addSprite ("mensaje_skill.png", 0, 0, 0);
			if(plataforma == Pantalla.iPhone3g)textoCompraHabilidades.setSize(textoCompraHabilidades.width/2, textoCompraHabilidades.height/2);
			// This reduces to botonEscudo.position.x. The hint's y is the shield's y plus half the
			// hint's height, minus 100, or minus 50 on iPhone3g.
			aux.x = botonTurbo.position.x +(botonEscudo.position.x - botonTurbo.position.x);
			aux.y = botonEscudo.position.y + textoCompraHabilidades.height/2 - 100;
			if(plataforma == Pantalla.iPhone3g)aux.y = aux.y + 50;
			textoCompraHabilidades.centerize();
			textoCompraHabilidades.position = aux;
			textoCompraHabilidades.hidden = true;
		}
		// Start items are offered only when PlayerConfig.GetTutorial() returns true and shop slot
		// 1 or 2 has a positive count.
		if(PlayerConfig.GetInstance().GetTutorial()){
			if(TiendaConfig.GetInstance().itemsComprados[1] >0 ||
					TiendaConfig.GetInstance().itemsComprados[2] >0)
					StartCoroutine(CrearItemsInicio());
		}
		
	}
	
	//Función UPDATE: Aquí llamo a todas las funciones que se ejecutan cada frame
	public virtual void Update () {
		// While paused, nothing in the HUD updates, including the joystick flag reset.
		if(GameManager.pause)return;
		// Starts a new coroutine each frame. It waits one frame and then clears the joystick flag
		// if no touch is held.
		StartCoroutine(DesactivarBotones());
		Jostick();
		Radar();
		ColdDownHabilidades();
		Distancia();
		Bonus();
	}
	/// <summary>
	/// Shows the current planet mission. It destroys the previous trio of sprites first, so
	/// repeated calls do not stack them. The header sprite depends on inicio, and the planet sprite
	/// name comes from datosMisionesPlanetas at the 1-based current mission number minus 1.
	/// </summary>
	public virtual IEnumerator MostrarMission(bool inicio){
		if(mainMission!=null){
			mainMission.destroy();
			discoverMission.destroy();
			planetMission.destroy();
			
		}
		if(inicio)mainMission = toolkitMisiones.addSprite("main_mission.png", 0,0,3);
		else mainMission = toolkitMisiones.addSprite("new_main_mission.png", 0,0,3);
		if(plataforma == Pantalla.iPhone3g)mainMission.setSize(mainMission.width/2, mainMission.height/2);
		mainMission.positionCenter();
		Vector3 pos = mainMission.position;
		// Raises the header two of its own heights above the screen centre.
		pos.y = pos.y + mainMission.height*2;
		mainMission.position = pos;
		mainMission.centerize();
		
		discoverMission = toolkitMisiones.addSprite("discover.png", 0,0,3);
		if(plataforma == Pantalla.iPhone3g)discoverMission.setSize(discoverMission.width/2, discoverMission.height/2);
		discoverMission.positionCenter();
		pos = discoverMission.position;
		pos.x = pos.x-mainMission.width/2.8f;
		discoverMission.position = pos;
		discoverMission.centerize();
			
		planetMission = toolkitMisiones.addSprite(MisionesConfig.GetInstance().datosMisionesPlanetas[MisionesConfig.GetInstance().GetNumMisionPlanetasActual()-1]+".png", 0,0,3);
		if(plataforma == Pantalla.iPhone3g){
			planetMission.setSize(planetMission.width/2, planetMission.height/2);
			// Halves the field in place, so the halved value carries over to later calls.
			margenMis = margenMis/2;
		}
		planetMission.centerize();		
		planetMission.position = discoverMission.position;
		pos = planetMission.position;
		pos.x = pos.x+discoverMission.width;
		planetMission.position = pos;
		
		pos = discoverMission.position;
		// Re-centres the discover and planet pair. Example: on a 960 px screen with widths 200 and
		// 100 and a margin of 20, x = 480 - 320/4 = 400. The planet sprite then follows at 400 +
		// 200.
		pos.x = Screen.width/2 -(discoverMission.width+planetMission.width+margenMis)/4;
		discoverMission.position = pos;
		pos = planetMission.position;
		pos.x = discoverMission.position.x+ discoverMission.width;
		planetMission.position = pos;
			
		mainMission.scaleFromTo(0.65f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1,1,1), Easing.Linear.easeIn);
		planetMission.scaleFromTo(0.65f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1,1,1), Easing.Linear.easeIn);
		discoverMission.scaleFromTo(0.65f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1,1,1), Easing.Linear.easeIn);
			
		// The three sprites grow from 1.5x to 1x over 0.65 s, stay for 1.7 s in total, then fade
		// over 3 s and are hidden once that fade ends.
		yield return new WaitForSeconds(1.7f);

		mainMission.alphaFromTo(3f, 1f,0, Easing.Linear.easeIn);
		StartCoroutine(Herramientas.RetardoHidden(mainMission, 3f));

		discoverMission.alphaFromTo(3f, 1f,0, Easing.Linear.easeIn);
		StartCoroutine(Herramientas.RetardoHidden(discoverMission, 3f));

		planetMission.alphaFromTo(3f, 1f,0, Easing.Linear.easeIn);
		StartCoroutine(Herramientas.RetardoHidden(planetMission, 3f));
		
	}
	/// <summary>
	/// Shows a wrong-planet message at most once per 10 seconds: it fades over 4.5 s while
	/// shrinking from 1.5x. It also points the mission arrow at planetas[current mission + 1], so
	/// mission 1 targets planetas[2], the first planet after the two radar fixtures.
	/// </summary>
	public virtual IEnumerator MostrarMissionPlanetaMal(){
		if(!mostrandose){
		mostrandose= true;
		mensajeMissionPlanetaMal = toolkitMisiones.addSprite("mision_incorrecta.png",0,0,3);
		if(plataforma == Pantalla.iPhone3g)mensajeMissionPlanetaMal.setSize(mensajeMissionPlanetaMal.width/2, mensajeMissionPlanetaMal.height/2);
		mensajeMissionPlanetaMal.positionCenter();
		mensajeMissionPlanetaMal.centerize();
		mensajeMissionPlanetaMal.alphaFromTo(4.5f, 1f,0, Easing.Linear.easeIn);
		mensajeMissionPlanetaMal.scaleFromTo(0.65f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1,1,1), Easing.Linear.easeIn);
		game.player.flechaMisiones.Iniciar(game.planetas[MisionesConfig.GetInstance().GetNumMisionPlanetasActual()+1]);
		yield return new WaitForSeconds(10);
		mostrandose = false;
		
		}
	}
	//Función que calcula la distancia y la muestra por pantalla
	public virtual void Distancia(){
		// Rebuilds the distance counter every frame from Player.distanciaTierra as a seven-entry
		// digit array.
		int[] distancia =  Herramientas.ConvertIntToArray(Player.distanciaTierra, 7);
		
		// Walks from the highest entry down to desrepciarNumeros. With the value 1, entries 6 to 1
		// fill slots 5 to 0 and entry 0 is never drawn.
		for(int i=distancia.Length-1;i>desrepciarNumeros-1;i--){
			if(numerosDistancia[i-desrepciarNumeros]!=null){
				numerosDistancia[i-desrepciarNumeros].hidden = true;
				numerosDistancia[i-desrepciarNumeros].destroy();
				numerosDistancia[i-desrepciarNumeros] = null;
			}
			// Herramientas.longitudUtilizadaArray is read right after the conversion above.
			// Example: if it is 3, entries 3 to 6 get "_" sprites and only entries 1 and 2 show
			// plain digits.
			if(Herramientas.longitudUtilizadaArray-1 < i)coletillaString = "_";
			else coletillaString = "";
			
			numerosDistancia[i-desrepciarNumeros] = UI.firstToolkit.addSprite (coletillaString+distancia[i]+".png",0,0,16);
			if(plataforma == Pantalla.iPhone3g){
				numerosDistancia[i-desrepciarNumeros].setSize(numerosDistancia[i-desrepciarNumeros].width/2, numerosDistancia[i-desrepciarNumeros].height/2);
				restaAjusteNums =-1;
			}
			// The highest entry is anchored at 2.5% from the top-left. Each lower entry is placed
			// to the right of the previous one by that sprite's width plus restaAjusteNums, so
			// slot 0 ends up rightmost.
			if(i == distancia.Length-desrepciarNumeros)numerosDistancia[i-desrepciarNumeros].positionFromTopLeft(0.025f,0.025f);
			
			else {
				numerosDistancia[i-desrepciarNumeros].position = numerosDistancia[i-desrepciarNumeros+1].position;
				Vector3 pos = numerosDistancia[i-desrepciarNumeros].position;
				pos.x = pos.x 
				+ (numerosDistancia[i-desrepciarNumeros+1].width + restaAjusteNums) ;
				numerosDistancia[i-desrepciarNumeros].position = pos;
			}
		}
	}
	//Función encargada de mostrar el tiempo y el multiplicador cuando se coge uno de los bonus.
	public virtual void Bonus(){
		// Only one timed bonus is shown, checked in the order diamonds, magnet, immaterial, star.
		// The first two last 20 s and the last two 10 s. Every branch ends the bonus through the
		// player, frees its three sprites and calls game.ResetBonusDiamantes.
		Vector3 pos;
		if(game.player.itemBonusDiamantes){
			tim = (int)(Time.time - game.player.tiempoItemBonusDiamante);
			// Remaining whole seconds. Example: picked up at Time.time 100, at 107.9 elapsed is 7
			// and tim is 13. At 120.5 tim is 0, and at 121.0 it is -1, so the bonus ends.
			tim = 20-tim ;
			if(tim < 0){
				game.player.DesactivarBonusDiamante();
				// These sprites are the ones created on the previous frame, while tim was still
				// zero or more.
				numerosItems[0].destroy();
				numerosItems[1].destroy();
				iconoItem.destroy();
				
				numerosItems[0] = null;
				numerosItems[1] = null;
				iconoItem = null;
				
				game.ResetBonusDiamantes();
			}
			else{
				// digitosTiempo[1] is drawn in the left slot and digitosTiempo[0] in the right slot.
				// Example: 17 is shown as the sprite for digitosTiempo[1] followed by the sprite for
				// digitosTiempo[0].
				digitosTiempo = Herramientas.ConvertIntToArray(tim,2);
				// Only slot 0 is null-checked because the two digits and the icon are always
				// created and destroyed together.
				if(numerosItems[0]!=null){
					numerosItems[0].destroy();
					numerosItems[1].destroy();
					iconoItem.destroy();
					numerosItems[0] = null;
					numerosItems[1] = null;
					iconoItem = null;
				}
				numerosItems[0] = UI.firstToolkit.addSprite (digitosTiempo[1]+".png",0,0,16);
				numerosItems[1] = UI.firstToolkit.addSprite (digitosTiempo[0]+".png",0,0,16);
				if(plataforma == Pantalla.iPhone3g){
					numerosItems[0].setSize(numerosItems[0].width/2, numerosItems[0].height/2);
					numerosItems[1].setSize(numerosItems[1].width/2, numerosItems[1].height/2);
				}
				// Both digits start at 2% from the top and halfway across. Slot 0 moves right by
				// its own width and slot 1 by both widths, so the tens digit sits left of the ones
				// digit.
				numerosItems[0].positionFromTopLeft(0.02f,0.5f);
				pos = numerosItems[0].position;
				pos.x = pos.x + numerosItems[0].width;
				numerosItems[0].position = pos;

				numerosItems[1].positionFromTopLeft(0.02f,0.5f);

				pos = numerosItems[1].position;
				pos.x = pos.x + 
				(numerosItems[0].width + numerosItems[1].width) ;
				numerosItems[1].position = pos;

				// The multiplier icon name follows AlgoritmosGeneracion.valoresBonus. The icon
				// sits half its width left of the anchor and a quarter of its height higher.
				iconoItem = UI.firstToolkit.addSprite ("bonus_x"+AlgoritmosGeneracion.valoresBonus+".png",0,0,16);
				if(plataforma == Pantalla.iPhone3g)iconoItem.setSize(iconoItem.width/2, iconoItem.height/2);
				iconoItem.positionFromTopLeft(0.02f,0.5f);
				
				pos = iconoItem.position;
				pos.x = pos.x - iconoItem.width/2;
				pos.y = pos.y + iconoItem.height/4;
				iconoItem.position = pos;

				
			}
		}
		else if(game.player.itemBonusIman){
			tim = (int)(Time.time - game.player.tiempoItemBonusIman);
			// Same countdown as the diamond branch: 20 seconds, magnet icon.
			tim = 20-tim ;
			if(tim < 0){
				game.player.DesactivarBonusIman();
				numerosItems[0].destroy();
				numerosItems[1].destroy();
				iconoItem.destroy();
				
				numerosItems[0] = null;
				numerosItems[1] = null;
				iconoItem = null;
				
				game.ResetBonusDiamantes();
			}
			else{
				digitosTiempo = Herramientas.ConvertIntToArray(tim,2);
				if(numerosItems[0]!=null){
					numerosItems[0].destroy();
					numerosItems[1].destroy();
					iconoItem.destroy();
					numerosItems[0] = null;
					numerosItems[1] = null;
					iconoItem = null;
				}
				numerosItems[0] = UI.firstToolkit.addSprite (digitosTiempo[1]+".png",0,0,16);
				numerosItems[1] = UI.firstToolkit.addSprite (digitosTiempo[0]+".png",0,0,16);
				if(plataforma == Pantalla.iPhone3g){
					numerosItems[0].setSize(numerosItems[0].width/2, numerosItems[0].height/2);
					numerosItems[1].setSize(numerosItems[1].width/2, numerosItems[1].height/2);
				}
				numerosItems[0].positionFromTopLeft(0.02f,0.5f);
				pos = numerosItems[0].position;
				pos.x = pos.x + numerosItems[0].width;
				numerosItems[0].position = pos;

				numerosItems[1].positionFromTopLeft(0.02f,0.5f);

				pos = numerosItems[1].position;
				pos.x = pos.x + 
				(numerosItems[0].width + numerosItems[1].width) ;
				numerosItems[1].position = pos;

				iconoItem = UI.firstToolkit.addSprite ("bonus_iman.png",0,0,16);
				if(plataforma == Pantalla.iPhone3g)iconoItem.setSize(iconoItem.width/2, iconoItem.height/2);
				iconoItem.positionFromTopLeft(0.02f,0.5f);

				pos = iconoItem.position;
				pos.x = pos.x - iconoItem.width/2;
				pos.y = pos.y + iconoItem.height/4;
				iconoItem.position = pos;

				
			}
		}
		
		else if(game.player.itemBonusInmaterial){
			tim = (int)(Time.time - game.player.tiempoItemBonusInmaterial);
			// The immaterial bonus counts down from 10 instead of 20.
			tim = 10-tim ;
			if(tim < 0){
				game.player.DesactivarBonusInmaterial();
				numerosItems[0].destroy();
				numerosItems[1].destroy();
				iconoItem.destroy();
				
				numerosItems[0] = null;
				numerosItems[1] = null;
				iconoItem = null;
				
				game.ResetBonusDiamantes();
			}
			else{
				digitosTiempo = Herramientas.ConvertIntToArray(tim,2);
				if(numerosItems[0]!=null){
					numerosItems[0].destroy();
					numerosItems[1].destroy();
					iconoItem.destroy();
					numerosItems[0] = null;
					numerosItems[1] = null;
					iconoItem = null;
				}
				numerosItems[0] = UI.firstToolkit.addSprite (digitosTiempo[1]+".png",0,0,16);
				numerosItems[1] = UI.firstToolkit.addSprite (digitosTiempo[0]+".png",0,0,16);
				if(plataforma == Pantalla.iPhone3g){
					numerosItems[0].setSize(numerosItems[0].width/2, numerosItems[0].height/2);
					numerosItems[1].setSize(numerosItems[1].width/2, numerosItems[1].height/2);
				}
				numerosItems[0].positionFromTopLeft(0.02f,0.5f);
				pos = numerosItems[0].position;
				pos.x = pos.x + numerosItems[0].width;
				numerosItems[0].position = pos;

				numerosItems[1].positionFromTopLeft(0.02f,0.5f);

				pos = numerosItems[1].position;
				pos.x = pos.x + 
				(numerosItems[0].width + numerosItems[1].width) ;
				numerosItems[1].position = pos;

				iconoItem = UI.firstToolkit.addSprite ("bonus_inmaterial.png",0,0,16);
				if(plataforma == Pantalla.iPhone3g)iconoItem.setSize(iconoItem.width/2, iconoItem.height/2);
				iconoItem.positionFromTopLeft(0.02f,0.5f);

				pos = iconoItem.position;
				pos.x = pos.x - iconoItem.width/2;
				pos.y = pos.y + iconoItem.height/4;
				iconoItem.position = pos;

				
			}
		}
		else if(game.player.itemBonusEstrella){
			tim = (int)(Time.time - game.player.tiempoItemBonusEstrella);
			// The star bonus also counts down from 10 seconds.
			tim = 10-tim ;
			if(tim < 0){
				game.player.DesactivarBonusEstrella();
				numerosItems[0].destroy();
				numerosItems[1].destroy();
				iconoItem.destroy();
				
				numerosItems[0] = null;
				numerosItems[1] = null;
				iconoItem = null;
				
				game.ResetBonusDiamantes();
			}
			else{
				digitosTiempo = Herramientas.ConvertIntToArray(tim,2);
				if(numerosItems[0]!=null){
					numerosItems[0].destroy();
					numerosItems[1].destroy();
					iconoItem.destroy();
					numerosItems[0] = null;
					numerosItems[1] = null;
					iconoItem = null;
				}
				numerosItems[0] = UI.firstToolkit.addSprite (digitosTiempo[1]+".png",0,0,16);
				numerosItems[1] = UI.firstToolkit.addSprite (digitosTiempo[0]+".png",0,0,16);
				if(plataforma == Pantalla.iPhone3g){
					numerosItems[0].setSize(numerosItems[0].width/2, numerosItems[0].height/2);
					numerosItems[1].setSize(numerosItems[1].width/2, numerosItems[1].height/2);
				}
				numerosItems[0].positionFromTopLeft(0.02f,0.5f);
				pos = numerosItems[0].position;
				pos.x = pos.x + numerosItems[0].width;
				numerosItems[0].position = pos;

				numerosItems[1].positionFromTopLeft(0.02f,0.5f);

				pos = numerosItems[1].position;
				pos.x = pos.x + 
				(numerosItems[0].width + numerosItems[1].width) ;
				numerosItems[1].position = pos;

				iconoItem = UI.firstToolkit.addSprite ("bonus_estrella.png",0,0,16);
				if(plataforma == Pantalla.iPhone3g)iconoItem.setSize(iconoItem.width/2, iconoItem.height/2);
				iconoItem.positionFromTopLeft(0.02f,0.5f);

				pos = iconoItem.position;
				pos.x = pos.x - iconoItem.width/2;
				pos.y = pos.y + iconoItem.height/4;
				iconoItem.position = pos;
				
			}
		}
		
	}
	/// <summary>
	/// Full-screen bonus banner. tipo 0 to 3 picks the sprite, and those are the only values that
	/// assign bonusPantalla before it is used. The game is held with PausarSinMenu for the 0.8 s
	/// show plus the 0.2 s fade, then the sprites are destroyed and the game resumes.
	/// </summary>
	public virtual IEnumerator MostrarBonusPantalla(int tipo){
		// A banner still animating from an earlier call has its scale animation stopped and is
		// destroyed before the new one is built.
		if(bonusPantalla!=null){
			animacion1.stop();
			bonusPantalla.destroy();
			bonusPantalla = null;
		}

		barraBonus = UI.firstToolkit.addSprite ("rayo_bonus.png",0,0,16);
		if(plataforma == Pantalla.iPhone3g)barraBonus.setSize(barraBonus.width, barraBonus.height/2);
		// Stretches the bar horizontally by Screen.width/100. Example: a 960 px screen gives a
		// scale of 9.6. It then slides in over 0.3 s from fully off the left edge to x 0 at
		// mid-height.
		barraBonus.localScale = new Vector2(Screen.width/100.0f,1.0f);
		barraBonus.positionFromTo(0.3f, new Vector3(-barraBonus.width*barraBonus.localScale.x, -(Screen.height/2 - barraBonus.height/2)), new Vector3(0,-(Screen.height/2 - barraBonus.height/2)), Easing.Linear.easeIn);
		if(tipo == 0)bonusPantalla = UI.firstToolkit.addSprite ("multiplicador_x"+AlgoritmosGeneracion.valoresBonus+".png",0,0,16);
		else if(tipo == 1)bonusPantalla = UI.firstToolkit.addSprite ("iman.png",0,0,16);
		else if(tipo == 2)bonusPantalla = UI.firstToolkit.addSprite ("inmaterial.png",0,0,16);
		else if(tipo == 3)bonusPantalla = UI.firstToolkit.addSprite ("estrella.png",0,0,16);
		if(plataforma == Pantalla.iPhone3g)bonusPantalla.setSize(bonusPantalla.width/2, bonusPantalla.height/2);
		bonusPantalla.positionCenter();
		
		Vector3 pos = bonusPantalla.position;
		pos.x = pos.x + bonusPantalla.width/2;
		bonusPantalla.position = pos;
		bonusPantalla.centerize();
		animacion1 = bonusPantalla.scaleFromTo(0.5f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1,1,1), Easing.Linear.easeIn);
		pos = bonusPantalla.position;
		// A z of -1 keeps the banner and the word sprite in front of the bar.
		pos.z = -1;
		bonusPantalla.position = pos;
		
		bonusTexto = UI.firstToolkit.addSprite ("bonus.png",0,0,16);
		if(plataforma == Pantalla.iPhone3g)bonusTexto.setSize(bonusTexto.width/2, bonusTexto.height/2);
		bonusTexto.positionCenter();
		pos = bonusTexto.position;
		pos.x = pos.x- bonusTexto.width/2;
		bonusTexto.position = pos;
		bonusTexto.centerize();
		bonusTexto.scaleFromTo(0.5f, new Vector3(2,2,2), new Vector3(1,1,1), Easing.Linear.easeIn);
		pos = bonusTexto.position;
		pos.z = -1;
		bonusTexto.position = pos;
		
		game.PausarSinMenu();
		yield return new WaitForSeconds(0.8f);
		
		bonusTexto.alphaFromTo(0.2f, 1f, 0, Easing.Linear.easeIn);
		barraBonus.alphaFromTo(0.2f, 1f, 0, Easing.Linear.easeIn);
		bonusPantalla.alphaFromTo(0.2f, 1f, 0, Easing.Linear.easeIn);
		yield return new WaitForSeconds(0.2f);

		bonusTexto.destroy();
		barraBonus.destroy();
		bonusPantalla.destroy();

		bonusTexto = null;
		barraBonus  = null;
		bonusPantalla = null;
		game.DespausarSinMenu();
		
	}
	//Función encargada de calcular los diamantes y mostrarlos por pantalla.
	public virtual void Diamantes(){
		// Same layout scheme as Distancia, but all six entries of the diamond count are drawn with
		// the "b" sprite variants, anchored 7% from the top. The highest entry is leftmost and
		// slot 0 rightmost.
		int[] diamante =  Herramientas.ConvertIntToArray(game.player.GetDiamantes(), 6);
		Vector3 pos;
		for(int i=diamante.Length-1;i>-1;i--){
			if(numerosDiamantes[i]!=null){
				numerosDiamantes[i].destroy();
				numerosDiamantes[i]=null;
			}
			if(Herramientas.longitudUtilizadaArray-1 < i)coletillaString = "_";
			else coletillaString = "";
			numerosDiamantes[i] = UI.firstToolkit.addSprite (coletillaString+diamante[i]+"b.png",0,0,16);
			if(plataforma == Pantalla.iPhone3g){
				numerosDiamantes[i].setSize(numerosDiamantes[i].width/2, numerosDiamantes[i].height/2);
				restaAjusteNums =-1;
			}
			if(i == diamante.Length-1)numerosDiamantes[i].positionFromTopLeft(0.07f,0.025f);
			
			else {
				numerosDiamantes[i].position = numerosDiamantes[i+1].position;
				pos = numerosDiamantes[i].position;
				pos.x = pos.x 
				+ (numerosDiamantes[i+1].width + restaAjusteNums) ;
				numerosDiamantes[i].position = pos;
			}
		}
		if(iconoDiamante.position.x == -1){//El -1 indica que el icono aún no se ha colocado junto a los números
			// This runs only once: the icon is placed at the rightmost digit, shifted by half its
			// width less 2 px and raised 3 px, after which its x is no longer -1.
			iconoDiamante.position = numerosDiamantes[0].position;
			pos = iconoDiamante.position;
			pos.x = pos.x + (iconoDiamante.width/2-2);

			pos.y = pos.y + 3;
			iconoDiamante.position = pos;
		}
	}
	
	//Función encargada de calcular el cold down de las habilidades y mostrarlos por pantalla.
	public virtual void ColdDownHabilidades(){
		// For each ability on cooldown, the two digit sprites are rebuilt every frame from the
		// whole seconds left. Once the ability is ready, its digits are removed.
		Vector3 pos;
		//ESCUDO
		if(!botonEscudoActivo){
			// aux holds the whole seconds of cooldown left. unidadesCD is its ones digit and
			// decenasCD its tens digit. Example: 14.7 s left gives 14, which is drawn as 1 and 4.
			aux = (int)(PlayerConfig.GetInstance().GetCDEscudo() - (Time.time - escudoActivoTiempo));
			
			unidadesCD = aux%10;
			aux /=10;
			decenasCD = aux;
			// The (int) cast truncates toward zero, so with less than one second left both digits
			// show 0.
			if(decenasCD<0)decenasCD =0;
		
			
			if(cdNumerosEscudo[0]!=null){
				cdNumerosEscudo[0].destroy();
				cdNumerosEscudo[0] = null;
			}
			
			cdNumerosEscudo[0] = UI.firstToolkit.addSprite (decenasCD+".png",0,0,16);
			if(plataforma == Pantalla.iPhone3g)cdNumerosEscudo[0].setSize(cdNumerosEscudo[0].width/2, cdNumerosEscudo[0].height/2);
			cdNumerosEscudo[0].position = botonEscudo.position;

			// The tens digit sits below the button's top by the button height / 1.45, less half
			// the digit height. Horizontally it is half a digit width left of centre and the ones
			// digit half a width right of it, both then moved 10 px left.
			pos = cdNumerosEscudo[0].position;
			pos.y = pos.y - 
			(botonEscudo.height/1.45f -  cdNumerosEscudo[0].height/2);
			
			pos.x = pos.x 
			+ (botonEscudo.width/2 -  cdNumerosEscudo[0].width  / 2 - constanteRestarIzquierda);
			cdNumerosEscudo[0].position = pos;
			
			if(cdNumerosEscudo[1]!=null){
				cdNumerosEscudo[1].destroy();
				cdNumerosEscudo[1] = null;
			}
			cdNumerosEscudo[1] = UI.firstToolkit.addSprite (unidadesCD+".png",0,0,16);
			if(plataforma == Pantalla.iPhone3g)cdNumerosEscudo[1].setSize(cdNumerosEscudo[1].width/2, cdNumerosEscudo[1].height/2);
			cdNumerosEscudo[1].position = botonEscudo.position;
			
			pos = cdNumerosEscudo[1].position;
			pos.y = pos.y - 
			(botonEscudo.height/1.45f -  cdNumerosEscudo[1].height/2);
			
			pos.x = pos.x 
			+ (botonEscudo.width/2  +  cdNumerosEscudo[1].width  / 2 - constanteRestarIzquierda);
			cdNumerosEscudo[1].position = pos;
		}
		else {
			// Ready state: free any digits left from the last cooldown frame.
			if(cdNumerosEscudo[0]!=null){
				cdNumerosEscudo[0].destroy();
				cdNumerosEscudo[0] = null;
			}
			if(cdNumerosEscudo[1]!=null){
				cdNumerosEscudo[1].destroy();
				cdNumerosEscudo[1] = null;
			}
		}
		
		//TURBO
		if(!botonTurboActivo){
			aux = (int)(PlayerConfig.GetInstance().GetCDTurbo() - (Time.time - turboActivoTiempo));
			
			unidadesCD = aux%10;
			aux /=10;
			decenasCD = aux;
			if(decenasCD<0)decenasCD =0;
			
	
			
			if(cdNumerosTurbo[0]!=null){
				cdNumerosTurbo[0].destroy();
				cdNumerosTurbo[0] = null;
			}
			
			cdNumerosTurbo[0] = UI.firstToolkit.addSprite (decenasCD+".png",0,0,16);
			if(plataforma == Pantalla.iPhone3g)cdNumerosTurbo[0].setSize(cdNumerosTurbo[0].width/2, cdNumerosTurbo[0].height/2);
			cdNumerosTurbo[0].position = botonTurbo.position;
			
			pos = cdNumerosTurbo[0].position;
			pos.y = pos.y - 
			(botonTurbo.height/1.45f -  cdNumerosTurbo[0].height/2);
			
			pos.x = pos.x 
			+ (botonTurbo.width/2 -  cdNumerosTurbo[0].width  / 2 - constanteRestarIzquierda);
			cdNumerosTurbo[0].position = pos;
			
			if(cdNumerosTurbo[1]!=null){
				cdNumerosTurbo[1].destroy();
				cdNumerosTurbo[1] = null;
			}
			
			cdNumerosTurbo[1] = UI.firstToolkit.addSprite (unidadesCD+".png",0,0,16);
			if(plataforma == Pantalla.iPhone3g)cdNumerosTurbo[1].setSize(cdNumerosTurbo[1].width/2, cdNumerosTurbo[1].height/2);
			cdNumerosTurbo[1].position = botonTurbo.position;
			
			pos = cdNumerosTurbo[1].position;
			pos.y = pos.y - 
			(botonTurbo.height/1.45f -  cdNumerosTurbo[1].height/2);
			
			pos.x = pos.x 
			+ (botonTurbo.width/2 +  cdNumerosTurbo[1].width  / 2 - constanteRestarIzquierda);
			cdNumerosTurbo[1].position = pos;
		}
		else {
			if(cdNumerosTurbo[0]!=null){
				cdNumerosTurbo[0].destroy();
				cdNumerosTurbo[0] = null;
			}
			if(cdNumerosTurbo[1]!=null){
				cdNumerosTurbo[1].destroy();
				cdNumerosTurbo[1] = null;
			}
		}
	}
	/// <summary>
	/// Converts the joystick base's HUD position into touch coordinates measured from the screen
	/// bottom. Example: a 640 px tall screen, a sprite y of -416 and a height of 160 give y = -416
	/// + 640 - 80 = 144.
	/// </summary>
	public virtual void ConfigJostickStart(){

		posicionRealBoton =botonJostick.position;
		posicionRealBoton.x = posicionRealBoton.x + botonJostick.width/2;
		posicionRealBoton.y = posicionRealBoton.y +(Screen.height - botonJostick.height/2);
	}
	public virtual void Jostick(){
	
		// Steering only reacts to a held touch that started at 400 or less on both axes. A touch
		// beginning elsewhere leaves the pivot at rest.
		if(input.pulsado  && !(input.posicionInicialTouch.x >400) && !(input.posicionInicialTouch.y >400 )){
			
			game.SetBoton(Botones.Jostick, true);
			if(!game.GetInvertirJostick())direccionJostick  = posicionRealBoton- input.posicionActualTouch;
			else direccionJostick  = input.posicionActualTouch - posicionRealBoton;
			direccionJostickGUI = direccionJostick;
			alejadoJostickCenter = direccionJostick.magnitude;
			
			direccionJostick = direccionJostick.normalized;
			// Negating both components turns centre-minus-touch into the direction from the centre
			// toward the touch. The inverted option ends up pointing the opposite way.
			direccionJostick.y  = -direccionJostick.y;
			direccionJostick.x  = -direccionJostick.x;
			anguloJostick =  Vector3.Angle (vectorDireccion, direccionJostick);
			dir = Vector3.Cross (vectorDireccion, direccionJostick);
			dir = dir.normalized;
			// Vector3.Angle gives 0 to 180, and the z of Cross((0,1),d) equals -d.x. So a push
			// right gives -90 and a push left gives +90. Straight up or down gives a zero cross
			// product, so the angle becomes 0.
			anguloJostick *=dir.z;
			
			DibujarJostick();

		}
		else {
			pivoteJostick.position = originalPositionBaseJostick;
		}
	
	}
	
	/// <summary>
	/// The pivot moves at most 30 px from rest. A touch 90 px or more from the centre uses the full
	/// 30, and closer touches scale linearly: 45 px away gives 15 px.
	/// </summary>
	public virtual void DibujarJostick(){
		if(alejadoJostickCenter > 90){
			pivoteJostick.position = originalPositionBaseJostick +direccionJostick*30;
		}
		else{
			pivoteJostick.position = originalPositionBaseJostick +direccionJostick*(alejadoJostickCenter*30/90);
		}
	}
	
	/// <summary>
	/// Rotates the radar arrow to the player's z angle. It then places Earth (planetas[0]) and the
	/// Sun (planetas[1]) in their direction from the player, at factorPorcentaje times
	/// distance/1920. Anything 1920 or more away sits at the full radius: Earth 960 units away is
	/// drawn 50 px out, or 25 on iPhone3g.
	/// </summary>
	public virtual void Radar(){
		
		//Calculo del angulo que tiene la nave
		float anguloNave = game.player.transform.eulerAngles.z;
		Vector3 angulos = naveRadar.eulerAngles;
		angulos.z = anguloNave;
		naveRadar.eulerAngles = angulos;
	
		//Calculo de la posición de la tierra en relación a la nave.
		
		auxPosicion = (Vector2) (game.player.transform.position - game.planetas[0].transform.position);
		auxDistancia = auxPosicion.magnitude;
		auxPosicion =auxPosicion.normalized;
		auxPosicion.y  = -auxPosicion.y;
		auxPosicion.x  = -auxPosicion.x;
		if(auxDistancia >= 1920){
			
			tierraRadar.position = posicionOriginalTierra+ auxPosicion*factorPorcentaje;
	
		}
		
	
		else tierraRadar.position = posicionOriginalTierra +auxPosicion*(auxDistancia*factorPorcentaje/1920);
		
		//Calculo de la posición del sol en relación a la nave.
		
		auxPosicion = (Vector2) (game.player.transform.position - game.planetas[1].transform.position);
		auxDistancia = auxPosicion.magnitude;
		auxPosicion =auxPosicion.normalized;
		auxPosicion.y  = -auxPosicion.y;
		auxPosicion.x  = -auxPosicion.x;
		if(auxDistancia >= 1920){
			
			solRadar.position = posicionOriginalSol+ auxPosicion*factorPorcentaje;
	
		}
		
	
		else solRadar.position =posicionOriginalSol +auxPosicion*(auxDistancia*factorPorcentaje/1920);

		PlanetasRadar();
	}
	/// <summary>
	/// Shows planets from index 2 on that lie within PlayerConfig's radar range, using the same
	/// 1920-unit scale measured from Earth's rest point. A planet's sprite is destroyed as soon as
	/// it leaves the range. ind is a field, so it keeps its last value after the loop.
	/// </summary>
	public virtual void PlanetasRadar(){
		for(ind=descontarTierraSol; ind<game.planetas.Length; ind++){
			
			auxPosicion = (Vector2) (game.player.transform.position - game.planetas[ind].transform.position);
			auxDistancia = auxPosicion.magnitude;
			if(auxDistancia <= PlayerConfig.GetInstance().GetAmplitudRadar()){
				auxPosicion =auxPosicion.normalized;
				auxPosicion.y  = -auxPosicion.y;
				auxPosicion.x  = -auxPosicion.x;
				// The discovered or unknown sprite is chosen only when the sprite is created.
				// Destroying it, as EliminarPlanetaRadar does, makes the next frame look the name
				// up again.
				if(planetasRadar[ind-descontarTierraSol] == null){
					if(PlayerConfig.GetInstance().GetPlanetaDescubierto(ind))
						planetasRadar[ind-descontarTierraSol] = UI.firstToolkit.addSprite(PlayerConfig.GetInstance().GetNombrePlanetaDescubierto(ind)+".png", 0,0,3);
					else planetasRadar[ind-descontarTierraSol] = UI.firstToolkit.addSprite("desconocido.png", 0,0,3);
					if(plataforma == Pantalla.iPhone3g)planetasRadar[ind-descontarTierraSol].setSize(planetasRadar[ind-descontarTierraSol].width/2, planetasRadar[ind-descontarTierraSol].height/2);
				}
				
				if(auxDistancia >= 1920){
	
				planetasRadar[ind-descontarTierraSol].position = posicionOriginalTierra+ auxPosicion*factorPorcentaje;
				}
				else planetasRadar[ind-descontarTierraSol].position = posicionOriginalTierra +auxPosicion*(auxDistancia*factorPorcentaje/1920);
				Vector3 pos = planetasRadar[ind-descontarTierraSol].position;
				pos.z = 1;
				planetasRadar[ind-descontarTierraSol].position = pos;
			}
			else if(planetasRadar[ind-descontarTierraSol] != null){ 
				planetasRadar[ind-descontarTierraSol].destroy();
				planetasRadar[ind-descontarTierraSol] = null;
				
			}
				
		}
		
	}
	
	/// <summary>
	/// Mission-complete pop-up. tipo 1, 2 and 3 select planet, distance or diamonds, and the sprite
	/// index is that category's current mission number minus 1: planet mission 3 shows
	/// "mision_planeta_2.png". The game is held for 0.3 + 0.6 + 0.6 = 1.5 s.
	/// </summary>
	public virtual IEnumerator MisionConseguida(int tipo){
		string strTipo = null;
		int indiceMision = 0;
		Vector3 pos;
		switch (tipo){
		case  1:
			strTipo ="planeta";
			indiceMision = MisionesConfig.GetInstance().GetNumMisionPlanetasActual()-1;
			break;
		case 2:
			strTipo ="distancia";
			indiceMision = MisionesConfig.GetInstance().GetNumMisionDistanciaActual()-1;
			break;
		case 3:
			strTipo ="diamantes";
			indiceMision = MisionesConfig.GetInstance().GetNumMisionDiamantesActual()-1;
			break;
		}
		
			// The header is created once and reused. When it already exists, the previous detail
			// sprite is destroyed instead.
			if(misionCabecera!=null){
				misionPlaneta.destroy();
				misionPlaneta = null;
			}
			else {
				misionCabecera = toolkitMisiones.addSprite("mision_cabezera.png",0,0,3);
				if(plataforma == Pantalla.iPhone3g)misionCabecera.setSize(misionCabecera.width/2, misionCabecera.height/2);
				misionCabecera.positionCenter();
				pos = misionCabecera.position;
				pos.y = pos.y + misionCabecera.height;
				misionCabecera.position = pos;
				misionCabecera.centerize();
			}
			audio2Camera.PlayOneShot(game.audios[7]);
			game.PausarSinMenu();
			misionCabecera.hidden = false;
			misionCabecera.scaleFromTo(0.65f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1,1,1), Easing.Linear.easeIn);
			misionCabecera.alphaFromTo(3f, 1f,0, Easing.Linear.easeIn);
			StartCoroutine(Herramientas.RetardoHidden(misionCabecera, 2f));
		
			yield return new WaitForSeconds(0.3f);
			
			misionPlaneta = toolkitMisiones.addSprite("mision_"+strTipo+"_"+indiceMision+".png",0,0,3);
			if(plataforma == Pantalla.iPhone3g)misionPlaneta.setSize(misionPlaneta.width/2, misionPlaneta.height/2);
			misionPlaneta.positionCenter();
			misionPlaneta.centerize();
			pos = misionPlaneta.position;
			pos.y = pos.y - (misionPlaneta.height - misionCabecera.height);
			misionPlaneta.position = pos;
			misionPlaneta.scaleFromTo(0.65f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1,1,1), Easing.Linear.easeIn);
			yield return new WaitForSeconds(0.6f);
			misionPlaneta.alphaFromTo(2.2f, 1f,0, Easing.Linear.easeIn);
			yield return new WaitForSeconds(0.6f);
			game.DespausarSinMenu();
			
			// For a planet mission with planet missions still open, the all-done flag is set when
			// the current number equals maxMisionesPlanetas. Three seconds later the next mission
			// is announced and the arrow retargeted.
			if(tipo ==1 && !MisionesConfig.GetInstance().TodasMisionesPlanetasCompletadas()){
				if(MisionesConfig.GetInstance() != null && MisionesConfig.maxMisionesPlanetas == MisionesConfig.GetInstance().GetNumMisionPlanetasActual())MisionesConfig.GetInstance().SetMisionesTerminadas(true);
				yield return new WaitForSeconds(3);
				audio2Camera.PlayOneShot(game.audios[11]);
				StartCoroutine(MostrarMission(false));
				game.player.flechaMisiones.Iniciar(game.planetas[MisionesConfig.GetInstance().GetNumMisionPlanetasActual()+1]);
			}
			
	}
	
	//Función encargada de mostrar el pop-up cuando se descubre un planeta.	
	public virtual IEnumerator MensajePlanetaDescubierto(String strPlaneta){
			// Planet-discovered pop-up. It shares misionCabecera and misionPlaneta with
			// MisionConseguida and holds the game for 0.3 + 0.7 s. The sound plays through
			// Camera.main.audio rather than audio2Camera.
			Vector3 pos;
			// When a detail sprite exists, the existing header is reused; otherwise a new header
			// is built and placed one of its heights above centre.
			if(misionPlaneta!=null)misionPlaneta.destroy();
			else{
				misionCabecera = toolkitMisiones.addSprite("mision_cabezera.png",0,0,3);
				if(plataforma == Pantalla.iPhone3g)misionCabecera.setSize(misionCabecera.width/2, misionCabecera.height/2);
				misionCabecera.positionCenter();
				pos = misionCabecera.position;
				pos.y = pos.y + misionCabecera.height;
				misionCabecera.position = pos;
				misionCabecera.centerize();
			}
			Camera.main.audio.PlayOneShot(game.audios[7]);
			game.PausarSinMenu();
			misionCabecera.scaleFromTo(0.65f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1,1,1), Easing.Linear.easeIn);
			misionCabecera.alphaFromTo(2f, 1f,0, Easing.Linear.easeIn);
			yield return new WaitForSeconds(0.3f);
			
			misionPlaneta = toolkitMisiones.addSprite("mision_"+strPlaneta+".png",0,0,3);
			if(plataforma == Pantalla.iPhone3g)misionPlaneta.setSize(misionPlaneta.width/2, misionPlaneta.height/2);
			misionPlaneta.positionCenter();
			misionPlaneta.centerize();
			pos = misionPlaneta.position;
			pos.y = pos.y - (misionPlaneta.height - misionCabecera.height);
			misionPlaneta.position = pos;
			misionPlaneta.scaleFromTo(0.65f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1,1,1), Easing.Linear.easeIn);
			misionPlaneta.alphaFromTo(2f, 1f,0, Easing.Linear.easeIn);
			yield return new WaitForSeconds(0.7f);
			game.DespausarSinMenu();		
		
	}
	
	//Función encargada de mostrar los meteoritos en pantalla centrada.
	public virtual void RadarCentradoMeteoritos(){
		// Screen-centred meteorite radar: each live meteorite between 400 and 1520 units away is
		// drawn 150 px from the screen centre in its direction. Outside that band, or once the
		// factory slot is empty, its sprite is removed.
		GameObject auxMeteorito = null;
		bool nuevo = false;
		for(int j=0;j<meteoritoRadar.Length;j++){
		auxMeteorito = factoriaMeteoritos.Get(j);
			if(auxMeteorito!=null){
				nuevo = false;
				if(meteoritoRadar[j]==null){
					nuevo = true;
					meteoritoRadar[j] = UI.firstToolkit.addSprite("objeto_radar.png",1, 0,0);
					if(plataforma == Pantalla.iPhone3g)meteoritoRadar[j].setSize(meteoritoRadar[j].width/2, meteoritoRadar[j].height/2);
					
					meteoritoRadar[j].position =Vector3.zero;
					Vector3 pos = meteoritoRadar[j].position;
					pos.x = pos.x + 
					(Screen.width/2 - meteoritoRadar[j].width/2);
					pos.y = pos.y +
					-(Screen.height/2 -  meteoritoRadar[j].height/2);
					meteoritoRadar[j].position = pos;
					originalPositionMeteoro = meteoritoRadar[j].position;
					
				}
				auxPosicion = (Vector2) (game.player.transform.position - auxMeteorito.transform.position);
				auxDistancia = auxPosicion.magnitude;
				auxPosicion =auxPosicion.normalized;
				auxPosicion.y  = -auxPosicion.y;
				auxPosicion.x  = -auxPosicion.x;
				if(auxDistancia >= 400 && auxDistancia <=1520){
					meteoritoRadar[j].position = originalPositionMeteoro + (Vector3)(auxPosicion*150);
					
				}
				else{
	
					meteoritoRadar[j].destroy();
					meteoritoRadar[j] = null;
				}
			}else if(meteoritoRadar[j]!=null){
				meteoritoRadar[j].destroy();
				meteoritoRadar[j] = null;

			}
		}
		
	}
	//Función encargada de calcular la posición de los meteoritos en relación al player.
	public virtual void RadarMeteoritos(){
		// Radar-base meteorite view: a meteorite under 960 units away is drawn at distance*100/960
		// px from the radar centre, so 480 units gives 50 px.
		GameObject auxMeteorito = null;
		bool nuevo = false;
		for(int j=0;j<meteoritoRadar.Length;j++){
		auxMeteorito = factoriaMeteoritos.Get(j);
			if(auxMeteorito!=null)
			{
				nuevo = false;
				if(meteoritoRadar[j]==null){
					nuevo = true;
					meteoritoRadar[j] = UI.firstToolkit.addSprite("objeto_radar.png",1, 0,0);
					meteoritoRadar[j].position = baseRadar.position;
					Vector3 pos = meteoritoRadar[j].position;
					//x
					pos.x = pos.x + 
					(baseRadar.width/2 - meteoritoRadar[j].width/2);
					//y
					pos.y = pos.y -
					(baseRadar.height/2 - meteoritoRadar[j].height/2);
					meteoritoRadar[j].position = pos;
					originalPositionMeteoro = meteoritoRadar[j].position;
					
				}
				auxPosicion = (Vector2) (game.player.transform.position - auxMeteorito.transform.position);
				auxDistancia = auxPosicion.magnitude;
				auxPosicion =auxPosicion.normalized;
				auxPosicion.y  = -auxPosicion.y;
				auxPosicion.x  = -auxPosicion.x;
				if(auxDistancia <960){
					meteoritoRadar[j].position = originalPositionMeteoro + (Vector3)(auxPosicion*(auxDistancia*100/960));
					
				}
				else{
					// nuevo is true only when the marker was created this frame. So only
					// meteorites that had already been tracked inside 960 units are destroyed when
					// they pass it. One first seen beyond 960 only loses its marker.
					if(!nuevo){
						Destroy(auxMeteorito);
					}
					meteoritoRadar[j].destroy();
					meteoritoRadar[j] = null;
				}
			}else if(meteoritoRadar[j]!=null){
				meteoritoRadar[j].destroy();
				meteoritoRadar[j] = null;
				
			}
		}
	}
	/// <summary>
	/// Waits one frame first. Any index above 1 also triggers the planet mission pop-up. Indices 0
	/// and 1 (Earth and Sun) have no slot, so the bounds check skips them.
	/// </summary>
	public virtual IEnumerator EliminarPlanetaRadar(int i){
		yield return null;
		if(i>1)StartCoroutine(MisionConseguida(1));
		if(i-descontarTierraSol >=0 && planetasRadar[i-descontarTierraSol]!=null){
			planetasRadar[i-descontarTierraSol].destroy();
			planetasRadar[i-descontarTierraSol] = null;
		}
	}
	
	/// <summary>
	/// First tutorial screen: the character fades in at bottom-right and the speech bubble slides
	/// in. The monitor shows the logo and a blinking caption, and 0.5 s later a green arrow
	/// appears. Both the monitor and the arrow advance through CambiarZonaTutorial.
	/// </summary>
	public virtual IEnumerator TutorialPantalla1(UIToolkit toolkitTutorial){
		
		this.toolkitTutorial = toolkitTutorial;
		Vector3 pos;
		//conserje
			conserje = toolkitTutorial.addSprite("viejo.png", 1,0,0);
			if(plataforma == Pantalla.iPhone3g)conserje.setSize(conserje.width/2, conserje.height/2);
			conserje.positionFromBottomRight(0,0);
			conserje.alphaFromTo(0.3f, 0, 1, Easing.Linear.easeIn);
		//mensaje conserje
			mensajeConserje = toolkitTutorial.addSprite("bocadillo.png", 1,0,0);
			if(plataforma == Pantalla.iPhone3g)mensajeConserje.setSize(mensajeConserje.width/2, mensajeConserje.height/2);
			mensajeConserje.centerize();
			// Starts the bubble half its width past the right edge, at the bottom plus 20 px (10
			// on iPhone3g). It then slides to x Screen.width/2 over 0.6 s.
			Vector3 aux = new Vector2((Screen.width+mensajeConserje.width/2),-Screen.height+mensajeConserje.height/2);
			aux.y = aux.y +20;
			if(plataforma == Pantalla.iPhone3g)aux.y = aux.y -10;
			mensajeConserje.position = aux;
			aux.x = Screen.width/2;
			mensajeConserje.positionTo(0.6f, aux, Easing.Linear.easeIn);
		//monitor
			monitor = UIButton.create(toolkitTutorial,"monitor_pantalla.png","monitor_pantalla.png",0,0); 
			monitor.onTouchDown += CambiarZonaTutorial;
			if(plataforma == Pantalla.iPhone3g)monitor.setSize(monitor.width/2, monitor.height/2);
			monitor.positionCenter();
			pos = monitor.position;
			pos.x = pos.x -5;
			monitor.position = pos;
			
		//texto monitor
			mensajeMonitor1 = toolkitTutorial.addSprite("logo.png", 1,0,0);
			mensajeMonitor1.alphaFromTo(2f, 0, 1, Easing.Linear.easeIn);
			mensajeMonitor1.positionCenter();
			pos = mensajeMonitor1.position;
			pos.y = pos.y + 30;
			pos.x = pos.x- 5;
			mensajeMonitor1.position = pos;
			if(plataforma == Pantalla.iPhone3g){
				mensajeMonitor1.setSize(mensajeMonitor1.width/2, mensajeMonitor1.height/2);
				mensajeMonitor1.positionCenter();
				pos = mensajeMonitor1.position;
				pos.x = pos.x- 2.5f;	
				pos.y = pos.y+ 15f;	
				mensajeMonitor1.position = pos;
			}
			mensajeMonitor1Tutorial= toolkitTutorial.addSprite("tutorial_texto.png", 1,0,0);
			Color color = mensajeMonitor1Tutorial.color;
			color.a = 0;
			mensajeMonitor1Tutorial.color = color;
			// Starts the blink loop: fade in to 1, then TextoTutorialParpadeo1 and 2 alternate
			// between 0.2 and 1 every 0.5 s until zonaTutorial changes.
			animTuto = mensajeMonitor1Tutorial.alphaTo(0.5f, 1, Easing.Linear.easeIn);
			animTuto.onComplete = new Action(TextoTutorialParpadeo1);
			
			if(plataforma == Pantalla.iPhone3g){
				mensajeMonitor1Tutorial.setSize(mensajeMonitor1Tutorial.width/2, mensajeMonitor1Tutorial.height/2);
				
				pos = mensajeMonitor1.position;
				pos.y = pos.y - 15;	
				mensajeMonitor1.position = pos;
				   
			}
			mensajeMonitor1Tutorial.positionCenter();
			pos = mensajeMonitor1Tutorial.position;
			pos.y = pos.y -120;
			mensajeMonitor1Tutorial.position = pos;
			yield return new WaitForSeconds(0.5f);
			
		//flecha avanzar
			flechaAvanzar = UIButton.create(toolkitTutorial,"flecha_verde.png","flecha_verde.png",0,0);
			flechaAvanzar.onTouchDown += CambiarZonaTutorial;
			flechaAvanzar.centerize();
			// The arrow's centre goes 10 px past the monitor's right edge and half the monitor's
			// height below its top.
			aux = monitor.position;
			aux.x = aux.x + (monitor.width + 10);
			aux.y = aux.y - monitor.height/2;
			if(plataforma == Pantalla.iPhone3g){
				flechaAvanzar.setSize(flechaAvanzar.width/2, flechaAvanzar.height/2);
				aux.x = aux.x - 5;
			}
			flechaAvanzar.position = aux;
		
	}
	
	/// <summary>
	/// Half of the blink cycle: fades the caption down to 0.2 and hands off to
	/// TextoTutorialParpadeo2. Both halves stop once the tutorial leaves screen 1.
	/// </summary>
	public virtual void TextoTutorialParpadeo1(){
		if(zonaTutorial !=1)return;
		animTuto = mensajeMonitor1Tutorial.alphaTo(0.5f, 0.2f, Easing.Linear.easeIn);
		animTuto.onComplete = new Action(TextoTutorialParpadeo2);
	}
	public virtual void TextoTutorialParpadeo2(){
		if(zonaTutorial !=1)return;
		animTuto = mensajeMonitor1Tutorial.alphaTo(0.5f, 1, Easing.Linear.easeIn);
		animTuto.onComplete = new Action(TextoTutorialParpadeo1);
	}
	
	/// <summary>
	/// Button handler for both the monitor and the arrow. The guard ignores taps until the running
	/// transition has cleared it.
	/// </summary>
	public virtual void CambiarZonaTutorial(UIButton sender){
		if(pulsadoZonaTutorial)return;
		pulsadoZonaTutorial =true;
		StartCoroutine(SwitchCambiarZonaTutorial());
	}
	/// <summary>
	/// Second screen. The monitor is re-created, so its handler is re-attached. It is temporarily
	/// moved 65 px right and 65 px down, and every caption is placed relative to that point; the
	/// final lines move it back. On iPhone3g, each block also nudges the sprite placed by the block
	/// before it.
	/// </summary>
	public virtual void TutorialPantalla2(){
		Vector3 aux;
		Vector3 pos;
		
		monitor.destroy();
		monitor = UIButton.create(toolkitTutorial,"monitor_pantalla.png","monitor_pantalla.png",0,0); 
		if(plataforma == Pantalla.iPhone3g)monitor.setSize(monitor.width/2, monitor.height/2);
		monitor.positionCenter();
		pos = monitor.position;
		pos.x = pos.x -5;
		monitor.position = pos;
		monitor.onTouchDown += CambiarZonaTutorial;
		pos = monitor.position;
		pos.x = pos.x + 65;
		
		pos.y = pos.y-65;
		monitor.position = pos;
		
			//DIAMANTES
		mensajeMonitor1 = toolkitTutorial.addSprite("puntuacion.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor1.setSize(mensajeMonitor1.width/2, mensajeMonitor1.height/2);
			pos = monitor.position;
			pos.x = pos.x + 2.5f;
			monitor.position = pos;
		}
		aux = monitor.position;
		aux.y = aux.y-15;
		aux.x = aux.x + 20;
		mensajeMonitor1.position = aux;
		mensajeMonitor1.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);
		
		mensajeMonitor2Tutorial = toolkitTutorial.addSprite("tierra.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor2Tutorial.setSize(mensajeMonitor2Tutorial.width/2, mensajeMonitor2Tutorial.height/2);
			pos = mensajeMonitor1.position;
			pos.x = pos.x-10;
			pos.y = pos.y+7.5f;
			mensajeMonitor1.position = pos;
		}
		aux = mensajeMonitor1.position;
		aux.y = aux.y-60;
		aux.x = aux.x + 380;
		mensajeMonitor2Tutorial.position = aux;
		mensajeMonitor2Tutorial.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);

		mensajeMonitor1Tutorial = toolkitTutorial.addSprite("nave_tutorial.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor1Tutorial.setSize(mensajeMonitor1Tutorial.width/2, mensajeMonitor1Tutorial.height/2);
			pos = mensajeMonitor2Tutorial.position;
			pos.x = pos.x-190;
			pos.y = pos.y+30;
			mensajeMonitor2Tutorial.position = pos;
		}
		aux = mensajeMonitor1.position;
		aux.y = aux.y-145;
		aux.x = aux.x + 135;
		mensajeMonitor1Tutorial.position = aux;
		Vector3 angulos = mensajeMonitor1Tutorial.eulerAngles;
		// The ship picture is turned 90 degrees on the monitor.
		angulos.z = 90;
		mensajeMonitor1Tutorial.eulerAngles = angulos;
		

		mensajeMonitor1Tutorial.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);
		
		
		mensajeMonitor5Tutorial = toolkitTutorial.addSprite("texto_distancia.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor5Tutorial.setSize(mensajeMonitor5Tutorial.width/2, mensajeMonitor5Tutorial.height/2);
			pos = mensajeMonitor1Tutorial.position;
			pos.x = pos.x-67.5f;
			pos.y = pos.y+72.5f;
			mensajeMonitor1Tutorial.position = pos;
		}
		aux = mensajeMonitor1.position;
		aux.y = aux.y-65;
		aux.x = aux.x + 245;
		mensajeMonitor5Tutorial.position = aux;
		mensajeMonitor5Tutorial.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);
			
		mensajeMonitor3Tutorial = toolkitTutorial.addSprite("forma_1.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor3Tutorial.setSize(mensajeMonitor3Tutorial.width/2, mensajeMonitor3Tutorial.height/2);
			pos = mensajeMonitor5Tutorial.position;
			pos.x = pos.x-122.5f;
			pos.y = pos.y+32.5f;
			mensajeMonitor5Tutorial.position = pos;
		}
		aux = mensajeMonitor1.position;
		aux.y = aux.y-60;
		aux.x = aux.x + 50;
		mensajeMonitor3Tutorial.position = aux;
		mensajeMonitor3Tutorial.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);
		

		mensajeMonitor4Tutorial = toolkitTutorial.addSprite("texto_diamantes.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor4Tutorial.setSize(mensajeMonitor4Tutorial.width/2, mensajeMonitor4Tutorial.height/2);
			pos = mensajeMonitor3Tutorial.position;
			pos.x = pos.x-25f;
			pos.y = pos.y+30f;
			mensajeMonitor3Tutorial.position = pos;
		}
		aux = mensajeMonitor3Tutorial.position;
		// The diamonds caption sits 10 px right of the shape sprite and is lowered by the shape's
		// height minus half its own height.
		aux.y = aux.y-(mensajeMonitor3Tutorial.height - mensajeMonitor4Tutorial.height/2);
		aux.x = aux.x + (mensajeMonitor3Tutorial.width + 10);
		mensajeMonitor4Tutorial.position = aux;
		mensajeMonitor4Tutorial.alphaFromTo(1, 0 , 1, Easing.Linear.easeIn);
		

		pos = monitor.position;
		pos.x = pos.x - 65;
		
		pos.y = pos.y + 65;
		monitor.position = pos;
	}
	/// <summary>
	/// Third screen, built with the same temporary 65 px monitor shift as the second. The turbo,
	/// shield and radar icons each get a centred caption 10 px above and half the icon's width to
	/// its right. The skill caption goes 70 px above the radar caption.
	/// </summary>
	public virtual void TutorialPantalla3(){
		Vector3 aux;
		Vector3 pos;
		
		monitor.destroy();
		monitor = UIButton.create(toolkitTutorial,"monitor_pantalla.png","monitor_pantalla.png",0,0); 
		if(plataforma == Pantalla.iPhone3g)monitor.setSize(monitor.width/2, monitor.height/2);
		monitor.positionCenter();
		pos = monitor.position;
		pos.x = pos.x -5;
		monitor.position = pos;
		monitor.onTouchDown += CambiarZonaTutorial;
		pos = monitor.position;
		pos.x = pos.x + 65;
		
		pos.y = pos.y-65;
		monitor.position = pos;
		
			//TURBO
		mensajeMonitor1 = toolkitTutorial.addSprite("turbo.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor1.setSize(mensajeMonitor1.width/2, mensajeMonitor1.height/2);
			pos = monitor.position;
			pos.x = pos.x + 2.5f;
			monitor.position = pos;
		}
		aux = monitor.position;
		aux.y = aux.y-50;
		aux.x = aux.x + 60;
		mensajeMonitor1.position = aux;
		mensajeMonitor1.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);
		
		mensajeMonitor2Tutorial = toolkitTutorial.addSprite("escudo.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor2Tutorial.setSize(mensajeMonitor2Tutorial.width/2, mensajeMonitor2Tutorial.height/2);
			pos = mensajeMonitor1.position;
			pos.x = pos.x-25;
			pos.y = pos.y+20f;
			mensajeMonitor1.position = pos;
		}
		aux = mensajeMonitor1.position;
		// The shield icon goes 160 px below the turbo icon.
		aux.y = aux.y-160;
		mensajeMonitor2Tutorial.position = aux;
		mensajeMonitor2Tutorial.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);

		mensajeMonitor1Tutorial = toolkitTutorial.addSprite("radar.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor1Tutorial.setSize(mensajeMonitor1Tutorial.width/2, mensajeMonitor1Tutorial.height/2);
			pos = mensajeMonitor2Tutorial.position;
			pos.y = pos.y+80;
			mensajeMonitor2Tutorial.position = pos;
		}
		aux = mensajeMonitor1.position;
		aux.y = aux.y-100;
		aux.x = aux.x + 280;
		mensajeMonitor1Tutorial.position = aux;
		mensajeMonitor1Tutorial.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);
				
		
		mensajeMonitor5Tutorial = toolkitTutorial.addSprite("texto_turbo.png", 1,0,0);
		mensajeMonitor5Tutorial.centerize();
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor5Tutorial.setSize(mensajeMonitor5Tutorial.width/2, mensajeMonitor5Tutorial.height/2);
			pos = mensajeMonitor1Tutorial.position;
			pos.x = pos.x-140f;
			pos.y = pos.y+50f;
			mensajeMonitor1Tutorial.position = pos;
		}
		aux = mensajeMonitor1.position;
		aux.y = aux.y+10;
		aux.x = aux.x + mensajeMonitor1.width/2;
		mensajeMonitor5Tutorial.position = aux;
		
		mensajeMonitor5Tutorial.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);
			
		mensajeMonitor3Tutorial = toolkitTutorial.addSprite("texto_escudo.png", 1,0,0);
		mensajeMonitor3Tutorial.centerize();
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor3Tutorial.setSize(mensajeMonitor3Tutorial.width/2, mensajeMonitor3Tutorial.height/2);
			pos = mensajeMonitor5Tutorial.position;
			pos.y = pos.y-5;
			mensajeMonitor5Tutorial.position = pos;
		}
		aux = mensajeMonitor2Tutorial.position;
		aux.y = aux.y+10;
		aux.x = aux.x + mensajeMonitor2Tutorial.width/2;
		mensajeMonitor3Tutorial.position = aux;
		mensajeMonitor3Tutorial.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);
		

		mensajeMonitor4Tutorial = toolkitTutorial.addSprite("texto_radar.png", 1,0,0);
		mensajeMonitor4Tutorial.centerize();
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor4Tutorial.setSize(mensajeMonitor4Tutorial.width/2, mensajeMonitor4Tutorial.height/2);
			pos = mensajeMonitor3Tutorial.position;
			pos.y = pos.y-5f;
			mensajeMonitor3Tutorial.position = pos;
		}
		aux = mensajeMonitor1Tutorial.position;
		aux.y = aux.y+10;
		aux.x = aux.x + mensajeMonitor1Tutorial.width/2;
		mensajeMonitor4Tutorial.position = aux;
		mensajeMonitor4Tutorial.alphaFromTo(1, 0 , 1, Easing.Linear.easeIn);
		
		mensajeMonitor6Tutorial = toolkitTutorial.addSprite("texto_skill.png", 1,0,0);
		mensajeMonitor6Tutorial.centerize();
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor6Tutorial.setSize(mensajeMonitor6Tutorial.width/2, mensajeMonitor6Tutorial.height/2);
			pos = mensajeMonitor4Tutorial.position;
			pos.y = pos.y-5f;
			mensajeMonitor4Tutorial.position = pos;
		}
		aux = mensajeMonitor4Tutorial.position;
		aux.y = aux.y+70;
		mensajeMonitor6Tutorial.position = aux;
		mensajeMonitor6Tutorial.alphaFromTo(1, 0 , 1, Easing.Linear.easeIn);
		pos = monitor.position;
		pos.x = pos.x - 65;
		
		pos.y = pos.y + 65;
		monitor.position = pos;
	}
	/// <summary>
	/// Fourth screen, with the same temporary monitor shift, showing the missions text and the
	/// missions-centre picture.
	/// </summary>
	public virtual void TutorialPantalla4(){
		Vector3 aux;
		Vector3 pos;
		
		monitor.destroy();
		monitor = UIButton.create(toolkitTutorial,"monitor_pantalla.png","monitor_pantalla.png",0,0); 
		if(plataforma == Pantalla.iPhone3g)monitor.setSize(monitor.width/2, monitor.height/2);
		monitor.positionCenter();
		pos = monitor.position;
		pos.x = pos.x -5;
		monitor.position = pos;
		monitor.onTouchDown += CambiarZonaTutorial;
		pos = monitor.position;
		pos.x = pos.x + 65;
		
		pos.y = pos.y-65;
		monitor.position = pos;
		
			//MISIONES
		mensajeMonitor1 = toolkitTutorial.addSprite("texto_misiones.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor1.setSize(mensajeMonitor1.width/2, mensajeMonitor1.height/2);
			pos = monitor.position;
			pos.x = pos.x + 2.5f;
			monitor.position = pos;
		}
		aux = monitor.position;
		aux.y = aux.y-90;
		aux.x = aux.x + 40;
		mensajeMonitor1.position = aux;
		mensajeMonitor1.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);
		
		mensajeMonitor2Tutorial = toolkitTutorial.addSprite("centro_misiones.png", 1,0,0);
		if(plataforma == Pantalla.iPhone3g){
			mensajeMonitor2Tutorial.setSize(mensajeMonitor2Tutorial.width/2, mensajeMonitor2Tutorial.height/2);
			pos = mensajeMonitor1.position;
			pos.x = pos.x-32.5f;
			pos.y = pos.y+40;
			mensajeMonitor1.position = pos;
		}
		aux = monitor.position;
		aux.y = aux.y-50;
		aux.x = aux.x + 180;
		if(plataforma == Pantalla.iPhone3g){
			pos = mensajeMonitor2Tutorial.position;
			pos.x = pos.x-90;
			pos.y = pos.y+25f;
			mensajeMonitor2Tutorial.position = pos;
		}
		mensajeMonitor2Tutorial.position = aux;
		mensajeMonitor2Tutorial.alphaFromTo(1, 0, 1, Easing.Linear.easeIn);

		pos = monitor.position;
		pos.x = pos.x - 65;
		
		pos.y = pos.y + 65;
		monitor.position = pos;
	}
	
	/// <summary>
	/// Fades out the current screen's sprites over 0.2 s, waits 0.3 s and destroys them. It then
	/// releases the tap guard, advances zonaTutorial and builds the next screen. Leaving screen 3
	/// ends the tutorial: everything is removed, the diamond counter is drawn and the game is
	/// resumed through DespausarSiTutorial.
	/// </summary>
	public virtual IEnumerator SwitchCambiarZonaTutorial(){
		switch (zonaTutorial){
		case 1:
			// Stopping the blink animation before the fade keeps its callbacks from setting the
			// alpha back up.
			animTuto.stop();
			mensajeMonitor1Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeConserje.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor1.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			yield return new WaitForSeconds(0.3f);
			mensajeMonitor1Tutorial.destroy();
			mensajeConserje.destroy();
			mensajeMonitor1.destroy();
			pulsadoZonaTutorial =false;
			zonaTutorial++;
			TutorialPantalla2();
			break;
		case 2:
			
			mensajeMonitor1.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor1Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor2Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor3Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor4Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor5Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			yield return new WaitForSeconds(0.3f);
			mensajeMonitor1Tutorial.destroy();
			mensajeMonitor2Tutorial.destroy();
			mensajeMonitor3Tutorial.destroy();
			mensajeMonitor4Tutorial.destroy();
			mensajeMonitor5Tutorial.destroy();
			mensajeMonitor1.destroy();
			pulsadoZonaTutorial =false;
			zonaTutorial++;
			TutorialPantalla3();
			break;
		case 3:
			
			mensajeMonitor1.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor1Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor2Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor3Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor4Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor5Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			mensajeMonitor6Tutorial.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			monitor.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			conserje.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			flechaAvanzar.alphaTo(0.2f, 0, Easing.Linear.easeIn);
			yield return new WaitForSeconds(0.3f);
			mensajeMonitor1Tutorial.destroy();
			mensajeMonitor2Tutorial.destroy();
			mensajeMonitor3Tutorial.destroy();
			mensajeMonitor4Tutorial.destroy();
			mensajeMonitor5Tutorial.destroy();
			mensajeMonitor6Tutorial.destroy();
			mensajeMonitor1.destroy();
			pulsadoZonaTutorial =false;
			zonaTutorial++;
			monitor.destroy();
			conserje.destroy();
			Diamantes();
			game.DespausarSiTutorial();
			flechaAvanzar.destroy();
		break;
		}
	}
	//Items
	
	public virtual IEnumerator CrearItemsInicio(){
		// Start calls this only when shop slot 1 or 2 is positive. Slot 1 offers the fast-start
		// item and slot 2 the x4 item, shown a quarter screen above centre. Each fades from 1 to
		// 0.3 over 3 s and is hidden after 3 s.
		Vector3 pos;
		if(TiendaConfig.GetInstance().itemsComprados[1] >0 && TiendaConfig.GetInstance().itemsComprados[2] >0){
			itemInicioRapido =  UIButton.create("item_turbo.png","item_turbo.png",0,0);  
			itemBonusX4Diamantes = UIButton.create("item_multiplicador.png","item_multiplicador.png",0,0);  
			if(plataforma == Pantalla.iPhone3g){
				itemBonusX4Diamantes.setSize(itemBonusX4Diamantes.width/2, itemBonusX4Diamantes.height/2);
				itemInicioRapido.setSize(itemInicioRapido.width/2, itemInicioRapido.height/2);
			}
			itemInicioRapido.positionCenter();
			itemBonusX4Diamantes.positionCenter();
			
			
			
			
			pos = itemInicioRapido.position;
			// With both items bought they sit side by side, each moved width/1.8 from centre: 120
			// px wide buttons end up 66.7 px either side.
			pos.x = pos.x -itemInicioRapido.width/1.8f;
			itemInicioRapido.position = pos;
			pos = itemBonusX4Diamantes.position;
			pos.x = pos.x +itemBonusX4Diamantes.width/1.8f;
			itemBonusX4Diamantes.position = pos;
			
			pos = itemBonusX4Diamantes.position;
			pos.y = pos.y +Screen.height/4;
			itemBonusX4Diamantes.position = pos;
			pos = itemInicioRapido.position;
			pos.y = pos.y +Screen.height/4;
			itemInicioRapido.position = pos;
        
			itemInicioRapido.onTouchDown += OnButtonItemFastStart;
			itemBonusX4Diamantes.onTouchDown += OnButtonItemBonusX4;
			itemBonusX4Diamantes.centerize();
			itemInicioRapido.centerize();
			yield return new WaitForSeconds(0.2f);//retardo de seguridad porsiacaso
			StartCoroutine(RetardoHidden(itemInicioRapido, 3));
			StartCoroutine(RetardoHidden(itemBonusX4Diamantes, 3));
			itemInicioRapido.alphaFromTo(3f, 1f, 0.3f, Easing.Linear.easeIn);
			itemBonusX4Diamantes.alphaFromTo(3f, 1f, 0.3f, Easing.Linear.easeIn);
		}
		else if(TiendaConfig.GetInstance().itemsComprados[1] != 0){
			itemInicioRapido =  UIButton.create("item_turbo.png","item_turbo.png",0,0); 
			if(plataforma == Pantalla.iPhone3g)itemInicioRapido.setSize(itemInicioRapido.width/2, itemInicioRapido.height/2);
			itemInicioRapido.positionCenter();
			
			pos = itemInicioRapido.position;
			pos.y = pos.y +Screen.height/4;
			itemInicioRapido.position = pos;
			itemInicioRapido.onTouchDown += OnButtonItemFastStart;
			itemInicioRapido.centerize();
			yield return new WaitForSeconds(0.2f);//retardo de seguridad porsiacaso
			StartCoroutine(RetardoHidden(itemInicioRapido, 3));
			itemInicioRapido.alphaFromTo(3f, 1f, 0.3f, Easing.Linear.easeIn);
		}
		else{
			itemBonusX4Diamantes = UIButton.create("item_multiplicador.png","item_multiplicador.png",0,0); 
			if(plataforma == Pantalla.iPhone3g)itemBonusX4Diamantes.setSize(itemBonusX4Diamantes.width/2, itemBonusX4Diamantes.height/2);
			itemBonusX4Diamantes.positionCenter();
			
			pos = itemBonusX4Diamantes.position;
			pos.y = pos.y +Screen.height/4;
			itemBonusX4Diamantes.position = pos;
			itemBonusX4Diamantes.onTouchDown += OnButtonItemBonusX4;
			itemBonusX4Diamantes.centerize();
			yield return new WaitForSeconds(0.2f);//retardo de seguridad porsiacaso
			StartCoroutine(RetardoHidden(itemBonusX4Diamantes, 3));
			itemBonusX4Diamantes.alphaFromTo(3f, 1f, 0.3f, Easing.Linear.easeIn);
		}
		
	}
	
	/// <summary>
	/// Hides whichever start-item buttons are still visible without destroying them, so
	/// MostrarItemRevivir's visibility check passes afterwards.
	/// </summary>
	public virtual void EliminarItemsIniciales(){
		if(itemBonusX4Diamantes!=null &&  !itemBonusX4Diamantes.hidden )itemBonusX4Diamantes.hidden = true;
		if(itemInicioRapido!=null && !itemInicioRapido.hidden )itemInicioRapido.hidden = true;
	}
	
	/// <summary>
	/// Offers a revive unless a start item is still visible, the device is offline, or
	/// game.canMakePayments is false. Owning a revive (shop slot 0 above zero) makes a tap use it.
	/// Otherwise the button shows at alpha 0.85 and a tap opens the purchase flow.
	/// </summary>
	public virtual void MostrarItemRevivir(){
		if((itemBonusX4Diamantes!=null && !itemBonusX4Diamantes.hidden )||
		(itemInicioRapido!=null && !itemInicioRapido.hidden ))return;
		if(Application.internetReachability == NetworkReachability.NotReachable ||
		!game.canMakePayments)return;
		pulsadoBotonItemRevivir = false;
		if(itemRevivir!=null){
			itemRevivir.destroy();
			itemRevivir = null;
		}
			itemRevivir = UIButton.create("item_revivir.png","item_revivir.png",0,0); 
			if(plataforma == Pantalla.iPhone3g)itemRevivir.setSize(itemRevivir.width/2, itemRevivir.height/2);
			itemRevivir.positionCenter();
			itemRevivir.centerize();

            // The 3-2-1 countdown sprite is centred horizontally at the button's height.
            cuentaAtrasSprite = UI.firstToolkit.addSprite("3.png", 0, 0, 1);
            cuentaAtrasSprite.positionCenter();
            Vector3 pos = cuentaAtrasSprite.position;
            pos.y = itemRevivir.position.y;
            cuentaAtrasSprite.position = pos;

		if(TiendaConfig.GetInstance().itemsComprados[0] >0)itemRevivir.onTouchDown += OnButtonItemRevivir;
		else{
			float alpha =0.85f;
			Color color = itemRevivir.color;
			color.a = alpha;
			itemRevivir.color = color;
			itemRevivir.onTouchDown += OnButtonItemRevivirShop;
		}
        // Both timers add up to the same length: three countdown steps of 0.9 s equal 2 s of full
        // display plus a 0.7 s fade to 0.2, 2.7 s in total.
        StartCoroutine(RetardoCuentaAtras(0.9f));
			StartCoroutine(RetardoHiddenDosFases(itemRevivir, 2, 0.7f));
	}

    /// <summary>
    /// Steps the countdown sprite through "2" and "1" every time seconds, fading the last digit
    /// toward 0.2. Each null check ends it early once a revive handler has destroyed and nulled the
    /// sprite.
    /// </summary>
    public virtual IEnumerator RetardoCuentaAtras(float time)
    {
        Vector3 pos;
        yield return new WaitForSeconds(time);
        if (cuentaAtrasSprite == null) yield break;
        cuentaAtrasSprite.destroy();
        cuentaAtrasSprite = UI.firstToolkit.addSprite("2.png", 0, 0, 1);
        cuentaAtrasSprite.positionCenter();
        pos = cuentaAtrasSprite.position;
        pos.y = itemRevivir.position.y;
        cuentaAtrasSprite.position = pos;
        yield return new WaitForSeconds(time);
        if (cuentaAtrasSprite == null) yield break;
        cuentaAtrasSprite.destroy();
        cuentaAtrasSprite = UI.firstToolkit.addSprite("1.png", 0, 0, 1);
        cuentaAtrasSprite.positionCenter();
        pos = cuentaAtrasSprite.position;
        pos.y = itemRevivir.position.y;
        cuentaAtrasSprite.position = pos;
        cuentaAtrasSprite.alphaTo(time, 0.2f, Easing.Linear.easeIn);    
        yield return new WaitForSeconds(time);
        if (cuentaAtrasSprite == null) yield break;
        cuentaAtrasSprite.destroy();
    }
    
    #region OnButtons
    /// <summary>
    /// Plays the tap sound, grows the button from 1x to 1.5x while fading it out over 0.5 s, hides
    /// it, and reports the use to the game.
    /// </summary>
    private void OnButtonItemFastStart(UIButton sender){
		if(botonFastStartActivo)return;
		Camera.main.audio.PlayOneShot(game.audios[8],1);
		botonFastStartActivo = true;
		itemInicioRapido.scaleFromTo(0.5f, new Vector3(1,1,1), new Vector3(1.5f,1.5f,1.5f), Easing.Linear.easeIn);
		itemInicioRapido.alphaTo(0.5f,0, Easing.Linear.easeIn);
		
		StartCoroutine(RetardoHidden(itemInicioRapido, 0.5f));
		
		game.ItemFastStartUsado();
		Camera.main.audio.PlayOneShot(game.player.audioTurbo);
	}
	
	/// <summary>
	/// Same tap animation for the x4 item. The guard field makes later taps do nothing.
	/// </summary>
	private void OnButtonItemBonusX4(UIButton sender){
		if(botonBonusx4Activo)return;
		Camera.main.audio.PlayOneShot(game.audios[8],1);
		botonBonusx4Activo =true;
		itemBonusX4Diamantes.scaleFromTo(0.5f, new Vector3(1,1,1), new Vector3(1.5f,1.5f,1.5f), Easing.Linear.easeIn);
		itemBonusX4Diamantes.alphaTo(0.5f,0, Easing.Linear.easeIn);
		
		StartCoroutine(RetardoHidden(itemBonusX4Diamantes, 0.5f));
		
		game.ItemBonusx4Usado();
		
	}
	/// <summary>
	/// Release of the joystick base or pivot clears the joystick flag in the game.
	/// </summary>
	private void OnButtonLeftExit(UIButton sender){
		game.SetBoton(Botones.Jostick, false);
	}
	private void OnButtonLeftEnter(UIButton sender){
		game.SetBoton(Botones.Jostick, true);
	}
	#endregion
	
	/// <summary>
	/// Hides the button after the delay and also clears the revive press guard, whichever button
	/// was passed.
	/// </summary>
	public virtual IEnumerator RetardoHidden(UIButton sprite, float retardo){
		yield return new WaitForSeconds(retardo);
		sprite.hidden=true;
		pulsadoBotonItemRevivir = false;
	}
	/// <summary>
	/// Waits retardo1, fades the button toward 0.2 over retardo2, then hides it and clears the
	/// revive press guard.
	/// </summary>
	public virtual IEnumerator RetardoHiddenDosFases(UIButton sprite, float retardo1, float retardo2){
		yield return new WaitForSeconds(retardo1);
		sprite.alphaTo(retardo2, 0.2f, Easing.Linear.easeIn);
		yield return new WaitForSeconds(retardo2);
		sprite.hidden=true;
		pulsadoBotonItemRevivir = false;
	}
	//Funciones encargadas de gestionar el pulsar los botones
	private void OnButtonTurboExit(UIButton sender){}
	/// <summary>
	/// Ignored while paused, during the fast-start bonus, or while cooling down. Otherwise the
	/// button dims to 0.2, the press time is stored for ColdDownHabilidades, the turbo starts, and
	/// ActivarBotonTurbo later restores the button and switches the turbo off.
	/// </summary>
	private void OnButtonTurboEnter(UIButton sender){
		if(GameManager.pause || game.player.bonusFastStart)return;
		
		if(!botonTurboActivo)return;
		
		botonTurbo.alphaFromTo(0.2f, 1,0.2f, Easing.Linear.easeIn);
	
		botonTurboActivo = false;
		game.SetBoton(Botones.Turbo, true);
		turboActivoTiempo = Time.time;
		
		game.player.ActivarTurbo();	
		StartCoroutine(ActivarBotonTurbo());
		audio2Camera.PlayOneShot(game.player.audioTurbo);

	}
	
	private void OnButtonEscudoExit(UIButton sender){}
	/// <summary>
	/// Same as the turbo press, except that ActivarBotonEscudo only re-enables the button and
	/// clears the game flag. This class makes no player call to end the shield.
	/// </summary>
	private void OnButtonEscudoEnter(UIButton sender){
		if(GameManager.pause || game.player.bonusFastStart)return;
		if(!botonEscudoActivo)return;
		botonEscudo.alphaFromTo(0.2f, 1,0.2f, Easing.Linear.easeIn);
		botonEscudoActivo = false;
		game.SetBoton(Botones.Escudo, true);
		escudoActivoTiempo = Time.time;
		
		game.player.ActivarEscudo();
		StartCoroutine(ActivarBotonEscudo());

	}
	
	
	
	/// <summary>
	/// Runs for either unbought ability button. The shown flag keeps a second tap from restarting
	/// the hint mid-animation.
	/// </summary>
	private void OnButtonNoComprado(UIButton sender){
		if(GameManager.pause)return;
		if(textoComprarHabiMostrado)return;
		textoComprarHabiMostrado = true;
		StartCoroutine(AnimacionNoComprado());
	}
	IEnumerator AnimacionNoComprado(){
		// The hint rises from half its height lower while fading to 0.6 over 0.2 s, holds for 1 s,
		// then reverses. It is reset to its resting spot before being hidden, 1.4 s after it
		// started.
		Vector2 ori = new Vector2(textoCompraHabilidades.position.x, textoCompraHabilidades.position.y -textoCompraHabilidades.height/2);
		Vector2 desti = (Vector2)textoCompraHabilidades.position;
		
		textoCompraHabilidades.hidden = false;
		textoCompraHabilidades.alphaFromTo(0.2f, 0,0.6f, Easing.Linear.easeIn);
		textoCompraHabilidades.positionFromTo(0.2f, ori, desti, Easing.Linear.easeIn);
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(1);
		textoCompraHabilidades.alphaFromTo(0.2f, 0.6f,0, Easing.Linear.easeIn);
		textoCompraHabilidades.positionFromTo(0.2f, desti, ori, Easing.Linear.easeIn);
		yield return new WaitForSeconds(0.2f);
		textoCompraHabilidades.position = desti;
		textoCompraHabilidades.hidden = true;
		textoComprarHabiMostrado =false;
		
	}
	/// <summary>
	/// Taps on the radar are ignored once the game is over.
	/// </summary>
	private void OnButtonPauseEnter(UIButton sender){
        if (game.gameOver) return;
		// Pause is refused while the pause menu is still loading, and while a pause is already
		// active, whoever set it (this button, the back key, a lost focus).
		if(!GameManager.pause && !guiMenuPausarPartida.menuCargando){
			Camera.main.audio.PlayOneShot(game.audios[8],1);
			botonPauseActivo =true;
			game.Pausar();
		}
		
	}
	//Activa el boton del escudo pasado el cd y desactiva el escudo
	IEnumerator ActivarBotonEscudo(){
		// Waits the full shield cooldown read from PlayerConfig, then clears the game's shield
		// flag, fades the button back to full alpha and allows presses again.
		yield return new WaitForSeconds(PlayerConfig.GetInstance().GetCDEscudo());
		game.SetBoton(Botones.Escudo, false);
		botonEscudo.alphaFromTo(0.2f, 0.2f,1, Easing.Linear.easeIn);
		botonEscudoActivo = true;
	}
	//Activa el boton del turbo pasado el cd y desactiva el turbo
	IEnumerator ActivarBotonTurbo(){
		// Unlike the shield, the turbo is also switched off on the player here, so it stays active
		// for the whole cooldown.
		yield return new WaitForSeconds(PlayerConfig.GetInstance().GetCDTurbo());
		game.SetBoton(Botones.Turbo, false);
		botonTurbo.alphaFromTo(0.2f, 0.2f,1, Easing.Linear.easeIn);		
		botonTurboActivo = true;
		game.player.DesactivarTurbo();
	}
	
	public virtual IEnumerator DesactivarBotones(){
		yield return null;
		// One frame after Update starts it, the joystick flag is cleared if no touch is held,
		// which covers releases that the buttons did not report.
		if(!input.pulsado)game.SetBoton(Botones.Jostick, false);
	}
	public virtual GuiMenuTerminarPartida GetGuiMenuTerminarPartida(){
		return guiMenuTerminarPartida;
	}
	
	/// <summary>
	/// Disabling the component stops Update. Only the four control sprites are destroyed; the radar
	/// and counters remain.
	/// </summary>
	public virtual void EliminarTodo(){
		enabled = false;
		botonJostick.destroy();
		pivoteJostick.destroy();
		botonTurbo.destroy();
		botonEscudo.destroy();

	}
	/// <summary>
	/// Moves both press timestamps forward by val. Example: shield pressed at Time.time 50 and a 5
	/// s pause gives a start of 55, so the displayed remaining time resumes where it stopped.
	/// </summary>
	public virtual void CDTrasPause(float val){
		escudoActivoTiempo += val;
		turboActivoTiempo += val;
	}
	/// <summary>
	/// Hides the controls, the radar and the diamond icon for pop-ups that hold the game without a
	/// menu. DespausarSinMenu shows the same set again.
	/// </summary>
	public virtual void PausarSinMenu(){
		botonEscudo.hidden = true;
		botonTurbo.hidden = true;
		pivoteJostick.hidden  = true;
		botonJostick.hidden  = true;
		baseRadar.hidden  = true;
		naveRadar.hidden  = true;
		tierraRadar.hidden  = true;
		solRadar.hidden  = true;
		iconoDiamante.hidden  = true;
		if(cdNumerosTurbo[0]!=null){
			cdNumerosTurbo[0].hidden  = true;
			cdNumerosTurbo[1].hidden  = true;
		}
		if(cdNumerosEscudo[0]!=null){
			cdNumerosEscudo[0].hidden  = true;
			cdNumerosEscudo[1].hidden  = true;
		}
	}
	
	//Pausar partida
	public virtual void Pausar(){
		// Menu pause: hides only the controls and cooldown digits, leaving the radar visible, and
		// starts the pause menu's Play coroutine.
		botonEscudo.hidden = true;
		botonTurbo.hidden = true;
		pivoteJostick.hidden  = true;
		botonJostick.hidden  = true;
		if(cdNumerosTurbo[0]!=null){
			cdNumerosTurbo[0].hidden  = true;
			cdNumerosTurbo[1].hidden  = true;
		}
		if(cdNumerosEscudo[0]!=null){
			cdNumerosEscudo[0].hidden  = true;
			cdNumerosEscudo[1].hidden  = true;
		}
		StartCoroutine(guiMenuPausarPartida.Play());

	}
	//Despausar partida
	public virtual void Despausar(){
		// Restores exactly what Pausar hid and clears botonPauseActivo.
		botonEscudo.hidden = false;
		botonTurbo.hidden = false;
		pivoteJostick.hidden  = false;
		botonJostick.hidden  = false;
		if(cdNumerosTurbo[0]!=null){
			cdNumerosTurbo[0].hidden  = false;
			cdNumerosTurbo[1].hidden  = false;
		}
		if(cdNumerosEscudo[0]!=null){
			cdNumerosEscudo[0].hidden  = false;
			cdNumerosEscudo[1].hidden  = false;
		}
		botonPauseActivo = false;
	}
	//Despausar partida sin menu
	public virtual void DespausarSinMenu(){
		botonEscudo.hidden = false;
		botonTurbo.hidden = false;
		pivoteJostick.hidden  = false;
		botonJostick.hidden  = false;
		baseRadar.hidden  = false;
		naveRadar.hidden  = false;
		tierraRadar.hidden  = false;
		solRadar.hidden  = false;
		iconoDiamante.hidden  = false;
		if(cdNumerosTurbo[0]!=null){
			cdNumerosTurbo[0].hidden  = false;
			cdNumerosTurbo[1].hidden  = false;
		}
		if(cdNumerosEscudo[0]!=null){
			cdNumerosEscudo[0].hidden  = false;
			cdNumerosEscudo[1].hidden  = false;
		}
	}
	
	public virtual GameManager GetGameManager(){
		return game;
	}

    //LOADINGS
    /*Ayudas*/
    private void OnButtonItemRevivir(UIButton sender)
    {
        // A tap uses the owned revive: the button grows and fades over 0.5 s and the game's revive
        // flag is set. Destroying and nulling the countdown sprite makes RetardoCuentaAtras stop
        // at its next check.
        if (pulsadoBotonItemRevivir) return;
        Camera.main.audio.PlayOneShot(game.audios[8], 1);
        pulsadoBotonItemRevivir = true;
        itemRevivir.scaleFromTo(0.5f, new Vector3(1, 1, 1), new Vector3(1.5f, 1.5f, 1.5f), Easing.Linear.easeIn);
        itemRevivir.alphaTo(0.5f, 0, Easing.Linear.easeIn);
        StartCoroutine(RetardoHidden(itemRevivir, 0.5f));
        game.itemRevivirUsado = true;
        cuentaAtrasSprite.destroy();
        cuentaAtrasSprite = null;
    }
    private void OnButtonItemRevivirShop(UIButton sender)
    {
        // Starts the in-app purchase setup and covers the screen with the loading overlay, with
        // touches disabled until EliminarLoading runs. It then hides the revive button and stops
        // the countdown.
        if (pulsadoBotonItemRevivir) return;
        game.InnAppInit();
        Camera.main.audio.PlayOneShot(game.audios[8], 1);
        CargarLoading(0.3f, 0.15f, 0.8f);
        
     
        pulsadoBotonItemRevivir = true;
       
        itemRevivir.hidden = true;
        cuentaAtrasSprite.destroy();
        cuentaAtrasSprite = null;
    }
    /// <summary>
    /// Disables touches on the first toolkit and fades a dark sprite, scaled 25x, up to
    /// nivelAlphaNegro. A connecting label and a spinner are placed over it. The spinner turns from
    /// 360 to 0 degrees in 5 s and LoopRueda restarts it each time it finishes.
    /// </summary>
    public virtual void CargarLoading(float timeNegro, float timeLoading, float nivelAlphaNegro)
    {

        UI.firstToolkit.desactivarTouches = true;
        pixelNegro = UI.firstToolkit.addSprite("score_fondo.png",0,0,-2);
        pixelNegro.localScale = new Vector3(25, 25, 1);
        pixelNegro.alphaFromTo(timeNegro, 0, nivelAlphaNegro, Easing.Linear.easeIn);
        Vector3 pos = pixelNegro.position;
        pos.x = pos.x - 20;
        pos.y = pos.y + 20;
        pixelNegro.position = pos;
        loading = UI.firstToolkit.addSprite("en_conectando.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g) loading.setSize(loading.width / 2, loading.height / 2);
        loading.alphaFromTo(timeLoading, 0, 1, Easing.Linear.easeIn);
        loading.positionCenter();
        pos = loading.position;
        // The label sits left of centre by a third of its width, and the spinner centre is half
        // its width past the label's right edge.
        pos.x = pos.x - loading.width/3; 
        pos.z = pixelNegro.position.z - 1;
        loading.position = pos;
        loadingCirculo = UI.firstToolkit.addSprite("icon_conectando.png", 0, 0, -2);
        if (plataforma == Pantalla.iPhone3g) loadingCirculo.setSize(loadingCirculo.width / 2, loadingCirculo.height / 2);
        loadingCirculo.alphaFromTo(timeLoading, 0, 1, Easing.Linear.easeIn);
        animCircu = loadingCirculo.eulerAnglesFromTo(5, new Vector3(0, 0, 360), new Vector3(0, 0, 0), Easing.Linear.easeIn);
        animCircu.onComplete = LoopRueda;
        loadingCirculo.positionCenter();
        pos = loadingCirculo.position;
        pos.z = pixelNegro.position.z - 1;
        pos.x = loading.position.x + loading.width + loadingCirculo.width/2;
        loadingCirculo.position = pos;
        loadingCirculo.centerize();
    }
    /// <summary>
    /// Requires a prior CargarLoading, since pixelNegro and loading are used without null checks.
    /// Touches come back only after timeDelay, once the fades have run.
    /// </summary>
    public virtual IEnumerator EliminarLoading(float timeNegro, float timeLoading, float timeDelay, float nivelAlphaNegro)
    {
        pixelNegro.alphaFromTo(timeNegro, nivelAlphaNegro, 0, Easing.Linear.easeIn);
        loading.alphaFromTo(timeLoading, 1 ,0, Easing.Linear.easeIn);
        if (loadingCirculo != null) loadingCirculo.alphaFromTo(timeLoading, 1, 0, Easing.Linear.easeIn);
        yield return new WaitForSeconds(timeDelay);
        UI.firstToolkit.desactivarTouches = false;
        pixelNegro.destroy();
        loading.destroy();
        if (loadingCirculo != null)
        {
            // Stopping the spin and nulling loadingCirculo keeps a pending LoopRueda from starting
            // another turn.
            animCircu.stop();
            loadingCirculo.destroy();
            loadingCirculo.hidden = true;
            UI.firstToolkit.removeElement(loadingCirculo);
            loadingCirculo = null;
        }
    }
    /// <summary>
    /// Runs when a spin finishes and queues the next one. It returns once EliminarLoading has
    /// nulled the spinner, which ends the loop.
    /// </summary>
    public virtual void LoopRueda()
    {
        if (loadingCirculo == null) return;
        animCircu = loadingCirculo.eulerAnglesFromTo(5, new Vector3(0, 0, 360), new Vector3(0, 0, 0), Easing.Linear.easeIn);
        animCircu.onComplete = LoopRueda;
    }

    //Muestra el texto del item recogido en la posición indicada
    public virtual void MostrarTextoItem(int tipo, Vector2 pos)
    {
        // pos arrives with y growing upward and is negated into this HUD's downward-negative y:
        // (300, 200) puts the caption at x 300, y -200. The caption fades out over 2 s but stays
        // allocated until the next call.
        if (textoItemItem != null) textoItemItem.destroy();
        textoItemItem = UI.firstToolkit.addSprite("bonus_item_" + tipo + ".png", 0, 0, -2);
        textoItemItem.centerize();
        Vector3 posItem = textoItemItem.position;
        posItem.x = pos.x;
        textoItemItem.position = posItem;
        posItem = textoItemItem.position;
        posItem.y = -pos.y;
        textoItemItem.position = posItem;
        textoItemItem.alphaFromTo(2, 1, 0, Easing.Linear.easeIn);
    }
	
}//GUI_MANAGER
