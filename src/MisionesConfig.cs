using System;

/// <summary>
/// Missions state singleton. Three tracks, 1 planets, 2 distance and 3 diamonds, of
/// maxMisionesPlanetas missions each. Each track has a current mission (1-based) with its achieved
/// and collected flags. Callers write the save file themselves (XMLManager.EscribirMisiones and
/// EscribirCobradoMisiones).
/// </summary>
[Serializable]
public class MisionesConfig
{
	[NonSerialized]
	public static int maxMisionesPlanetas = 8;
	[NonSerialized]
	private static MisionesConfig _misionesConfig;
	// Image name of the target planet of each planet mission: mission n asks for planet n+1.
	public string[] datosMisionesPlanetas;
	// Row = track - 1, column = mission - 1.
	private int[,] objetivos;
	private int[,] recompensas;
	private bool[,] conseguidas;
	private bool[,] cobradas;
	private int[] numMisionActual;
	private int cantidadDiamantesMisionesInGame;
	private bool misionesTerminadas;

	/// <summary>
	/// A fresh save starts at mission 1 of each track, nothing achieved or collected.
	/// </summary>
	private MisionesConfig()
	{
		objetivos = new int[3, maxMisionesPlanetas];
		recompensas = new int[3, maxMisionesPlanetas];
		conseguidas = new bool[3, maxMisionesPlanetas];
		cobradas = new bool[3, maxMisionesPlanetas];
		numMisionActual = new int[] { 1, 1, 1 };
		datosMisionesPlanetas = new string[maxMisionesPlanetas];
		RellenarMisiones();
	}

	public static MisionesConfig GetInstance()
	{
		if (_misionesConfig == null)
		{
			_misionesConfig = new MisionesConfig();
		}
		return _misionesConfig;
	}

	/// <summary>
	/// Targets and rewards are chosen here; there is no original data for them. Planet mission n
	/// targets planet n+1 (0 and 1 are the earth and the sun). Distances are in the HUD's units
	/// (Player.distanciaTierra/10) and follow the generation bands of AlgoritmosGeneracion, which
	/// run up to about 10000 HUD units. Diamond targets count the diamonds picked up in one run.
	/// </summary>
	private void RellenarMisiones()
	{
		int[] distancia = { 300, 600, 1000, 1600, 2400, 3500, 5000, 7000 };
		int[] diamantes = { 20, 50, 100, 150, 250, 400, 600, 900 };
		int[] recompensaPlanetas = { 100, 150, 200, 300, 400, 500, 750, 1000 };
		int[] recompensaDistancia = { 50, 100, 150, 200, 300, 400, 500, 750 };
		int[] recompensaDiamantes = { 50, 100, 150, 200, 300, 400, 500, 750 };
		for (int i = 0; i < maxMisionesPlanetas; i++)
		{
			datosMisionesPlanetas[i] = PlayerConfig.GetInstance().GetNombrePlanetaDescubierto(i + 2);
			objetivos[0, i] = i + 2;
			objetivos[1, i] = distancia[i];
			objetivos[2, i] = diamantes[i];
			recompensas[0, i] = recompensaPlanetas[i];
			recompensas[1, i] = recompensaDistancia[i];
			recompensas[2, i] = recompensaDiamantes[i];
		}
	}

	/// <summary>
	/// Reads a track from the save (arrays of 10, 1 = set; only the first maxMisionesPlanetas are
	/// used, and the arrays are not changed). The current mission is the first one not collected,
	/// or the last one when all are collected.
	/// </summary>
	private void CargarDatos(int tipo, int[] conseguidasXML, int[] cobradasXML)
	{
		numMisionActual[tipo] = maxMisionesPlanetas;
		for (int i = maxMisionesPlanetas - 1; i >= 0; i--)
		{
			conseguidas[tipo, i] = conseguidasXML[i] == 1;
			cobradas[tipo, i] = cobradasXML[i] == 1;
			if (!cobradas[tipo, i])
			{
				numMisionActual[tipo] = i + 1;
			}
		}
	}

	public void CargarDatosPlanetas(int[] conseguidas, int[] cobradas)
	{
		CargarDatos(0, conseguidas, cobradas);
	}

	public void CargarDatosDistancia(int[] conseguidas, int[] cobradas)
	{
		CargarDatos(1, conseguidas, cobradas);
	}

	public void CargarDatosDiamantes(int[] conseguidas, int[] cobradas)
	{
		CargarDatos(2, conseguidas, cobradas);
	}

	public int GetNumMisionPlanetasActual()
	{
		return numMisionActual[0];
	}

	public int GetNumMisionDistanciaActual()
	{
		return numMisionActual[1];
	}

	public int GetNumMisionDiamantesActual()
	{
		return numMisionActual[2];
	}

