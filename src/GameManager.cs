/*
 * Runs one play session: it starts the music, prepares the planets and the tutorial, pauses and
 * resumes the universe, awards missions each frame, and settles records and diamond balance at
 * game over. The static pause flag and the gameOver flag gate Update, Escape handling and focus
 * loss. GameOver may wait on the in-app purchase flow: InnAppInit starts a query or a purchase,
 * and the billing event handlers clear esperando and may set itemRevivirUsado, which GameOver
 * reads to revive the player. The same item counts and progress values are kept in the config
 * singletons and written through XMLManager.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	public GameObject UI;
	/// <summary>
	/// Clips 0, 1, 2 and 10 are songs picked by the song logic; index 3 is played as a one-shot
	/// effect at tutorial start and end.
	/// </summary>
	public  AudioClip[] audios; 
	public  Player player;
	public InputManager input;
	/// <summary>
	/// Pressed state per control, indexed 0 joystick, 1 shield, 2 turbo by SetBoton and GetBoton;
	/// allocated in Start, so calls before Start fail.
	/// </summary>
	public bool[] botonesPulsados;
	public GuiManager guiManager;
	public GameObject[] planetas;
	public GameObject luna;
	private AlgoritmosGeneracion algoritmosGeneracion;
	public Material materialDiamante;

	public bool gameOver = false;
	public bool itemSoloX4Usado = false;
	public bool itemRevivirUsado = false;
	private bool newRecord = false;
	private bool newRecordDiamantes = false;
	/// <summary>
	/// Index into audios of the current song; only 0, 1, 2 or 10 are ever stored.
	/// </summary>
	private int cancionSonando=0;
	private XMLManager xmlManager;
	private bool invertirJostick = false;
	private float tiempoFinInvertir;
	/// <summary>
	/// Static, so it outlives this object; Awake clears it so a reloaded scene does not start
	/// paused.
	/// </summary>
	public static bool pause = false;
	public float tiempoInicioPause = 0;
	/// <summary>
	/// Length of the last pause, set when resuming, from tiempoInicioPause.
	/// </summary>
	public float tiempoPause = 0;
	private bool decrementarAudio = false;
	private float valorDecremento = 0.0f;
	private GuiMenuPausarPartida guiMenuPausar;
	public int calc;
	/// <summary>
	/// True while a purchase or inventory query is pending; GameOver polls it before deciding to
	/// revive.
	/// </summary>
	public bool esperando;
	private bool itemRevivirAceptado;
	 
	void Awake () {
		// Resets the shared diamond bonus multiplier and the diamond tint, the same reset done by
		// ResetBonusDiamantes.
		AlgoritmosGeneracion.valoresBonus=1;
		pause = false;
		materialDiamante.color=Color.white;
		input=GetComponent<InputManager>();
		guiManager = GetComponent<GuiManager>();
		algoritmosGeneracion = GetComponent<AlgoritmosGeneracion>();
		xmlManager = GetComponent<XMLManager>();
		guiMenuPausar = GetComponent<GuiMenuPausarPartida>();
		Application.targetFrameRate=60;
		// Range(0,4) yields 0 to 3; 3 is remapped to 10 so the effect clip at index 3 is never
		// chosen as a song.
		cancionSonando = Random.Range(0,4);
		if(cancionSonando==3)
			cancionSonando=10;
		Camera.main.audio.clip = audios[cancionSonando];
		Camera.main.audio.Play();
		
	}
	
	void Start () {
		MisionesConfig.GetInstance().ResetCantidadDiamantesMisionesInGame();
		GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");
		botonesPulsados = new bool[3];
		for(int i=0;i<planetas.Length;i++){
			// Each planet is told whether it has been discovered, its index, and this manager.
			planetas[i].GetComponentInChildren<AtraccionGravitatoria>().InicializarPlaneta(PlayerConfig.GetInstance().GetPlanetaDescubierto(i),i,this);
		}
		StartCoroutine(PausarSiTutorial());
	}
	
	public IEnumerator PausarSiTutorial(){
		
		// A true tutorial flag is the state DespausarSiTutorial stores after the tutorial is
		// finished, so this branch skips the tutorial.
		if(PlayerConfig.GetInstance().GetTutorial()){
			Camera.main.audio.PlayOneShot(audios[3]);
			yield return new WaitForSeconds(0.01f);
			guiManager.Diamantes();
			// The mission arrow is skipped only when the planet mission is already paid and its
			// index has reached the maximum; otherwise it points at the planet after the current
			// mission index.
			if(!(MisionesConfig.GetInstance().GetMisionPlanetaCobrada() && MisionesConfig.maxMisionesPlanetas == MisionesConfig.GetInstance().GetNumMisionPlanetasActual())){
				player.flechaMisiones.Iniciar(planetas[MisionesConfig.GetInstance().GetNumMisionPlanetasActual()+1]);
				StartCoroutine(guiManager.MostrarMission(true));
			}
		}
		else{
			// Sets pause before the 0.35 second wait so gameplay stops at once while the tutorial
			// UI loads.
			pause = true;
			GameObject toolkit=(GameObject)Instantiate(Resources.Load("UIToolkitTutorial"));
			((UIToolkit)toolkit.GetComponent(typeof(UIToolkit))).loadTextureAndPrepareForUse();
			toolkit.transform.parent = this.UI.transform;
			yield return new WaitForSeconds(0.35f);
			StartCoroutine(guiManager.TutorialPantalla1((UIToolkit)toolkit.GetComponent(typeof(UIToolkit))));
			PausarSinMenu();
			guiManager.PausarSinMenu();
		}
	}
	
	public void DespausarSiTutorial(){
		// Marks the tutorial as seen in memory and on disk so later sessions take the first branch
		// of PausarSiTutorial.
		PlayerConfig.GetInstance().SetTutorial(true);
		XMLManager.EscribirDatosGame(4,1);
		DespausarSinMenu();
		guiManager.DespausarSinMenu();
		Camera.main.audio.PlayOneShot(audios[3]);
		if(!(MisionesConfig.GetInstance().GetMisionPlanetaCobrada() && MisionesConfig.maxMisionesPlanetas == MisionesConfig.GetInstance().GetNumMisionPlanetasActual())){
			player.flechaMisiones.Iniciar(planetas[MisionesConfig.GetInstance().GetNumMisionPlanetasActual()+1]);
			StartCoroutine(guiManager.MostrarMission(true));
		}
	}
	
	/// <summary>
	/// Picks a song different from the current one. Traced: from 0 the result is 1, 2 or 10; from
	/// 1, Range(1,4) gives 1, 2 or 3, with 1 turned into 0 and 3 into 10; from 2, Range(0,3) gives
	/// 0, 1 or 2, with 2 turned into 3 and then 10; from 10 it is 0, 1 or 2.
	/// </summary>
	public void RandomSong(){
		if(cancionSonando==0){
			cancionSonando=Random.Range(1,4);
		}else if(cancionSonando==1){
			cancionSonando=Random.Range(1,4);
			if(cancionSonando==1)
				cancionSonando=0;
		}else if(cancionSonando==2){
			cancionSonando=Random.Range(0,3);
			if(cancionSonando==2)
				cancionSonando=3;
		}else if(cancionSonando==10){
			cancionSonando=Random.Range(0,3);
		}
		if(cancionSonando==3)
			cancionSonando=10;
	}
	
	public void Update(){
		// Escape is ignored while the pause menu is loading and after game over; otherwise it
		// toggles pause and tears down the pause menu on resume.
		if(Input.GetKeyDown(KeyCode.Escape)&&!guiMenuPausar.menuCargando){
			if(pause&&!gameOver){
				Despausar();
				StartCoroutine(guiMenuPausar.EliminarTodo());
			}
			else if(!pause&&!gameOver){
				Pausar();
			}
		}
		
		// When a song ends during play, and no star bonus is active, a new different song is
		// started.
		if(!Camera.main.audio.isPlaying&&!gameOver&&!player.itemBonusEstrella){
			RandomSong();
			Camera.main.audio.clip = audios[cancionSonando];
			Camera.main.audio.Play();
		}
		if(decrementarAudio){
			// Dividing by 0.8 makes the lerp reach silence after 0.8 seconds, the same wait
			// GameOver holds while this flag is set.
			valorDecremento+=Time.deltaTime/0.8f;
			Camera.main.audio.volume=Mathf.Lerp(1,0,valorDecremento);
		}
		if(!gameOver&&!pause){
			// At most one mission is awarded per frame: distance is checked first and the diamond
			// mission only when distance did not complete.
			if(MisionesConfig.GetInstance().ComprobarMisionConseguidaDistancia(Player.distanciaTierra/10)){
				MisionesConfig.GetInstance().MisionConseguidaDistancia();
				XMLManager.EscribirMisiones(2,MisionesConfig.GetInstance().GetNumMisionDistanciaActual(),1);
				StartCoroutine(guiManager.MisionConseguida(2));
				XMLManager.EscribirCobradoMisiones(2,MisionesConfig.GetInstance().GetNumMisionDistanciaActual(),1);
				// Mission rewards build up in an in-game total that GameOver adds to the saved
				// balance; they are not paid to the balance here.
				MisionesConfig.GetInstance().AumetarCantidadDiamantesMisionesInGame(MisionesConfig.GetInstance().GetMisionDistanciaRecompensa());
				MisionesConfig.GetInstance().SetMisionDistanciaCobrada(true);
				MisionesConfig.GetInstance().AumetarIndiceDistancia();
			}else if(MisionesConfig.GetInstance().ComprobarMisionConseguidaDiamante(player.GetDiamantes())){
				MisionesConfig.GetInstance().MisionConseguidaDamantes();
				XMLManager.EscribirMisiones(3,MisionesConfig.GetInstance().GetNumMisionDiamantesActual(),1);
				StartCoroutine(guiManager.MisionConseguida(3));
				XMLManager.EscribirCobradoMisiones(3,MisionesConfig.GetInstance().GetNumMisionDiamantesActual(),1);
				MisionesConfig.GetInstance().AumetarCantidadDiamantesMisionesInGame(MisionesConfig.GetInstance().GetMisionDiamantesRecompensa());
				MisionesConfig.GetInstance().SetMisionDiamantesCobrada(true);
				MisionesConfig.GetInstance().AumetarIndiceDiamantes();
			}
				
		}
	}
	
	/// <summary>
	/// Enum values other than the three handled leave the array unchanged.
	/// </summary>
	public void SetBoton(Botones boton, bool val){
		switch (boton) {
			case Botones.Jostick:
				botonesPulsados[0] = val;
				break;
			case Botones.Escudo:
				botonesPulsados[1] = val;
				break;
			case Botones.Turbo:
				botonesPulsados[2] = val;
				break;
			}
	}
	
	/// <summary>
	/// Returns false for any enum value not mapped to an index.
	/// </summary>
	public bool GetBoton(Botones boton){
		
		bool val = false;
		
		switch (boton) {
			case Botones.Jostick:
				val = botonesPulsados[0];
				break;
			case Botones.Escudo:
				val = botonesPulsados[1];
				break;
			case Botones.Turbo:
				val = botonesPulsados[2];
				break;
		}
		
		return val;
	}
	
	public Factoria GetFactoriaMeteoritos(){
		return algoritmosGeneracion.GetFactoriaInstanciados();
	}
	
	public void ResetBonusDiamantes(){
		AlgoritmosGeneracion.valoresBonus=1;
		materialDiamante.color=Color.white;
	}
	
	/// <summary>
	/// The gameOver check makes repeated calls do nothing while one is running, unless a revive has
	/// set it back to false.
	/// </summary>
	public IEnumerator GameOver(){
		if(!gameOver){
			gameOver = true;
			PausarSinMenu ();
			// The revive offer is only shown when the device is online and billing reported
			// support.
			if(Application.internetReachability!=NetworkReachability.NotReachable&&canMakePayments){
				guiManager.MostrarItemRevivir();
				guiManager.EliminarItemsIniciales();
				// After a fixed 2.8 second window the coroutine keeps waiting each frame while a
				// purchase is pending.
				yield return new WaitForSeconds(2.8f);
				while(esperando){
					yield return null;
				}
				// A revive spends one item from slot 0, saves it, resumes play and leaves the
				// game-over flow without touching records.
				if(itemRevivirUsado){
					itemRevivirUsado = false;
					TiendaConfig.GetInstance().itemsComprados[0]=TiendaConfig.GetInstance().itemsComprados[0]-1;
					xmlManager.EscribirDatosTiendaItem(1,TiendaConfig.GetInstance().itemsComprados[0]);
					DespausarSinMenu();
					player.ReiniciarVida();
					gameOver = false;
					yield break;
				}
			}
			decrementarAudio=true;
			yield return new WaitForSeconds(0.8f);
			decrementarAudio=false;
			newRecord = false;
			newRecordDiamantes = false;
			// Integer division turns the raw distance into the shown score, e.g. 1234 becomes 123.
			calc = Player.distanciaTierra/10;
			if(calc>PlayerConfig.GetInstance().GetRecord()){
				XMLManager.EscribirDatosGame(2,calc);
				newRecord = true;
				PlayerConfig.GetInstance().SetRecord(calc);
			}
			if(player.GetDiamantes()>PlayerConfig.GetInstance().GetRecordDiamantes()){
				XMLManager.EscribirDatosGame(5,player.GetDiamantes());
				newRecordDiamantes = true;
				PlayerConfig.GetInstance().SetRecordDiamantes(player.GetDiamantes());
			}

			PlayerConfig.GetInstance().SetTotalDistancia(PlayerConfig.GetInstance().GetTotalDistancia()+calc);
			XMLManager.EscribirDatosGame(6,PlayerConfig.GetInstance().GetTotalDistancia());
			
			
			guiManager.EliminarTodo();
			// The new balance is run diamonds plus saved balance plus mission rewards, e.g. 50 +
			// 200 + 30 = 280; it is shown, written and stored with the same sum.
			StartCoroutine(guiManager.GetGuiMenuTerminarPartida().Play(Player.distanciaTierra/10,newRecord,player.GetDiamantes(),newRecordDiamantes,player.GetDiamantes()+PlayerConfig.GetInstance().GetSaldo()+MisionesConfig.GetInstance().GetCantidadDiamantesMisionesInGame()));
			XMLManager.EscribirDatosGame(3,player.GetDiamantes()+PlayerConfig.GetInstance().GetSaldo()+MisionesConfig.GetInstance().GetCantidadDiamantesMisionesInGame());
			PlayerConfig.GetInstance().SetSaldo(player.GetDiamantes()+PlayerConfig.GetInstance().GetSaldo()+MisionesConfig.GetInstance().GetCantidadDiamantesMisionesInGame());
			// Disabling the generator stops new content after the run ends.
			algoritmosGeneracion.enabled = false;
		}
	}
	
	/// <summary>
	/// Pausar and Despausar also drive the pause menu; the SinMenu pair below does the same timing
	/// and universe pause without any menu.
	/// </summary>
	public void Pausar(){
		tiempoInicioPause = Time.time;
		pause = true;
		algoritmosGeneracion.PausarUniverso();
		guiManager.Pausar();
	}
	
	public void Despausar(){
		tiempoPause = Time.time-tiempoInicioPause;
		algoritmosGeneracion.DespausarUniverso();
		pause = false;
		guiManager.Despausar();
	}
	
	public void PausarSinMenu(){
		tiempoInicioPause = Time.time;
		pause = true;
		algoritmosGeneracion.PausarUniverso();
	}
	
	public void DespausarSinMenu(){
		tiempoPause = Time.time-tiempoInicioPause;
		algoritmosGeneracion.DespausarUniverso();
		pause = false;
	}
	
	public bool GetInvertirJostick(){
		return invertirJostick;
	}
	
	public void SetInvertirJostick(bool valor){
		// The time is only stored when inversion is turned on.
		if(valor)
			tiempoFinInvertir=Time.time;
		invertirJostick = valor;
	}
	
	public void ItemFastStartUsado(){
		// Item slot n is written to storage key n+1, the same mapping used by AumentarBonusItem.
		TiendaConfig.GetInstance().itemsComprados[1]=TiendaConfig.GetInstance().itemsComprados[1]-1;
		xmlManager.EscribirDatosTiendaItem(2,TiendaConfig.GetInstance().itemsComprados[1]);
		// Passes an end time ten seconds from now.
		player.InmaterialFastStart(Time.time+10);
	}
	
	public void ItemBonusx4Usado(){
		TiendaConfig.GetInstance().itemsComprados[2]=TiendaConfig.GetInstance().itemsComprados[2]-1;
		xmlManager.EscribirDatosTiendaItem(3,TiendaConfig.GetInstance().itemsComprados[2]);
		itemSoloX4Usado = true;
	}
	
	public void AumentarBonusItem(int tipo){ 
		// tipo is an index into itemsComprados; the text shows at the player's screen position.
		TiendaConfig.GetInstance().itemsComprados[tipo]=TiendaConfig.GetInstance().itemsComprados[tipo]+1;
		xmlManager.EscribirDatosTiendaItem(tipo+1,TiendaConfig.GetInstance().itemsComprados[tipo]);
		guiManager.MostrarTextoItem(tipo,Camera.main.WorldToScreenPoint(player.transform.position));
	}	
	
	
	
	#region compra item
	/// <summary>
	/// Null until the first inventory query succeeds; InnAppInit uses it to choose between querying
	/// and buying.
	/// </summary>
	System.Collections.Generic.List<GoogleSkuInfo> _products;
	
	public void InnAppInit()
	{
		// Set before either call so GameOver waits until a billing handler clears it.
		esperando = true;
		if(_products==null)
			GoogleIAB.queryInventory(new string[]{"pack_vidas_1"});
		else
			ComprarItemRevivir();
		
	}
	
	public void ComprarItemRevivir(){
		GoogleIAB.purchaseProduct("pack_vidas_1");
		
	}
	
	void purchaseSucceededEvent(GooglePurchase transaction)
	{
		// The product is consumed so it can be bought again, and each purchase grants three revive
		// items.
		GoogleIAB.consumeProduct(transaction.productId);
		TiendaConfig.GetInstance().itemsComprados[0]=TiendaConfig.GetInstance().itemsComprados[0]+3;
		xmlManager.EscribirDatosTiendaItem(1,TiendaConfig.GetInstance().itemsComprados[0]);
		if(!PlayerConfig.GetInstance().GetAppComprada()){
			XMLManager.EscribirDatosGame(1,1);
			PlayerConfig.GetInstance().SetAppComprada(true);
		}
		// Only a purchase made while GameOver waits clears the wait and sets itemRevivirUsado,
		// which leads to a revive.
		if(esperando){
			StartCoroutine(guiManager.EliminarLoading(0.2f,0.1f,0.2f,0.8f));
			esperando = false;
			itemRevivirUsado = true;
		}
		Debug.Log("purchased product: "+transaction.productId);
	}
	
	void purchaseFailedEvent(string error)
	{
		// Clearing the flag lets GameOver carry on to the normal end of the run.
		if(esperando){
			StartCoroutine(guiManager.EliminarLoading(0.3f,0.15f,0.3f,0.8f));
			esperando = false;
		}
		Debug.Log("purchase failed with error: "+error);
	}
	
	public bool canMakePayments = false;
	
	void queryInventorySucceededEvent(System.Collections.Generic.List<GooglePurchase> history, System.Collections.Generic.List<GoogleSkuInfo> productList)
	{
		Debug.Log("productListReceivedEvent. total products received: "+productList.Count);
		
		_products = productList;
		
		// Earlier purchases in the history are consumed before the new purchase starts.
		foreach( GooglePurchase transaction in history )
			GoogleIAB.consumeProduct(transaction.productId);
		// The purchase starts 0.1 seconds later and esperando stays true so GameOver keeps waiting
		// for its result.
		StartCoroutine(PurchaseLife());
		foreach( GoogleSkuInfo product in productList )
			Debug.Log( product.ToString() + "\n" );
		esperando = true;		
	}
	
	public IEnumerator PurchaseLife(){
		yield return new WaitForSeconds(0.1f);
		GoogleIAB.purchaseProduct("pack_vidas_1");
	}
	
	void queryInventoryFailedEvent(string error)
	{
		Debug.Log("productListRequestFailed: "+error);
		// A failed query ends the wait so the game-over flow is not stuck.
		esperando = false;
	}
	
	
	void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent");
		canMakePayments = true;
	}
	
	void billingNotSupportedEvent(string error)
	{
		Debug.Log("billingNotSupportedEvent: "+error);
		canMakePayments = false;
	}
	
	/// <summary>
	/// The billing events are static, so handlers are added here and removed in OnDisable to avoid
	/// calls on a disabled or destroyed manager.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
	}
	
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		// The ad banner is hidden when this manager is disabled.
		AdMobAndroid.hideBanner(true);
	}
	#endregion
	
	public void OnApplicationFocus(bool focus){
		// Losing focus during play opens the pause menu; the resolution is reapplied on every
		// focus change.
		if(!focus){
			if(!pause && !gameOver)
				Pausar();
		}
		Herramientas.ForzarResolucionAndroid();
	}
	
}
