/*
 * Checks the mission rules held by the MisionesConfig singleton, either by loading save rows built
 * with Fila straight into it through Cargar, or through scenes that Escena builds. The scene tests
 * drive XMLManager and XMLStart, GameManager, ObjetoBasico and GuiMenuMisiones by running
 * Host.Frame and Host.SetMouse. MisionesConfig, PlayerConfig and TiendaConfig keep their values
 * from one test to the next, so each test sets the values it depends on before it asserts. Escena
 * also deletes the save folder, so every scene test starts with no save on disk.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// MisionesConfig's rules (plain C#), the save round trip through XMLStart, ObjetoBasico's pause,
// and the slips of issue 7.
public class MisionesTests
{
	// A save row of 10 flags, the given ones first.
	static int[] Fila(params int[] primeras)
	{
		// Slots after the given flags stay 0, so Fila(1, 0, 1) gives 1,0,1 and then seven zeros;
		// CopyTo throws if more than ten flags are given.
		int[] fila = new int[10];
		primeras.CopyTo(fila, 0);
		return fila;
	}

	// A fresh scene with a main camera (two audio sources), a toolkit and an empty save folder.
	static UIToolkit Escena()
	{
		Host.NewScene();
		Screen.width = 960; Screen.height = 640;
		Host.SetMouse(Vector3.zero, false);
		string carpeta = Path.Combine(Path.GetTempPath(), "misiones-tests");
		// Deleting the folder before pointing persistentDataPath at it means no save from an
		// earlier test is read back.
		if (Directory.Exists(carpeta)) Directory.Delete(carpeta, true);
		Application.persistentDataPath = carpeta;
		GameObject camara = new GameObject("camara");
		// The MainCamera tag is what lets Camera.main find this camera.
		camara.tag = "MainCamera";
		camara.AddComponent<Camera>();
		camara.AddComponent<AudioSource>();
		camara.AddComponent<AudioSource>();
		return new GameObject("UI").AddComponent<UIToolkit>();
	}

	// The singleton outlives each test: load the same rows into the three tracks.
	static MisionesConfig Cargar(int[] conseguidas, int[] cobradas)
	{
		MisionesConfig m = MisionesConfig.GetInstance();
		m.CargarDatosPlanetas(conseguidas, cobradas);
		m.CargarDatosDistancia(conseguidas, cobradas);
		m.CargarDatosDiamantes(conseguidas, cobradas);
		// The singleton still holds the finished flag and the in-game diamond count from earlier
		// tests, so both are cleared here.
		m.SetMisionesTerminadas(false);
		m.ResetCantidadDiamantesMisionesInGame();
		return m;
	}

	[Fact]
	public void LoadPicksFirstUncollectedMissionAndLeavesTheSaveRowsAlone()
	{
		int[] conseguidas = Fila(1, 1, 1, 0, 1);
		int[] cobradas = Fila(1, 1, 0, 0, 1);
		MisionesConfig m = Cargar(conseguidas, cobradas);
		// Missions 1 and 2 are collected and mission 3 is the first that is not, so it becomes
		// current; its reached flag is 1 and its collected flag is 0.
		Assert.Equal(3, m.GetNumMisionDistanciaActual());
		Assert.True(m.GetMisionDistancia());
		Assert.False(m.GetMisionDistanciaCobrada());
		// The arrays are compared after the load to show that loading does not write back into the
		// rows it was given.
		Assert.Equal(Fila(1, 1, 1, 0, 1), conseguidas);
		Assert.Equal(Fila(1, 1, 0, 0, 1), cobradas);
	}

	[Fact]
	public void AllCollectedStaysOnTheLastMissionAndNoCheckFiresAgain()
	{
		// All eight missions are collected, so the current index stays on the last one instead of
		// moving past it.
		MisionesConfig m = Cargar(Fila(), Fila(1, 1, 1, 1, 1, 1, 1, 1));
		Assert.Equal(MisionesConfig.maxMisionesPlanetas, m.GetNumMisionDiamantesActual());
		Assert.True(m.GetMisionDiamantesCobrada());
		// Even int.MaxValue, and a planet number past the last mission, fire no check once every
		// mission is collected.
		Assert.False(m.ComprobarMisionConseguidaDiamante(int.MaxValue));
		Assert.False(m.ComprobarMisionConseguidaPlaneta(MisionesConfig.maxMisionesPlanetas + 1));
	}

	[Fact]
	public void DistanceCheckFiresOncePerMissionAndAdvancingBringsTheNextMissionsFlags()
	{
		MisionesConfig m = Cargar(Fila(0, 0, 1), Fila());
		// Mission 1 is current and not reached; distance 0 stays below its target, while
		// int.MaxValue passes any target.
		Assert.False(m.ComprobarMisionConseguidaDistancia(0));
		Assert.True(m.ComprobarMisionConseguidaDistancia(int.MaxValue));
		m.MisionConseguidaDistancia();
		Assert.Equal(1, m.GetNumMisionDistanciaActual());
		// Once the mission is marked reached, the same distance no longer fires until the index
		// moves on.
		Assert.False(m.ComprobarMisionConseguidaDistancia(int.MaxValue));
		m.SetMisionDistanciaCobrada(true);
		m.AumetarIndiceDistancia();
		Assert.Equal(2, m.GetNumMisionDistanciaActual());
		// Moving to mission 2 brings in that row's flags, both 0, so the check fires again.
		Assert.False(m.GetMisionDistancia());
		Assert.False(m.GetMisionDistanciaCobrada());
		Assert.True(m.ComprobarMisionConseguidaDistancia(int.MaxValue));
		m.AumetarIndiceDistancia();
		// Mission 3 is reached in the row, so its flag comes back as true after the next advance.
		Assert.True(m.GetMisionDistancia());
	}

	[Fact]
	public void PlanetCheckOnlyForTargetPlanetNPlusOne()
	{
		MisionesConfig m = Cargar(Fila(), Fila());
		// With mission 1 current, only planet 2 fires: planet 1 is one too early and planet 3 one
		// too late.
		Assert.False(m.ComprobarMisionConseguidaPlaneta(1));
		Assert.False(m.ComprobarMisionConseguidaPlaneta(3));
		Assert.True(m.ComprobarMisionConseguidaPlaneta(2));
		m.MisionConseguidaPlanetas();
		Assert.False(m.ComprobarMisionConseguidaPlaneta(2));
		m.AumetarIndicePlanetas();
		Assert.True(m.ComprobarMisionConseguidaPlaneta(3));
		// The banner shows the target planet's image: PlayerConfig's name of planet n+1.
		Assert.Equal(PlayerConfig.GetInstance().GetNombrePlanetaDescubierto(3), m.datosMisionesPlanetas[m.GetNumMisionPlanetasActual() - 1]);
	}

	[Fact]
	public void LastMissionStaysCurrentAndCollectedWhenAdvanced()
	{
		MisionesConfig m = Cargar(Fila(1, 1, 1, 1, 1, 1, 1), Fila(1, 1, 1, 1, 1, 1, 1));
		// Seven missions are collected, so the eighth is current; after it is reached and the
		// index advances, it stays current and is shown as collected.
		Assert.Equal(8, m.GetNumMisionDiamantesActual());
		Assert.True(m.ComprobarMisionConseguidaDiamante(int.MaxValue));
		m.MisionConseguidaDamantes();
		m.AumetarIndiceDiamantes();
		Assert.Equal(8, m.GetNumMisionDiamantesActual());
		Assert.True(m.GetMisionDiamantes());
		Assert.True(m.GetMisionDiamantesCobrada());
		Assert.False(m.ComprobarMisionConseguidaDiamante(int.MaxValue));
	}

	[Fact]
	public void RunRewardsAddTheCurrentMissionsRewardUntilReset()
	{
		MisionesConfig m = Cargar(Fila(), Fila());
		int primera = m.GetMisionDiamantesRecompensa();
		// The in-game sum adds each reward it is given, here missions 1 and 2, until the reset
		// sets it back to 0.
		m.AumetarCantidadDiamantesMisionesInGame(primera);
		m.AumetarIndiceDiamantes();
		m.AumetarCantidadDiamantesMisionesInGame(m.GetMisionDiamantesRecompensa());
		Assert.True(primera > 0 && m.GetMisionDiamantesRecompensa() > 0);
		Assert.Equal(primera + m.GetMisionDiamantesRecompensa(), m.GetCantidadDiamantesMisionesInGame());
		m.ResetCantidadDiamantesMisionesInGame();
		Assert.Equal(0, m.GetCantidadDiamantesMisionesInGame());
	}

	[Fact]
	public void FreshSaveStartsAtMissionOneAndACollectedMissionIsPastOnTheNextLoad()
	{
		Escena();
		GameObject go = new GameObject();
		go.AddComponent<XMLManager>();
		XMLStart inicio = go.AddComponent<XMLStart>();
		// Start is called directly, and calling it again after the writes below reloads the save
		// into the singleton.
		inicio.Start();
		MisionesConfig m = MisionesConfig.GetInstance();
		Assert.Equal(1, m.GetNumMisionPlanetasActual());
		Assert.Equal(1, m.GetNumMisionDistanciaActual());
		Assert.Equal(1, m.GetNumMisionDiamantesActual());
		// As GameManager saves a distance mission reached in a run.
		XMLManager.EscribirMisiones(2, 1, 1);
		XMLManager.EscribirCobradoMisiones(2, 1, 1);
		// After the reload, the distance track moves to mission 2 while planets stays on mission
		// 1.
		inicio.Start();
		Assert.Equal(2, m.GetNumMisionDistanciaActual());
		Assert.Equal(1, m.GetNumMisionPlanetasActual());
	}

	[Fact]
	public void ObjetoBasicoPauseKeepsVelocityOnceAndResumeRestoresIt()
	{
		Host.NewScene();
		GameObject go = new GameObject();
		Rigidbody cuerpo = go.AddComponent<Rigidbody>();
		ObjetoBasico objeto = go.AddComponent<ObjetoBasico>();
		cuerpo.velocity = new Vector3(1, 2, 3);
		cuerpo.angularVelocity = new Vector3(0, 0, 4);
		objeto.Pausar();
		Assert.True(cuerpo.isKinematic);
		cuerpo.velocity = Vector3.zero;
		// Pausing a second time keeps the velocity stored by the first pause, not the zero set in
		// between, so Despausar restores (1,2,3).
		objeto.Pausar();
		objeto.Despausar();
		Assert.False(cuerpo.isKinematic);
		Assert.Equal(new Vector3(1, 2, 3), cuerpo.velocity);
		Assert.Equal(new Vector3(0, 0, 4), cuerpo.angularVelocity);
	}

	[Fact]
	public void RainWithoutRigidbodyMovesEachFrameButNotWhilePaused()
	{
		Host.NewScene();
		GameManager.pause = false;
		ObjetoBasico lluvia = new GameObject("lluvia").AddComponent<ObjetoBasico>();
		lluvia.LanzarLluvia(new Vector3(60, 0, 0));
		Host.Frame();
		// One frame moves the rain 1 unit along x; the paused frame leaves it at 1.
		Assert.Equal(1f, lluvia.transform.position.x, 3);
		GameManager.pause = true;
		Host.Frame();
		GameManager.pause = false;
		Assert.Equal(1f, lluvia.transform.position.x, 3);
	}

	[Fact]
	public void PickedUpItemIsSavedInSlotTipoPlusOne()
	{
		Escena();
		GameObject inactivo = new GameObject("inactivo");
		inactivo.active = false;
		GameObject go = new GameObject("game");
		// The object stays inactive while materialDiamante and audios are set, so they are in
		// place when it becomes active.
		go.active = false;
		XMLManager xml = go.AddComponent<XMLManager>();
		GameManager game = go.AddComponent<GameManager>();
		game.materialDiamante = new Material();
		game.audios = new AudioClip[11];
		go.active = true;
		// Components added to an inactive object get no frame updates of their own.
		game.guiManager = inactivo.AddComponent<GuiManager>();
		game.player = inactivo.AddComponent<Player>();
		xml.CrearXML();
		TiendaConfig.GetInstance().itemsComprados = new int[3];
		game.AumentarBonusItem(2);
		int[] tienda = xml.LeerTienda();
		Assert.Equal(0, tienda[5]);
		// Item type 2 is saved in slot 7 of the shop save, not in slot 5.
		Assert.Equal(1, tienda[7]);
		Assert.Empty(Host.Errors);
	}

	// The pending total on the missions screen, read from its digit sprites ("<digit>b.png").
	static string Total(UIToolkit toolkit)
	{
		// Only six-character names such as "5b.png" match, and they are read left to right by x:
		// "1b.png" at x 10 followed by "0b.png" at x 20 gives "10".
		return string.Concat(toolkit.VisibleSprites.Where(s => s.image.Length == 6 && char.IsDigit(s.image[0]) && s.image.EndsWith("b.png")).OrderBy(s => s.position.x).Select(s => s.image[0]));
	}

	[Fact]
	public void MissionsScreenShowsThePendingTotalAndCollectsIt()
	{
		UIToolkit toolkit = Escena();
		new GameObject("xml").AddComponent<XMLManager>().CrearXML();
		MisionesConfig m = Cargar(Fila(), Fila());
		// Only planet mission 1 is reached and none is collected, so the pending total is that
		// mission's reward alone.
		m.CargarDatosPlanetas(Fila(1), Fila());
		int recompensa = m.GetMisionPlanetasRecompensa();
		// The balance starts at 0, so after collecting it should equal the reward exactly.
		PlayerConfig.GetInstance().SetSaldo(0);
		GuiMenuMisiones menu = new GameObject("menu").AddComponent<GuiMenuMisiones>();
		menu.audios = new AudioClip[3];
		Host.Frame();
		Assert.Equal(recompensa.ToString(), Total(toolkit));
		Vector3 boton = toolkit.FindButton("boton_cobrar.png").screenCenter;
		Host.SetMouse(boton, true);
		Host.Frame();
		Host.SetMouse(boton, false);
		// Pressing and then releasing over the button's centre makes one tap; the 60 frames that
		// follow give the collect time to finish.
		for (int i = 0; i < 60; i++) Host.Frame();
		Assert.Equal(recompensa, PlayerConfig.GetInstance().GetSaldo());
		Assert.Equal(2, m.GetNumMisionPlanetasActual());
		Assert.Equal("0", Total(toolkit));
		Assert.Empty(Host.Errors);
	}
}