	public bool GetMisionPlaneta()
	{
		return conseguidas[0, numMisionActual[0] - 1];
	}

	public bool GetMisionDistancia()
	{
		return conseguidas[1, numMisionActual[1] - 1];
	}

	public bool GetMisionDiamantes()
	{
		return conseguidas[2, numMisionActual[2] - 1];
	}

	public bool GetMisionPlanetaCobrada()
	{
		return cobradas[0, numMisionActual[0] - 1];
	}

	public bool GetMisionDistanciaCobrada()
	{
		return cobradas[1, numMisionActual[1] - 1];
	}

	public bool GetMisionDiamantesCobrada()
	{
		return cobradas[2, numMisionActual[2] - 1];
	}

	public void SetMisionPlanetaCobrada(bool cobrada)
	{
		cobradas[0, numMisionActual[0] - 1] = cobrada;
	}

	public void SetMisionDistanciaCobrada(bool cobrada)
	{
		cobradas[1, numMisionActual[1] - 1] = cobrada;
	}

	public void SetMisionDiamantesCobrada(bool cobrada)
	{
		cobradas[2, numMisionActual[2] - 1] = cobrada;
	}

	public int GetMisionPlanetasRecompensa()
	{
		return recompensas[0, numMisionActual[0] - 1];
	}

	public int GetMisionDistanciaRecompensa()
	{
		return recompensas[1, numMisionActual[1] - 1];
	}

	public int GetMisionDiamantesRecompensa()
	{
		return recompensas[2, numMisionActual[2] - 1];
	}

	/// <summary>
	/// True while the current mission is still open: not achieved, and the track not finished
	/// (last mission collected). Each mission thus fires once.
	/// </summary>
	private bool MisionAbierta(int tipo)
	{
		int n = numMisionActual[tipo];
		return !conseguidas[tipo, n - 1] && !(n == maxMisionesPlanetas && cobradas[tipo, n - 1]);
	}

	/// <summary>
	/// Only the current target planet (n+1) counts.
	/// </summary>
	public bool ComprobarMisionConseguidaPlaneta(int planeta)
	{
		return MisionAbierta(0) && planeta == objetivos[0, numMisionActual[0] - 1];
	}

	/// <summary>
	/// distancia in the HUD's units (Player.distanciaTierra/10).
	/// </summary>
	public bool ComprobarMisionConseguidaDistancia(int distancia)
	{
		return MisionAbierta(1) && distancia >= objetivos[1, numMisionActual[1] - 1];
	}

	/// <summary>
	/// diamantes picked up in the current run.
	/// </summary>
	public bool ComprobarMisionConseguidaDiamante(int diamantes)
	{
		return MisionAbierta(2) && diamantes >= objetivos[2, numMisionActual[2] - 1];
	}

	// Marks the current mission achieved; the index does not move until AumetarIndice.
	public void MisionConseguidaPlanetas()
	{
		conseguidas[0, numMisionActual[0] - 1] = true;
	}

	public void MisionConseguidaDistancia()
	{
		conseguidas[1, numMisionActual[1] - 1] = true;
	}

	public void MisionConseguidaDamantes()
	{
		conseguidas[2, numMisionActual[2] - 1] = true;
	}

	/// <summary>
	/// Moves to the next mission, which brings its own flags. The last mission stays current and
	/// is marked collected, which finishes the track.
	/// </summary>
	private void AumetarIndice(int tipo)
	{
		if (numMisionActual[tipo] < maxMisionesPlanetas)
		{
			numMisionActual[tipo]++;
		}
		else
		{
			cobradas[tipo, maxMisionesPlanetas - 1] = true;
		}
	}

	public void AumetarIndicePlanetas()
	{
		AumetarIndice(0);
	}

	public void AumetarIndiceDistancia()
	{
		AumetarIndice(1);
	}

	public void AumetarIndiceDiamantes()
	{
		AumetarIndice(2);
	}

	// Rewards of the missions achieved in the current run, added to the balance at game over.
	public void ResetCantidadDiamantesMisionesInGame()
	{
		cantidadDiamantesMisionesInGame = 0;
	}

	public void AumetarCantidadDiamantesMisionesInGame(int cantidad)
	{
		cantidadDiamantesMisionesInGame += cantidad;
	}

	public int GetCantidadDiamantesMisionesInGame()
	{
		return cantidadDiamantesMisionesInGame;
	}

	/// <summary>
	/// Set once the planet track has reached its last mission, so no next planet mission is
	/// announced.
	/// </summary>
	public bool TodasMisionesPlanetasCompletadas()
	{
		return misionesTerminadas;
	}

	public void SetMisionesTerminadas(bool terminadas)
	{
		misionesTerminadas = terminadas;
	}
}
