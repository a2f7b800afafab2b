using System;
using System.IO;
using UnityEngine;
using Xunit;

// MisionesConfig's rules (plain C#), the save round trip through XMLStart, ObjetoBasico's pause,
// and the slips of issue 7.
public class MisionesTests
{
	// A save row of 10 flags, the given ones first.
	static int[] Fila(params int[] primeras)
	{
		int[] fila = new int[10];
		primeras.CopyTo(fila, 0);
		return fila;
	}

	// The singleton outlives each test: load the same rows into the three tracks.
	static MisionesConfig Cargar(int[] conseguidas, int[] cobradas)
	{
		MisionesConfig m = MisionesConfig.GetInstance();
		m.CargarDatosPlanetas(conseguidas, cobradas);
		m.CargarDatosDistancia(conseguidas, cobradas);
		m.CargarDatosDiamantes(conseguidas, cobradas);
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
		Assert.Equal(3, m.GetNumMisionDistanciaActual());
		Assert.True(m.GetMisionDistancia());
		Assert.False(m.GetMisionDistanciaCobrada());
		Assert.Equal(Fila(1, 1, 1, 0, 1), conseguidas);
		Assert.Equal(Fila(1, 1, 0, 0, 1), cobradas);
	}

	[Fact]
	public void AllCollectedStaysOnTheLastMissionAndNoCheckFiresAgain()
	{
		MisionesConfig m = Cargar(Fila(), Fila(1, 1, 1, 1, 1, 1, 1, 1));
		Assert.Equal(MisionesConfig.maxMisionesPlanetas, m.GetNumMisionDiamantesActual());
		Assert.True(m.GetMisionDiamantesCobrada());
		Assert.False(m.ComprobarMisionConseguidaDiamante(int.MaxValue));
		Assert.False(m.ComprobarMisionConseguidaPlaneta(MisionesConfig.maxMisionesPlanetas + 1));
	}

	[Fact]
	public void DistanceCheckFiresOncePerMissionAndAdvancingBringsTheNextMissionsFlags()
	{
		MisionesConfig m = Cargar(Fila(0, 0, 1), Fila());
		Assert.False(m.ComprobarMisionConseguidaDistancia(0));
		Assert.True(m.ComprobarMisionConseguidaDistancia(int.MaxValue));
		m.MisionConseguidaDistancia();
		Assert.Equal(1, m.GetNumMisionDistanciaActual());
		Assert.False(m.ComprobarMisionConseguidaDistancia(int.MaxValue));
		m.SetMisionDistanciaCobrada(true);
		m.AumetarIndiceDistancia();
		Assert.Equal(2, m.GetNumMisionDistanciaActual());
		Assert.False(m.GetMisionDistancia());
		Assert.False(m.GetMisionDistanciaCobrada());
		Assert.True(m.ComprobarMisionConseguidaDistancia(int.MaxValue));
		m.AumetarIndiceDistancia();
		Assert.True(m.GetMisionDistancia());
	}

	[Fact]
	public void PlanetCheckOnlyForTargetPlanetNPlusOne()
	{
		MisionesConfig m = Cargar(Fila(), Fila());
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
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "misiones-" + Guid.NewGuid().ToString("N"));
		GameObject go = new GameObject();
		go.AddComponent<XMLManager>();
		XMLStart inicio = go.AddComponent<XMLStart>();
		inicio.Awake();
		inicio.Start();
		MisionesConfig m = MisionesConfig.GetInstance();
		Assert.Equal(1, m.GetNumMisionPlanetasActual());
		Assert.Equal(1, m.GetNumMisionDistanciaActual());
		Assert.Equal(1, m.GetNumMisionDiamantesActual());
		// As GameManager saves a distance mission reached in a run.
		XMLManager.EscribirMisiones(2, 1, 1);
		XMLManager.EscribirCobradoMisiones(2, 1, 1);
		inicio.Start();
		Assert.Equal(2, m.GetNumMisionDistanciaActual());
		Assert.Equal(1, m.GetNumMisionPlanetasActual());
		Directory.Delete(Application.persistentDataPath, true);
	}

	[Fact]
	public void ObjetoBasicoPauseKeepsVelocityOnceAndResumeRestoresIt()
	{
		GameObject go = new GameObject();
		Rigidbody cuerpo = go.AddComponent<Rigidbody>();
		ObjetoBasico objeto = go.AddComponent<ObjetoBasico>();
		cuerpo.velocity = new Vector3(1, 2, 3);
		cuerpo.angularVelocity = new Vector3(0, 0, 4);
		objeto.Pausar();
		Assert.True(cuerpo.isKinematic);
		cuerpo.velocity = Vector3.zero;
		objeto.Pausar();
		objeto.Despausar();
		Assert.False(cuerpo.isKinematic);
		Assert.Equal(new Vector3(1, 2, 3), cuerpo.velocity);
		Assert.Equal(new Vector3(0, 0, 4), cuerpo.angularVelocity);
	}

	[Fact]
	public void PlayerGetDiamantesReturnsTheRunsDiamonds()
	{
		Player player = new GameObject().AddComponent<Player>();
		player.ResetearDiamantes();
		player.DisminuirDiamantes(-7);
		Assert.Equal(7, player.GetDiamantes());
	}
}
