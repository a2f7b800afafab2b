/*
 * Builds and drives a missions screen with a sprite toolkit. Start lays out a header, three record
 * counters, back and play buttons, three mission rows (planets, distance, diamonds), a collect
 * button and the pending diamond total. Each row paint reads MisionesConfig, adds the reward of a
 * done mission to diamantesAcumulado, and destroys and rebuilds its sprites on repaint. Collecting
 * runs a coroutine that fades the done, uncollected rows, records them through XMLManager,
 * advances their missions, credits the balance and repaints what it collected. Back, play and
 * Escape share one flag and start a coroutine that fades to black, lowers the music in Update and
 * loads a scene asynchronously.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GuiMenuMisiones : MonoBehaviour{
	
	
	//sonido
	public AudioClip[] audios;
	
	//menu
	private UISprite cabecera;
	private UISprite lineaCabecera;
	
	//boton
	private UIButton botonVolver;
	private UIButton botonCobrar;
	/// <summary>
	/// Shared guard for back, play and Escape, so only one scene change can start; it is set by
	/// each of them and never cleared here.
	/// </summary>
	private bool botonVolverPulsado;
	/// <summary>
	/// True while AnimacionCobrar runs, so extra presses of the collect button are ignored until
	/// the coroutine clears it at its end.
	/// </summary>
	private bool botonCobrarPulsado;
	
	//record
	private UISprite textTextDistancia;
	private UISprite textTextDiamantes;
	private UISprite textTextTotalDistancia;
	
	//acumulado
		private UISprite iconoDiamanteAcumulado;
	
	//num
	private UISprite[] numsDistanciaRecord;
	private UISprite[] numsDiamantesRecord;
	private UISprite[] numsTotalDistanciaRecord;
	
	/// <summary>
	/// Digit sprites returned by Herramientas.PrintNumsCenterized for the pending total;
	/// CrearTotalCobrar destroys them up to the first null entry before printing again.
	/// </summary>
	private UISprite[] numsAcumuladoRecompensa;
	
	//margenes
	private Pantalla tipoPantalla;
	/// <summary>
	/// Half of each margin is added to fixed x offsets and subtracted from fixed y offsets
	/// throughout the layout.
	/// </summary>
	private Vector2 margenes;
	
	//barras
	private UISprite bloquePlanetas;
	private UISprite bloqueDistancia;
	private UISprite bloqueDiamantes;
	private UISprite iconoPlanetas;
	private UISprite iconoDistancia;
	private UISprite iconoDiamantes;
	private UISprite textMisionPlaneta;
	private UISprite textMisionDistancia;
	private UISprite textMisionDiamantes;
	private UISprite textMisionPlanetaRecompensa;
	private UISprite textMisionDistanciaRecompensa;
	private UISprite textMisionDiamantesRecompensa;
	private UISprite textMisionPlanetaContador;
	private UISprite textMisionDistanciaContador;
	private UISprite textMisionDiamantesContador;
	
	/// <summary>
	/// Sum of the rewards of done missions, built up as a side effect of the three Pintar methods,
	/// so it must be zeroed before they repaint or a reward would be counted twice.
	/// </summary>
	private int diamantesAcumulado=0;
	
	/// <summary>
	/// Duration in seconds of every row fade, both the fade-in after a repaint and the fade-out
	/// during a collect.
	/// </summary>
	private float tiempoPintarSprite=.5f;
	
	//XML
	private XMLManager xmlManager;
	/// <summary>
	/// True only during Start, so the rows painted at startup show at once; later repaints fade in
	/// from alpha 0.
	/// </summary>
	private bool primeraCarga=true;
	
	//volumen al cambiar de escena
	private bool bajarVolumen;
	/// <summary>
	/// Time.time when the fade to the next scene began; Volumen measures the one-second volume ramp
	/// from it.
	/// </summary>
	private float tiempoBajarVolumen;
	
	//botones nuevo juego
	public UIButton botonPlay;
	private bool botonPlayPulsado; 
	
	/// <summary>
	/// Weighted record of which rows a collect touched, with planets counting 5, distance 3 and
	/// diamonds 1.
	/// </summary>
	private int filasCobradas;
	
	
/// <summary>
/// For any width other than 960 or 480, the orthographic size becomes half the screen height, so
/// one world unit spans one pixel vertically, and the camera moves up one unit. The XMLManager on
/// the same object is cached here.
/// </summary>
public virtual void  Awake (){

							
				if(Screen.width != 960 && Screen.width != 480)		{	Camera.main.orthographicSize = Screen.height/2;
																Camera.main.transform.position+=new Vector3(0,1,0);}


	xmlManager = (XMLManager)gameObject.GetComponent(typeof(XMLManager));
}

/// <summary>
/// Screen type and margins are read before any layout, because every Crear and Pintar method uses
/// them. The order of calls matters: the distance and diamond rows position themselves under the
/// planet row, and CrearTotalCobrar positions itself from botonCobrar, so CrearBotonCobrar must run
/// first.
/// </summary>
public virtual void  Start (){
	StartCoroutine(Admob.BannerSmart(8, AdMobAdPlacement.BottomRight));
	// The interstitial is shown only when PlayerConfig reports the app as not bought.
	if (!PlayerConfig.GetInstance().GetAppComprada()) {ChartBoostAndroid.showInterstitial(null);}
	tipoPantalla = Herramientas.DetectarPantalla();
	margenes = Herramientas.DetectarMargenes();
	
	CrearCabera();
	CrearRecordDistancia();
	CrearRecordDiamantes();
	CrearRecordTotalDistancia();
	CrearBotonVolver();
	
	PintarMisionPlaneta();
	PintarMisionDistancia();
	PintarMisionDiamantes();
	CrearBotonCobrar();
	CrearTotalCobrar();
	
	primeraCarga=false;
}

/// <summary>
/// Runs the volume ramp each frame. Escape loads the home scene directly rather than the bridge
/// scene the buttons use, plays no click, and checks only botonVolverPulsado.
/// </summary>
public virtual void  Update (){
	Volumen();
    if (Input.GetKeyDown(KeyCode.Escape))
    {
    	if(!botonVolverPulsado)
    	//Code for action on back key pressed.
    	{	
        botonVolverPulsado=true;
        StartCoroutine(PantallaLoading(PlayerConfig.GetInstance().escenaHome));
        }
    }
}

public virtual void  Volumen (){
	
	// Mathf.Lerp clamps its third argument to 0..1, so the volume falls linearly from 1 to 0 over
	// one second; 0.25 s into the fade it is 0.75.
	if(bajarVolumen){Camera.main.audio.volume=Mathf.Lerp(1,0,Time.time-tiempoBajarVolumen);
	// The volume reaches exactly 0 once a full second has passed, and then the ramp stops.
	if(Camera.main.audio.volume==0)bajarVolumen=false;}
}

/// <summary>
/// The title is centred and raised 220 units, and the white line under it is raised 200. On
/// iPhone3g both are halved and pulled down 110 and 100, ending at 110 and 100, half the full-size
/// offsets.
/// </summary>
public virtual void  CrearCabera (){

	cabecera = UI.firstToolkit.addSprite("titulo.png",0,0,0);
	if(tipoPantalla==Pantalla.iPhone3g)cabecera.setSize(cabecera.width/2,cabecera.height/2);
	cabecera.positionCenter();
	cabecera.position+=new Vector3(0,220,0);
	
	lineaCabecera = UI.firstToolkit.addSprite("linea_blanca.png",0,0,0);
	if(tipoPantalla==Pantalla.iPhone3g){
		lineaCabecera.setSize(lineaCabecera.width/2,lineaCabecera.height/2);
		cabecera.position-=new Vector3(0,110,0);
	}
	lineaCabecera.positionCenter();
	lineaCabecera.position+=new Vector3(0,200,0);
	if(tipoPantalla==Pantalla.iPhone3g){
	lineaCabecera.position-=new Vector3(0,100,0);}
	
}

/// <summary>
/// Draws the planets row as an icon, a bar and either a mission text with reward and counter
/// sprites or a single completed sprite. A repaint first destroys the row's previous sprites, which
/// are found through bloquePlanetas.
/// </summary>
public virtual void  PintarMisionPlaneta (){
	if(bloquePlanetas!=null){bloquePlanetas.destroy();
					iconoPlanetas.destroy();
					textMisionPlaneta.destroy();
					textMisionPlanetaRecompensa.destroy();
					textMisionPlanetaContador.destroy();}
	
	//colores
	string colorBarra="normal";
	string colorTextoBarra="normal";
	
	// A done mission gets the green bar and adds its reward to the pending total shown under the
	// collect button.
	if(MisionesConfig.GetInstance().GetMisionPlaneta()){colorBarra="verde";
					diamantesAcumulado+=MisionesConfig.GetInstance().GetMisionPlanetasRecompensa();}
	
	// maxMisionesPlanetas (8) is the last mission in a track. The same condition picks the
	// "completed" text below, and in that branch the reward and counter sprites are not created.
	if(MisionesConfig.GetInstance().GetNumMisionPlanetasActual()==MisionesConfig.maxMisionesPlanetas && MisionesConfig.GetInstance().GetMisionPlanetaCobrada()){colorTextoBarra="completo";
					// The reward is subtracted again here, so when the mission also reads as done,
					// a final and already collected mission adds nothing; e.g. a reward of 50 goes
					// +50 then -50.
					diamantesAcumulado-=MisionesConfig.GetInstance().GetMisionPlanetasRecompensa();}
	
	
	
	//icono
	iconoPlanetas = UI.firstToolkit.addSprite("icono_planetas_"+colorTextoBarra+".png",0,0,0);
	iconoPlanetas.position=new Vector3(230+margenes.x/2,iconoPlanetas.position.y,iconoPlanetas.position.z);
	iconoPlanetas.position=new Vector3(iconoPlanetas.position.x,-140-margenes.y/2,iconoPlanetas.position.z);
	if(tipoPantalla==Pantalla.iPhone3g){
		iconoPlanetas.setSize(iconoPlanetas.width/2,iconoPlanetas.height/2);
		iconoPlanetas.position-=new Vector3(115,0,0);
		
		iconoPlanetas.position+=new Vector3(0,70,0);
		
		
	}
	
	
	//barra
	bloquePlanetas = UI.firstToolkit.addSprite("barra_"+colorBarra+".png",0,0,0);
	if(tipoPantalla==Pantalla.iPhone3g)bloquePlanetas.setSize(bloquePlanetas.width/2,bloquePlanetas.height/2);
	// The bar starts 3 units right of the icon's right edge and shares its y, so it follows
	// whatever size the icon was given.
	bloquePlanetas.position=new Vector3(iconoPlanetas.width+iconoPlanetas.position.x+3,bloquePlanetas.position.y,bloquePlanetas.position.z);
	bloquePlanetas.position=new Vector3(bloquePlanetas.position.x,iconoPlanetas.position.y,bloquePlanetas.position.z);
	
	
	
	//texto
	
	if(MisionesConfig.GetInstance().GetNumMisionPlanetasActual()==MisionesConfig.maxMisionesPlanetas && MisionesConfig.GetInstance().GetMisionPlanetaCobrada()){
	// Centred in the bar by adding half the bar width less half the text width, then lowered 13
	// units, or 6.5 on iPhone3g.
	textMisionPlaneta = UI.firstToolkit.addSprite("misiones_completas.png", 0, 0, 0);
	// The completed state draws no reward or counter, so the ones a repaint destroyed above are
	// let go; the same holds in the other two rows.
	textMisionPlanetaRecompensa=null;textMisionPlanetaContador=null;
	if(tipoPantalla==Pantalla.iPhone3g)textMisionPlaneta.setSize(textMisionPlaneta.width/2,textMisionPlaneta.height/2);
	textMisionPlaneta.position=bloquePlanetas.position;
	textMisionPlaneta.position+=new Vector3(bloquePlanetas.width/2-textMisionPlaneta.width/2,0,0);
	textMisionPlaneta.position-=new Vector3(0,13,0);
	
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionPlaneta.position+=new Vector3(0,6.5f,0);}
	}else{
	// The sprite index is the current mission number minus one; mission 3 loads
	// mision_planeta_2.png. The text starts 15 units into the bar and is lowered by half its own
	// height.
	textMisionPlaneta = UI.firstToolkit.addSprite("mision_planeta_"+(MisionesConfig.GetInstance().GetNumMisionPlanetasActual()-1)+".png",0,0,0);
	if(tipoPantalla==Pantalla.iPhone3g)textMisionPlaneta.setSize(textMisionPlaneta.width/2,textMisionPlaneta.height/2);
	textMisionPlaneta.position=bloquePlanetas.position;
	textMisionPlaneta.position+=new Vector3(15,0,0);
	textMisionPlaneta.position-=new Vector3(0,textMisionPlaneta.height/2,0);
	
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionPlaneta.position-=new Vector3(7.5f,0,0);
	}
	
	//texto recompensa
	textMisionPlanetaRecompensa = UI.firstToolkit.addSprite("+"+MisionesConfig.GetInstance().GetMisionPlanetasRecompensa()+".png",0,0,0);
	if(tipoPantalla==Pantalla.iPhone3g)textMisionPlanetaRecompensa.setSize(textMisionPlanetaRecompensa.width/2,textMisionPlanetaRecompensa.height/2);
	textMisionPlanetaRecompensa.position=textMisionPlaneta.position;
	textMisionPlanetaRecompensa.position+=new Vector3(textMisionPlaneta.width+5,0,0);
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionPlanetaRecompensa.position-=new Vector3(2.5f,0,0);
	}
	
	
	//texto contador
	textMisionPlanetaContador = UI.firstToolkit.addSprite(MisionesConfig.GetInstance().GetNumMisionPlanetasActual()+"_8.png",0,0,0);
	if(tipoPantalla==Pantalla.iPhone3g)textMisionPlanetaContador.setSize(textMisionPlanetaContador.width/2,textMisionPlanetaContador.height/2);
	textMisionPlanetaContador.position=textMisionPlanetaRecompensa.position;
	textMisionPlanetaContador.position+=new Vector3(textMisionPlanetaRecompensa.width+5,0,0);
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionPlanetaContador.position-=new Vector3(2.5f,0,0);
	}
	
	}
	
	//animacion
	if(!primeraCarga){
	bloquePlanetas.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	iconoPlanetas.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	textMisionPlaneta.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	if(textMisionPlanetaRecompensa!=null){
	textMisionPlanetaRecompensa.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	textMisionPlanetaContador.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);}
	}
	
}

/// <summary>
/// Same structure as the planets row, stacked under it: the icon copies iconoPlanetas' x and takes
/// the planet bar's y minus its height, so PintarMisionPlaneta must have run first. The
/// last-mission check also compares against maxMisionesPlanetas.
/// </summary>
public virtual void  PintarMisionDistancia (){
	if(bloqueDistancia!=null){bloqueDistancia.destroy();
					iconoDistancia.destroy();
					textMisionDistancia.destroy();
					textMisionDistanciaRecompensa.destroy();
					textMisionDistanciaContador.destroy();}
	
	//colores
	string colorBarra="normal";
	string colorTextoBarra="normal";
	
	// A done distance mission turns the bar green and adds its reward to the pending total.
	if(MisionesConfig.GetInstance().GetMisionDistancia()){colorBarra="verde";
					diamantesAcumulado+=MisionesConfig.GetInstance().GetMisionDistanciaRecompensa();}
		
	// Subtracts the reward again when the last distance mission is already collected, matching the
	// planets row.
	if(MisionesConfig.GetInstance().GetNumMisionDistanciaActual()==MisionesConfig.maxMisionesPlanetas && MisionesConfig.GetInstance().GetMisionDistanciaCobrada()){colorTextoBarra="completo";
					diamantesAcumulado-=MisionesConfig.GetInstance().GetMisionDistanciaRecompensa();}
	
	
	
	//icono
	iconoDistancia = UI.firstToolkit.addSprite("icono_distancia_"+colorTextoBarra+".png",0,0,0);
	if(tipoPantalla==Pantalla.iPhone3g)iconoDistancia.setSize(iconoDistancia.width/2,iconoDistancia.height/2);
	iconoDistancia.position=new Vector3(iconoPlanetas.position.x,iconoDistancia.position.y,iconoDistancia.position.z);
	iconoDistancia.position=new Vector3(iconoDistancia.position.x,bloquePlanetas.position.y-bloquePlanetas.height,iconoDistancia.position.z);
	
	//barra
	bloqueDistancia = UI.firstToolkit.addSprite("barra_"+colorBarra+".png",0,0,0);
	bloqueDistancia.position=new Vector3(iconoDistancia.width+iconoDistancia.position.x+3,bloqueDistancia.position.y,bloqueDistancia.position.z);
	bloqueDistancia.position=new Vector3(bloqueDistancia.position.x,iconoDistancia.position.y,bloqueDistancia.position.z);
	// Here the bar is halved after placement; its x and y come only from the icon, which this row
	// also halves before use.
	if(tipoPantalla==Pantalla.iPhone3g)bloqueDistancia.setSize(bloqueDistancia.width/2,bloqueDistancia.height/2);
	//texto
	
	if(MisionesConfig.GetInstance().GetNumMisionDistanciaActual()==MisionesConfig.maxMisionesPlanetas && MisionesConfig.GetInstance().GetMisionDistanciaCobrada()){
	textMisionDistancia = UI.firstToolkit.addSprite("misiones_completas.png", 0, 0, 0);
	textMisionDistanciaRecompensa=null;textMisionDistanciaContador=null;
	if(tipoPantalla==Pantalla.iPhone3g)textMisionDistancia.setSize(textMisionDistancia.width/2,textMisionDistancia.height/2);
	textMisionDistancia.position=bloqueDistancia.position;
	textMisionDistancia.position+=new Vector3(bloqueDistancia.width/2-textMisionDistancia.width/2,0,0);
	textMisionDistancia.position-=new Vector3(0,13,0);
	
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionDistancia.position+=new Vector3(0,6.5f,0);}
	}else{
	// Mission 5 loads mision_distancia_4.png; placement inside the bar matches the planets row.
	textMisionDistancia = UI.firstToolkit.addSprite("mision_distancia_"+(MisionesConfig.GetInstance().GetNumMisionDistanciaActual()-1)+".png",0,0,0);
	if(tipoPantalla==Pantalla.iPhone3g)textMisionDistancia.setSize(textMisionDistancia.width/2,textMisionDistancia.height/2);
	textMisionDistancia.position=bloqueDistancia.position;
	textMisionDistancia.position+=new Vector3(15,0,0);
	textMisionDistancia.position-=new Vector3(0,textMisionDistancia.height/2,0);
	
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionDistancia.position-=new Vector3(7.5f,0,0);
	}
	
	
	
	//texto recompensa
	textMisionDistanciaRecompensa = UI.firstToolkit.addSprite("+"+MisionesConfig.GetInstance().GetMisionDistanciaRecompensa()+".png",0,0,0);
	textMisionDistanciaRecompensa.position=textMisionDistancia.position;
	textMisionDistanciaRecompensa.position+=new Vector3(textMisionDistancia.width+5,0,0);
	if(tipoPantalla==Pantalla.iPhone3g){
	// Here the reward is halved after placement, so the counter's x below uses the halved width.
	textMisionDistanciaRecompensa.setSize(textMisionDistanciaRecompensa.width/2,textMisionDistanciaRecompensa.height/2);
	textMisionDistanciaRecompensa.position-=new Vector3(2.5f,0,0);	
	}
	
	//texto contador
	textMisionDistanciaContador = UI.firstToolkit.addSprite(MisionesConfig.GetInstance().GetNumMisionDistanciaActual()+"_8.png",0,0,0);
	textMisionDistanciaContador.position=textMisionDistanciaRecompensa.position;
	textMisionDistanciaContador.position+=new Vector3(textMisionDistanciaRecompensa.width+5,0,0);
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionDistanciaContador.setSize(textMisionDistanciaContador.width/2,textMisionDistanciaContador.height/2);
	textMisionDistanciaContador.position-=new Vector3(2.5f,0,0);
	}
	
	}
	
	//animacion
	if(!primeraCarga){
	bloqueDistancia.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	iconoDistancia.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	textMisionDistancia.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	if(textMisionDistanciaRecompensa!=null){
	textMisionDistanciaRecompensa.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	textMisionDistanciaContador.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);}
	}
	
}

/// <summary>
/// Same structure again, stacked under the distance row using the distance bar's y and height; the
/// icon's y is taken before the icon is halved.
/// </summary>
public virtual void  PintarMisionDiamantes (){
	if(bloqueDiamantes!=null){bloqueDiamantes.destroy();
					iconoDiamantes.destroy();
					textMisionDiamantes.destroy();
					textMisionDiamantesRecompensa.destroy();
					textMisionDiamantesContador.destroy();}
	
	//colores
	string colorBarra="normal";
	string colorTextoBarra="normal";
	
	// A done diamonds mission turns the bar green and adds its reward to the pending total.
	if(MisionesConfig.GetInstance().GetMisionDiamantes()){colorBarra="verde";
					diamantesAcumulado+=MisionesConfig.GetInstance().GetMisionDiamantesRecompensa();}
	
	// Subtracts the reward again when the last diamonds mission is already collected.
	if(MisionesConfig.GetInstance().GetNumMisionDiamantesActual()==MisionesConfig.maxMisionesPlanetas && MisionesConfig.GetInstance().GetMisionDiamantesCobrada()){colorTextoBarra="completo";
					diamantesAcumulado-=MisionesConfig.GetInstance().GetMisionDiamantesRecompensa();}
	
	
	
	//icono
	iconoDiamantes = UI.firstToolkit.addSprite("icono_diamantes_"+colorTextoBarra+".png",0,0,0);
	iconoDiamantes.position=new Vector3(iconoPlanetas.position.x,iconoDiamantes.position.y,iconoDiamantes.position.z);
	iconoDiamantes.position=new Vector3(iconoDiamantes.position.x,bloqueDistancia.position.y-bloqueDistancia.height,iconoDiamantes.position.z);
	
	if(tipoPantalla==Pantalla.iPhone3g)iconoDiamantes.setSize(iconoDiamantes.width/2,iconoDiamantes.height/2);
	
	//barra
	bloqueDiamantes = UI.firstToolkit.addSprite("barra_"+colorBarra+".png",0,0,0);
	bloqueDiamantes.position=new Vector3(iconoDiamantes.width+iconoDiamantes.position.x+3,bloqueDiamantes.position.y,bloqueDiamantes.position.z);
	bloqueDiamantes.position=new Vector3(bloqueDiamantes.position.x,iconoDiamantes.position.y,bloqueDiamantes.position.z);
	if(tipoPantalla==Pantalla.iPhone3g)bloqueDiamantes.setSize(bloqueDiamantes.width/2,bloqueDiamantes.height/2);
	
	
	//texto
	
	if(MisionesConfig.GetInstance().GetNumMisionDiamantesActual()==MisionesConfig.maxMisionesPlanetas && MisionesConfig.GetInstance().GetMisionDiamantesCobrada()){
	textMisionDiamantes = UI.firstToolkit.addSprite("misiones_completas.png", 0, 0, 0);
	textMisionDiamantesRecompensa=null;textMisionDiamantesContador=null;
	if(tipoPantalla==Pantalla.iPhone3g)textMisionDiamantes.setSize(textMisionDiamantes.width/2,textMisionDiamantes.height/2);
	textMisionDiamantes.position=bloqueDiamantes.position;
	textMisionDiamantes.position+=new Vector3(bloqueDiamantes.width/2-textMisionDiamantes.width/2,0,0);
	textMisionDiamantes.position-=new Vector3(0,13,0);
	
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionDiamantes.position+=new Vector3(0,6.5f,0);}
	}else{
	// Mission 2 loads mision_diamantes_1.png, placed 15 units into the bar like the other rows.
	textMisionDiamantes = UI.firstToolkit.addSprite("mision_diamantes_"+(MisionesConfig.GetInstance().GetNumMisionDiamantesActual()-1)+".png",0,0,0);
	if(tipoPantalla==Pantalla.iPhone3g)textMisionDiamantes.setSize(textMisionDiamantes.width/2,textMisionDiamantes.height/2);
	textMisionDiamantes.position=bloqueDiamantes.position;
	textMisionDiamantes.position+=new Vector3(15,0,0);
	textMisionDiamantes.position-=new Vector3(0,textMisionDiamantes.height/2,0);
	
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionDiamantes.position-=new Vector3(7.5f,0,0);}
	
	//texto recompensa
	textMisionDiamantesRecompensa = UI.firstToolkit.addSprite("+"+MisionesConfig.GetInstance().GetMisionDiamantesRecompensa()+".png",0,0,0);
	textMisionDiamantesRecompensa.position=textMisionDiamantes.position;
	textMisionDiamantesRecompensa.position+=new Vector3(textMisionDiamantes.width+5,0,0);
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionDiamantesRecompensa.setSize(textMisionDiamantesRecompensa.width/2,textMisionDiamantesRecompensa.height/2);
	textMisionDiamantesRecompensa.position-=new Vector3(2.5f,0,0);
	}
	
	//texto contador
	textMisionDiamantesContador = UI.firstToolkit.addSprite(MisionesConfig.GetInstance().GetNumMisionDiamantesActual()+"_8.png",0,0,0);
	textMisionDiamantesContador.position=textMisionDiamantesRecompensa.position;
	textMisionDiamantesContador.position+=new Vector3(textMisionDiamantesRecompensa.width+5,0,0);
	if(tipoPantalla==Pantalla.iPhone3g){
	textMisionDiamantesContador.setSize(textMisionDiamantesContador.width/2,textMisionDiamantesContador.height/2);
	textMisionDiamantesContador.position-=new Vector3(2.5f,0,0);}
	
	}
	
	//animacion
	if(!primeraCarga){
	bloqueDiamantes.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	iconoDiamantes.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	textMisionDiamantes.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	if(textMisionDiamantesRecompensa!=null){
	textMisionDiamantesRecompensa.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);
	textMisionDiamantesContador.alphaFromTo(tiempoPintarSprite,0,1,Easing.Linear.easeIn);}
	}
	
}

/// <summary>
/// Replaces the pending total. Old sprites are destroyed, then diamantesAcumulado is printed
/// centred over the collect button, 96 units above its position, or 48 on iPhone3g, with full-size
/// digit arguments twice the iPhone3g ones. The diamond icon goes after the last digit.
/// </summary>
public virtual void  CrearTotalCobrar (){
	if(iconoDiamanteAcumulado!=null){
	iconoDiamanteAcumulado.destroy();iconoDiamanteAcumulado=null;
	for(var x = 0 ; x < numsAcumuladoRecompensa.Length ; x++ ){			
				if(numsAcumuladoRecompensa[x]==null ){break;}
				numsAcumuladoRecompensa[x].destroy();		
				}}
	

	
	iconoDiamanteAcumulado = UI.firstToolkit.addSprite("diamante.png",0,0,0);
	if(tipoPantalla==Pantalla.iPhone3g){
	iconoDiamanteAcumulado.setSize(iconoDiamanteAcumulado.width/2,iconoDiamanteAcumulado.height/2);
	numsAcumuladoRecompensa=Herramientas.PrintNumsCenterized(diamantesAcumulado,6,(int)(botonCobrar.position.x+botonCobrar.width/2-iconoDiamanteAcumulado.width/2),botonCobrar.position.y+48,12,6,-1,"b",UI.firstToolkit);}
	else{
	numsAcumuladoRecompensa=Herramientas.PrintNumsCenterized(diamantesAcumulado,6,(int)(botonCobrar.position.x+botonCobrar.width/2-iconoDiamanteAcumulado.width/2),botonCobrar.position.y+96,24,12,-2,"b",UI.firstToolkit);	
	}
	
	// Herramientas.longitudUtilizadaArray is read right after PrintNumsCenterized as the number of
	// digits just printed. The icon is moved by that digit's width and height.
	iconoDiamanteAcumulado.position=numsAcumuladoRecompensa[Herramientas.longitudUtilizadaArray-1].position;
	iconoDiamanteAcumulado.position+=new Vector3(numsAcumuladoRecompensa[Herramientas.longitudUtilizadaArray-1].width,0,0);
	iconoDiamanteAcumulado.position+=new Vector3(0,numsAcumuladoRecompensa[Herramientas.longitudUtilizadaArray-1].height,0);
}

/// <summary>
/// Placed at x 386 and y -478 plus margins; on iPhone3g it is halved and placed at 193 and -239,
/// half those offsets, with margins ignored.
/// </summary>
public virtual void  CrearBotonCobrar (){
	botonCobrar = UIButton.create("boton_cobrar.png","boton_cobrar_pulsado.png",0,0);
	if(tipoPantalla==Pantalla.iPhone3g){
	botonCobrar.setSize(botonCobrar.width/2,botonCobrar.height/2);
	botonCobrar.position=new Vector3(193,botonCobrar.position.y,botonCobrar.position.z);
	botonCobrar.position=new Vector3(botonCobrar.position.x,-239,botonCobrar.position.z);}else{
	botonCobrar.position=new Vector3(386+margenes.x/2,botonCobrar.position.y,botonCobrar.position.z);
	botonCobrar.position=new Vector3(botonCobrar.position.x,-478-margenes.y/2,botonCobrar.position.z);	}
	
	botonCobrar.onTouchDown+=OnButtonCobrar;

}

/// <summary>
/// The back button is placed by screen fractions near the top-left, and play sits one play-button
/// width to its right; play is resized before that width is read.
/// </summary>
public virtual void  CrearBotonVolver (){
	botonVolver = UIButton.create("boton_salir.png","boton_salir_pulsado.png",0,0);
	if(tipoPantalla==Pantalla.iPhone3g)botonVolver.setSize(botonVolver.width/2,botonVolver.height/2);
	botonVolver.positionFromTopLeft(.015f,.005f);
	botonVolver.onTouchDown+=OnButtonVolver;
	
	//boton Play
	botonPlay = UIButton.create("boton_play.png","boton_play_pulsado.png",0,0);
	if(tipoPantalla==Pantalla.iPhone3g)botonPlay.setSize(botonPlay.width/2,botonPlay.height/2);
	botonPlay.position=botonVolver.position;
	botonPlay.position+=new Vector3(botonPlay.width,0,0);
	botonPlay.onTouchDown+=OnButtonPlayEnter;
	
}

	 
//record
public virtual void  CrearRecordDistancia (){
	textTextDistancia = UI.firstToolkit.addSprite("record_distance.png",0,0,0);
	textTextDistancia.position=new Vector3(20+margenes.x/2,textTextDistancia.position.y,textTextDistancia.position.z);
	textTextDistancia.position=new Vector3(textTextDistancia.position.x,-300-margenes.y/2,textTextDistancia.position.z);
	if(tipoPantalla==Pantalla.iPhone3g){
	textTextDistancia.position-=new Vector3(10,0,0);
	textTextDistancia.position+=new Vector3(0,150,0);
	textTextDistancia.setSize(textTextDistancia.width/2,textTextDistancia.height/2);}
	 
	if(tipoPantalla==Pantalla.iPhone3g)numsDistanciaRecord=Herramientas.PrintNumsCenterized(PlayerConfig.GetInstance().GetRecord(),6,(int)(textTextDistancia.position.x+textTextDistancia.width/2),textTextDistancia.position.y-textTextDistancia.height,9,5,-1,"",UI.firstToolkit);
	else numsDistanciaRecord=Herramientas.PrintNumsCenterized(PlayerConfig.GetInstance().GetRecord(),6,(int)(textTextDistancia.position.x+textTextDistancia.width/2),textTextDistancia.position.y-textTextDistancia.height,18,10,-2,"",UI.firstToolkit);
	 
}

/// <summary>
/// Same pattern for the diamond record, at x 25 and y -392, halved on iPhone3g by moving 12.5 left
/// and 196 up.
/// </summary>
public virtual void  CrearRecordDiamantes (){
	textTextDiamantes = UI.firstToolkit.addSprite("record_diamantes.png",0,0,0);
	textTextDiamantes.position=new Vector3(25+margenes.x/2,textTextDiamantes.position.y,textTextDiamantes.position.z);
	textTextDiamantes.position=new Vector3(textTextDiamantes.position.x,-392-margenes.y/2,textTextDiamantes.position.z);
	if(tipoPantalla==Pantalla.iPhone3g){
	textTextDiamantes.setSize(textTextDiamantes.width/2,textTextDiamantes.height/2);
	textTextDiamantes.position-=new Vector3(12.5f,0,0);
	textTextDiamantes.position+=new Vector3(0,196,0);}
	
	if(tipoPantalla==Pantalla.iPhone3g)numsDiamantesRecord=Herramientas.PrintNumsCenterized(PlayerConfig.GetInstance().GetRecordDiamantes(),6,(int)(textTextDiamantes.position.x+textTextDiamantes.width/2),textTextDiamantes.position.y-textTextDiamantes.height,9,5,-1,"",UI.firstToolkit);
	else numsDiamantesRecord=Herramientas.PrintNumsCenterized(PlayerConfig.GetInstance().GetRecordDiamantes(),6,(int)(textTextDiamantes.position.x+textTextDiamantes.width/2),textTextDiamantes.position.y-textTextDiamantes.height,18,10,-2,"",UI.firstToolkit);
}

/// <summary>
/// Same pattern for the total distance, at x 802 and y -60, halved on iPhone3g by moving 401 left
/// and 30 up.
/// </summary>
public virtual void  CrearRecordTotalDistancia (){
	textTextTotalDistancia = UI.firstToolkit.addSprite("record_total.png",0,0,0);
	textTextTotalDistancia.position=new Vector3(802+margenes.x/2,textTextTotalDistancia.position.y,textTextTotalDistancia.position.z);
	textTextTotalDistancia.position=new Vector3(textTextTotalDistancia.position.x,-60-margenes.y/2,textTextTotalDistancia.position.z);
	if(tipoPantalla==Pantalla.iPhone3g){
	textTextTotalDistancia.setSize(textTextTotalDistancia.width/2,textTextTotalDistancia.height/2);
	textTextTotalDistancia.position-=new Vector3(401,0,0);
	textTextTotalDistancia.position+=new Vector3(0,30,0);}
	
	if(tipoPantalla==Pantalla.iPhone3g)numsTotalDistanciaRecord=Herramientas.PrintNumsCenterized(PlayerConfig.GetInstance().GetTotalDistancia(),6,(int)(textTextTotalDistancia.position.x+textTextTotalDistancia.width/2),textTextTotalDistancia.position.y-textTextTotalDistancia.height,9,5,-1,"",UI.firstToolkit);
	 else numsTotalDistanciaRecord=Herramientas.PrintNumsCenterized(PlayerConfig.GetInstance().GetTotalDistancia(),6,(int)(textTextTotalDistancia.position.x+textTextTotalDistancia.width/2),textTextTotalDistancia.position.y-textTextTotalDistancia.height,18,10,-2,"",UI.firstToolkit);
	 
}


/// <summary>
/// When nothing is pending it only clears botonCobrarPulsado. Otherwise each row that is done and
/// not yet collected is faded out, written to XML with its row code 1, 2 or 3 and current mission
/// number, marked collected and advanced to its next mission.
/// </summary>
public virtual IEnumerator  AnimacionCobrar (){
	if(diamantesAcumulado!=0){
	filasCobradas=0;
	
	//quitamos sprites
	
	
		if(MisionesConfig.GetInstance().GetMisionPlaneta() && !MisionesConfig.GetInstance().GetMisionPlanetaCobrada()){
										bloquePlanetas.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
										iconoPlanetas.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
										textMisionPlaneta.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
										textMisionPlanetaRecompensa.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
										textMisionPlanetaContador.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
										
										
										//escribir xml
										XMLManager.EscribirCobradoMisiones(1,MisionesConfig.GetInstance().GetNumMisionPlanetasActual(),1);
										MisionesConfig.GetInstance().SetMisionPlanetaCobrada(true);
										MisionesConfig.GetInstance().AumetarIndicePlanetas();
										// filasCobradas starts from 0 on each collect; distance and
										// diamonds add onto it.
										filasCobradas=5;
										
									   }
		
		// Runs after the planets block, so filasCobradas already holds 5 if planets were collected
		// and 0 if not.
		if(MisionesConfig.GetInstance().GetMisionDistancia() && !MisionesConfig.GetInstance().GetMisionDistanciaCobrada()){
			
																bloqueDistancia.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
																iconoDistancia.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
																textMisionDistancia.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
																textMisionDistanciaRecompensa.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
																textMisionDistanciaContador.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
																
																//escribir xml
																XMLManager.EscribirCobradoMisiones(2,MisionesConfig.GetInstance().GetNumMisionDistanciaActual(),1);
																MisionesConfig.GetInstance().SetMisionDistanciaCobrada(true);
																MisionesConfig.GetInstance().AumetarIndiceDistancia();
																filasCobradas+=3;}
		if(MisionesConfig.GetInstance().GetMisionDiamantes() && !MisionesConfig.GetInstance().GetMisionDiamantesCobrada()){
																bloqueDiamantes.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
																iconoDiamantes.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
																textMisionDiamantes.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
																textMisionDiamantesRecompensa.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
																textMisionDiamantesContador.alphaTo(tiempoPintarSprite,0,Easing.Linear.easeIn);
																
																//escribir xml
																XMLManager.EscribirCobradoMisiones(3,MisionesConfig.GetInstance().GetNumMisionDiamantesActual(),1);
																MisionesConfig.GetInstance().SetMisionDiamantesCobrada(true);
																MisionesConfig.GetInstance().AumetarIndiceDiamantes();
																filasCobradas++;}
		
		// The whole pending total is credited at once and saved under key 3; a balance of 100 with
		// 70 pending becomes 170.
		PlayerConfig.GetInstance().SetSaldo(PlayerConfig.GetInstance().GetSaldo()+diamantesAcumulado);
		XMLManager.EscribirDatosGame(3,PlayerConfig.GetInstance().GetSaldo());
		
		// The waits of 0.1 s space the two collect sounds and let the fades start before the rows
		// are rebuilt.
		yield return new WaitForSeconds(0.1f);
		
		Camera.main.audio.PlayOneShot(audios[1]);
		
		
		yield return new WaitForSeconds(0.1f);
		Camera.main.audio.PlayOneShot(audios[2]);
		
		yield return new WaitForSeconds(0.1f);
		
		//ponemos el total de la cuenta a 0
		diamantesAcumulado=0;
		
		// Decodes filasCobradas, which was built with the weights planets=5, distance=3 and
		// diamonds=1. Each weight is subtracted and put back if the result goes negative. For
		// example, planets plus diamonds gives filasCobradas=6: 6-5=1 repaints planets, 1-3=-2
		// restores 1 with no distance repaint, and 1-1=0 repaints diamonds.
		filasCobradas-=5;
		// Only rows collected in this pass are repainted, now with their next mission; repainting
		// them also adds any reward they already show to the zeroed total.
		if(filasCobradas>=0){PintarMisionPlaneta();}else{filasCobradas+=5;}
		filasCobradas-=3;
		if(filasCobradas>=0){PintarMisionDistancia();}else{filasCobradas+=3;}
		filasCobradas-=1;
		if(filasCobradas>=0){PintarMisionDiamantes();}
		// Rebuilt after the repaints so it shows the total they just recomputed.
		CrearTotalCobrar();
		
		
		yield return new WaitForSeconds(0.3f);
		
	}
	
	// Cleared on both paths, re-enabling the collect button once the animation ends or when
	// nothing was pending.
	botonCobrarPulsado=false;

}

/// <summary>
/// Sets the bridge scene's destination to the play scene and loads the bridge scene. It sets the
/// shared back flag, so back, Escape and play cannot start a second load.
/// </summary>
private void  OnButtonPlayEnter ( UIButton sender  ){
	
	if(!botonVolverPulsado && !botonPlayPulsado){botonVolverPulsado=true;
	Camera.main.audio.PlayOneShot(audios[0]);
	PlayerConfig.GetInstance().escenaDestinoPuente=PlayerConfig.GetInstance().escenaPlay;
	StartCoroutine(PantallaLoading(PlayerConfig.GetInstance().escenaPuente));}

}

/// <summary>
/// Like play, but it also hides the banner and sends the bridge scene on to the home scene.
/// </summary>
public virtual void  OnButtonVolver ( UIButton sender  ){
	 
	if(!botonVolverPulsado && !botonPlayPulsado){botonVolverPulsado=true;
	Camera.main.audio.PlayOneShot(audios[0]);
	AdMobAndroid.hideBanner(true);
	PlayerConfig.GetInstance().escenaDestinoPuente=PlayerConfig.GetInstance().escenaHome;
	StartCoroutine(PantallaLoading(PlayerConfig.GetInstance().escenaPuente));}
}

/// <summary>
/// Plays the click and starts the collect coroutine only when no collect is running.
/// </summary>
public virtual void  OnButtonCobrar ( UIButton sender  ){
	if(!botonCobrarPulsado){
	Camera.main.audio.PlayOneShot(audios[0]);
	botonCobrarPulsado=true;
	StartCoroutine(AnimacionCobrar());}
}
	
/// <summary>
/// Starts the volume ramp, then fades in a black pixel sprite scaled 24 times over 0.5 s. After 0.2
/// s a centred loading logo fades in, and after 0.15 s more the scene with index level starts
/// loading, 0.35 s after the call.
/// </summary>
public virtual IEnumerator  PantallaLoading ( int level  ){
	bajarVolumen=true;
	tiempoBajarVolumen=Time.time;
	UISprite pixelNegro = UI.firstToolkit.addSprite("pixel_negro.jpg",0,0,-2);
	pixelNegro.localScale=new Vector3(24,24,20);
	pixelNegro.alphaFromTo(.5f,0,1,Easing.Linear.easeIn);
	pixelNegro.position-=new Vector3(20,0,0);
	pixelNegro.position+=new Vector3(0,20,0);
	
	yield return new WaitForSeconds(0.2f);
	
	// logo "en loading..."
	var loading=UI.firstToolkit.addSprite("en_loading.png",0,0,-3);
	if(tipoPantalla==Pantalla.iPhone3g)loading.setSize(loading.width/2,loading.height/2);
	loading.alphaFromTo(.3f,0,1,Easing.Linear.easeIn);
	loading.positionCenter();
	
	yield return new WaitForSeconds(0.15f);
	
	AsyncOperation estado = Application.LoadLevelAsync(level);
	
	
}


/// <summary>
/// Runs on both gaining and losing focus, calling Herramientas.ForzarResolucionAndroid each time.
/// </summary>
public virtual void  OnApplicationFocus ( bool focus  ){ Herramientas.ForzarResolucionAndroid();}
}
