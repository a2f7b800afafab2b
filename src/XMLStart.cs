/*
 * On Start, creates or loads saved data through the XMLManager fetched in Awake, then copies it
 * into the PlayerConfig, TiendaConfig and MisionesConfig singletons. Game, ship and shop data
 * arrive as int arrays read by fixed index. Missions are read per type 1, 2 and 3, where a second
 * argument of 0 fills the plain arrays and 1 fills the Cobrados ones. If the stored version
 * differs from the one set in the constructor, the game and mission data are rewritten.
 */
using System;
using UnityEngine;

[Serializable]
public class XMLStart : MonoBehaviour
{
	private int version;
	private XMLManager xmlManager;
	public int[] datosGame;
	public int[] naveGame;
	public int[] tiendaGame;
	public int[] misionesGamePlanetas;
	public int[] misionesGameDistancia;
	public int[] misionesGameDiamantes;
	public int[] misionesGamePlanetasCobrados;
	public int[] misionesGameDistanciaCobrados;
	public int[] misionesGameDiamantesCobrados;

	public XMLStart()
	{
		// This value is compared with datosGame[7]; a mismatch rewrites the saved game and mission
		// data.
		version = 2;
	}

	public virtual void Awake()
	{
		xmlManager = (XMLManager)GetComponent(typeof(XMLManager));
	}

	public virtual void Start()
	{
		xmlManager.CrearXML();
		datosGame = xmlManager.LeerGame();
		naveGame = xmlManager.LeerNave();
		tiendaGame = xmlManager.LeerTienda();
		misionesGamePlanetas = xmlManager.LeerMisiones(1, 0);
		misionesGameDistancia = xmlManager.LeerMisiones(2, 0);
		misionesGameDiamantes = xmlManager.LeerMisiones(3, 0);
		misionesGamePlanetasCobrados = xmlManager.LeerMisiones(1, 1);
		misionesGameDistanciaCobrados = xmlManager.LeerMisiones(2, 1);
		misionesGameDiamantesCobrados = xmlManager.LeerMisiones(3, 1);
		MisionesConfig.GetInstance().CargarDatosPlanetas(misionesGamePlanetas, misionesGamePlanetasCobrados);
		MisionesConfig.GetInstance().CargarDatosDistancia(misionesGameDistancia, misionesGameDistanciaCobrados);
		MisionesConfig.GetInstance().CargarDatosDiamantes(misionesGameDiamantes, misionesGameDiamantesCobrados);
		PlayerConfig.GetInstance().SetOfertas(xmlManager.LeerOfertas());
		PlayerConfig.GetInstance().SetSaldo(datosGame[2]);
		PlayerConfig.GetInstance().SetRecord(datosGame[1]);
		// Flags are stored as ints where 1 means true and any other value means false.
		PlayerConfig.GetInstance().SetAppComprada((datosGame[0] == 1));
		PlayerConfig.GetInstance().SetTutorial(datosGame[3] == 1);
		PlayerConfig.GetInstance().SetRecordDiamantes(datosGame[4]);
		PlayerConfig.GetInstance().SetTotalDistancia(datosGame[5]);
		PlayerConfig.GetInstance().SetSonido(datosGame[6] == 1);
		if (datosGame[7] != version)
		{
			Debug.Log("Version " + datosGame[7] + " " + version);
			// PlayerConfig was already set from the old read; only datosGame itself is reloaded
			// here.
			xmlManager.ForzarCrearGame(datosGame, version);
			datosGame = xmlManager.LeerGame();
			Debug.Log("Version " + datosGame[7] + " " + version);
			xmlManager.ForzarCrearMisiones(misionesGamePlanetas, misionesGamePlanetasCobrados, misionesGameDistancia, misionesGameDistanciaCobrados, misionesGameDiamantes, misionesGameDiamantesCobrados);
		}
		PlayerConfig.GetInstance().SetLevelVelocidad(naveGame[0]);
		PlayerConfig.GetInstance().SetLevelRotacion(naveGame[1]);
		PlayerConfig.GetInstance().SetLevelTurbo(naveGame[2]);
		PlayerConfig.GetInstance().SetLevelEscudo(naveGame[3]);
		PlayerConfig.GetInstance().SetLevelRadar(naveGame[4]);
		PlayerConfig.GetInstance().SetSkin(naveGame[5]);
		// Ship levels go both to PlayerConfig and to TiendaConfig's Actual fields, while
		// tiendaGame supplies the shop's own levels.
		TiendaConfig.GetInstance().nivelMotorActual = naveGame[0];
		TiendaConfig.GetInstance().nivelRotacionActual = naveGame[1];
		TiendaConfig.GetInstance().nivelTurboActual = naveGame[2];
		TiendaConfig.GetInstance().nivelEscudoActual = naveGame[3];
		TiendaConfig.GetInstance().nivelRadarActual = naveGame[4];
		TiendaConfig.GetInstance().numSkinActual = naveGame[5];
		TiendaConfig.GetInstance().nivelMotor = tiendaGame[0];
		TiendaConfig.GetInstance().nivelRotacion = tiendaGame[1];
		TiendaConfig.GetInstance().nivelTurbo = tiendaGame[2];
		TiendaConfig.GetInstance().nivelEscudo = tiendaGame[3];
		TiendaConfig.GetInstance().nivelRadar = tiendaGame[4];
		int i;
		// Skin flags start at index 8, so tiendaGame needs at least 8 plus maxSkins entries.
		for (i = 0; i < TiendaConfig.GetInstance().maxSkins; i++)
		{
			TiendaConfig.GetInstance().skinsCompradas[i] = (tiendaGame[i + 8] == 1);
		}
		// Bought item counts are read from index 5 onward.
		for (i = 0; i < TiendaConfig.GetInstance().maxTipoItems; i++)
		{
			TiendaConfig.GetInstance().itemsComprados[i] = tiendaGame[i + 5];
		}
		// Missions are marked finished once the current planet mission number reaches
		// maxMisionesPlanetas.
		if (MisionesConfig.GetInstance() != null && MisionesConfig.maxMisionesPlanetas == MisionesConfig.GetInstance().GetNumMisionPlanetasActual())
		{
			MisionesConfig.GetInstance().SetMisionesTerminadas(true);
		}
	}
}
