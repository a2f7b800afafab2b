/*
 * Shows a pause overlay made of a darkened background, a pause title, a phrase and Home and
 * Continue buttons, all animated in by the Play coroutine; on the iPhone3g screen each element is
 * halved in size. menuCargando stays true from the start of Play until the Continue button's
 * fade-in completes, and EliminarTodo waits on it before destroying anything. Continue unpauses
 * the game through the GuiManager set by SetGuiManager and then tears the overlay down. Home fades
 * the music out in Update, removes the buttons, covers the screen with a loading sprite and loads
 * the bridge scene with the home scene as its destination.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GuiMenuPausarPartida : GuiMenu
{
	public AudioClip[] audios;
	public UISprite fondoDifuminado;
	public UISprite pause;
	public UISprite frase;
	public UIButton botonHome;
	public UIButton botonContinue;
	public UISprite loading;
	GuiManager guiManager;
	
	private Vector2 margenesBarra;
	private Vector2 margenesNumeros;
	
	private bool botonHomePulsado;
	private Pantalla plataforma;
	
	/// <summary>
	/// Guards teardown: Play yields for 0.1 s before creating the phrase and buttons, so destroying
	/// while this is true would reach sprites that do not exist yet.
	/// </summary>
	public bool menuCargando;
	
	public override void SetGuiManager (GuiManager gui)
	{
		guiManager = gui;
	}
	
	public override void Start ()
	{
		plataforma = Herramientas.DetectarPantalla();
	}
		
	public override void Update ()
	{
		if(botonHomePulsado){
			// Volume falls by one unit per second of frames; the scene load comes 0.2 s after the
			// tap, so the music drops by about 0.2 before it.
			Camera.main.audio.volume -= Time.deltaTime;
		}
	}
	
	public override IEnumerator Play ()
	{
		menuCargando = true;
	
		fondoDifuminado = UI.firstToolkit.addSprite ("score_fondo.png",0,0,0);
		Vector3 escalaFondo = fondoDifuminado.localScale;
		// Integer division truncates, so the +1 keeps the scale at or above width/100: a width of
		// 1136 gives 11 + 1 = 12.
		escalaFondo.x = Screen.width / 100 + 1;
		fondoDifuminado.localScale = escalaFondo;
		escalaFondo = fondoDifuminado.localScale;
		escalaFondo.y = Screen.height / 100 + 1;
		fondoDifuminado.localScale = escalaFondo;
		fondoDifuminado.position = new Vector2(-3, 3);
		Vector3 posicionFondo = fondoDifuminado.position;
		posicionFondo.z = -1;
		fondoDifuminado.position = posicionFondo;
		
		pause = UI.firstToolkit.addSprite ("pause.png",0,0,-2);
		
		if(plataforma == Pantalla.iPhone3g){
			pause.setSize(pause.width / 2, pause.height / 2);
		}
		
		float margenArriba = 0.05f;
		
		// Screens taller than 640 get a 10% top margin instead of 5%.
		if(Screen.height > 640){
			margenArriba = 0.1f;
		}
		
		pause.positionFromTopLeft(margenArriba, 0.5f);	
		Vector3 posicionPause = pause.position;
		// Moves the title left by half its width from the 0.5 horizontal anchor.
		posicionPause.x = pause.position.x - (pause.width / 2);
		pause.position = posicionPause;
		pause.alphaFromTo(0.5f, 0f, 1f, Easing.Linear.easeIn);
		pause.centerize();
		pause.scaleFromTo(0.35f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);		
		
		yield return new WaitForSeconds (0.1f);	
		
		frase = UI.firstToolkit.addSprite ("pause_text_1.png",0,0,-2);
		
		if(plataforma == Pantalla.iPhone3g){
			frase.setSize(frase.width / 2, frase.height / 2);
		}
		
		frase.positionCenter();	
		Vector3 posicionFrase = frase.position;
		// The phrase sits twice its own height away from the title's y, so its gap scales with the
		// halved iPhone3g size too.
		posicionFrase.y = pause.position.y - frase.height * 2;
		frase.position = posicionFrase;
		frase.centerize();
		frase.scaleFromTo(0.15f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
		
		
		botonHome = UIButton.create("boton_home.png", "boton_home.png", 0 , 2);
		
		if(plataforma == Pantalla.iPhone3g){
			botonHome.setSize(botonHome.width / 2, botonHome.height / 2);
		}
		
		Vector3 posicionHome = botonHome.position;
		posicionHome.z = -5;
		botonHome.position = posicionHome;
		botonHome.positionCenter();
		posicionHome = botonHome.position;
		// Home and Continue move by the same width/1.5 in opposite directions: 150-wide buttons
		// sit 100 apart on either side of centre.
		posicionHome.x = botonHome.position.x - botonHome.width/1.5f;
		botonHome.position = posicionHome;
		botonHome.centerize();
		botonHome.alphaFromTo(0.5f, 0.2f, 1f, Easing.Linear.easeIn);
		botonHome.scaleFromTo(0.15f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
		
		botonHome.onTouchDown += OnButtonHomeEnter;
		
		botonContinue = UIButton.create("boton_resume.png", "boton_resume.png", 0 , 0);
		
		if(plataforma == Pantalla.iPhone3g){
			botonContinue.setSize(botonContinue.width / 2, botonContinue.height / 2);
		}
		
		Vector3 posicionContinue = botonContinue.position;
		posicionContinue.z = -5;
		botonContinue.position = posicionContinue;
		botonContinue.positionCenter();	
		posicionContinue = botonContinue.position;
		posicionContinue.x = botonContinue.position.x + botonContinue.width/1.5f;
		botonContinue.position = posicionContinue;
		botonContinue.centerize();
		// Only this fade's handle is kept; its onComplete clears menuCargando once it ends, 0.5 s
		// after the buttons appear.
		UIAnimation aninpause = botonContinue.alphaFromTo(0.5f, 0.2f, 1f, Easing.Linear.easeIn);
		botonContinue.scaleFromTo(0.15f, new Vector3(1.5f,1.5f,1.5f), new Vector3(1f, 1f, 1f), Easing.Linear.easeIn);
		
		botonContinue.onTouchDown += OnButtonContinueEnter;
		
		aninpause.onComplete = DesbloquearPause;
	}
	
	void OnButtonContinueEnter (UIButton sender)
	{		
		// The button stops answering, so a second tap before the teardown starts no other one.
		botonContinue.onTouchDown -= OnButtonContinueEnter;
		Camera.main.audio.PlayOneShot(audios[0], 1);
		guiManager.GetGameManager().Despausar();

		StartCoroutine(EliminarTodo());	
	}
	
	void OnButtonHomeEnter (UIButton sender)
	{
		// Only the first Home tap acts; later taps are ignored while the scene loads.
		if(!botonHomePulsado){
			Camera.main.audio.PlayOneShot(audios[0], 1);
			botonHomePulsado = true;
			botonHome.destroy();
			botonContinue.destroy();
			StartCoroutine(TransicionLoad());
		}
	}
	
	IEnumerator TransicionLoad(){
		fondoDifuminado.colorTo(0.2f, Color.black, Easing.Linear.easeIn);
		fondoDifuminado.alphaTo(0.2f, 1f, Easing.Linear.easeIn);
		frase.alphaTo(0.1f, 0f, Easing.Linear.easeIn);
		pause.alphaTo(0.1f, 0f, Easing.Linear.easeIn);
		loading = UI.firstToolkit.addSprite("en_loading.png", 0 , 0, -2);
		if(plataforma == Pantalla.iPhone3g){
			loading.setSize(loading.width / 2, loading.height / 2);
		}
		loading.positionCenter();
		yield return new WaitForSeconds(0.2f);
		// The home scene is stored as the destination before the bridge scene is loaded.
		PlayerConfig.GetInstance().escenaDestinoPuente = PlayerConfig.GetInstance().escenaHome;
		Application.LoadLevel(PlayerConfig.GetInstance().escenaPuente);
	}
	
	public override IEnumerator EliminarTodo()
	{	
		// Checked once per frame until DesbloquearPause runs.
		while(menuCargando){
			yield return null;
		}
		// Home, tapped meanwhile, has destroyed the buttons and is covering the screen to load
		// another scene.
		if(botonHomePulsado)
			yield break;
		
		fondoDifuminado.destroy();
		botonHome.destroy();
		botonContinue.destroy();
		pause.destroy();
		frase.destroy();
	}
	
	/// <summary>
	/// Unlike EliminarTodo, it neither waits for menuCargando nor checks whether Home was tapped.
	/// </summary>
	public override void EliminarTodoSinRetardo(){
		fondoDifuminado.destroy();
		botonHome.destroy();
		botonContinue.destroy();
		pause.destroy();
		frase.destroy();
	}
		
	
	public override void DesbloquearPause()
	{
		// Runs as the onComplete of Continue's fade-in, releasing any waiting EliminarTodo.
		menuCargando = false;
	}	
	
	public override void Main ()
	{
	}
	
}
