/*
 * Holds player settings and progress in memory in a lazily created singleton: scene indices, offer
 * flags, balance, records, discovered planets and ship stats. Each SetLevel method maps an upgrade
 * level from 0 to 5 to fixed stat values; any other level leaves the stats unchanged. Player
 * copies the movement, rotation and turbo force once at construction, but reads the turbo and
 * shield durations again on every physics step.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerConfig
{
	/// <summary>
	/// Two flags; MostrarOfertaSociales is true while either of them is 0.
	/// </summary>
	public int[] ofertas;
	public int escenaPuente;
	public int escenaDestinoPuente;
	public int escenaHome;
	public int escenaHangar;
	public int escenaMisiones;
	public int escenaPlay;
	[NonSerialized]
	private static PlayerConfig _playerConfig;
	private bool tutorial;
	private bool appComprada;
	private int saldo;
	private int record;
	private int recordDiamantes;
	private int totalDistancia;
	private bool sonido;
	private bool[] planetasDescubiertos;
	private string[] nombrePlanetasDescubiertos;
	private int cdTurbo;
	private int cdEscudo;
	private int duracionTurbo;
	private int duracionEscudo;
	private int velocidadMovimiento;
	private int velocidadRotacion;
	private int velocidadTurbo;
	private int amplitudRadar;
	private int numSkin;
	[NonSerialized]
	private static int numeroPlanetas = 12;

	/// <summary>
	/// Reachable only through GetInstance. The defaults match level 0 except the rotation: it
	/// starts at 3, while SetLevelRotacion(0) sets 4.
	/// </summary>
	private PlayerConfig()
	{
		escenaPuente = 5;
		escenaHome = 1;
		escenaHangar = 2;
		escenaMisiones = 3;
		escenaPlay = 4;
		cdTurbo = 12;
		cdEscudo = 12;
		duracionTurbo = 2;
		duracionEscudo = 1;
		velocidadMovimiento = 1200;
		velocidadRotacion = 3;
		velocidadTurbo = 900;
		amplitudRadar = 2000;
		numSkin = 1;
		ofertas = new int[2];
		DefinirNombrePlanetas();
		PlanetasDescubiertos();
	}

	public static PlayerConfig GetInstance()
	{
		if (_playerConfig == null)
		{
			// Created on the first call; every later call returns the same object.
			_playerConfig = new PlayerConfig();
		}
		return _playerConfig;
	}

	public virtual int[] GetOfertas()
	{
		return ofertas;
	}

	public virtual void SetOfertas(int[] of)
	{
		// Keeps the caller's array itself, so later changes to that array show through here.
		ofertas = of;
	}

	public virtual void SetOferta(int index, int val)
	{
		ofertas[index] = val;
	}

	public virtual bool MostrarOfertaSociales()
	{
		return ofertas[0] == 0 || ofertas[1] == 0;
	}

	public virtual void SetPlanetasDescubiertos(bool[] planetas)
	{
		planetasDescubiertos = planetas;
	}

	public virtual void SetPlanetaDescubierto(int index)
	{
		// The index must fall in the array's range, which is 0 to 11 with the default array.
		planetasDescubiertos[index] = true;
	}

	public virtual bool GetPlanetaDescubierto(int index)
	{
		return planetasDescubiertos[index];
	}

	public virtual string GetNombrePlanetaDescubierto(int index)
	{
		return nombrePlanetasDescubiertos[index];
	}

	public virtual int GetSaldo()
	{
		return saldo;
	}

	public virtual void SetSaldo(int nsaldo)
	{
		saldo = nsaldo;
	}

	public virtual int GetRecord()
	{
		return record;
	}

	public virtual void SetRecord(int nrecord)
	{
		record = nrecord;
	}

	public virtual int GetRecordDiamantes()
	{
		return recordDiamantes;
	}

	public virtual void SetRecordDiamantes(int nrecord)
	{
		recordDiamantes = nrecord;
	}

	public virtual int GetTotalDistancia()
	{
		return totalDistancia;
	}

	public virtual void SetTotalDistancia(int ntotalDistancia)
	{
		totalDistancia = ntotalDistancia;
	}

	public virtual bool GetAppComprada()
	{
		return appComprada;
	}

	public virtual void SetAppComprada(bool comp)
	{
		appComprada = comp;
	}

	public virtual bool GetTutorial()
	{
		return tutorial;
	}

	public virtual void SetTutorial(bool ntutorial)
	{
		tutorial = ntutorial;
	}

	public virtual bool GetSonido()
	{
		return sonido;
	}

	public virtual void SetSonido(bool nsonido)
	{
		sonido = nsonido;
	}

	public virtual int GetAmplitudRadar()
	{
		return amplitudRadar;
	}

	public virtual int GetCDTurbo()
	{
		return cdTurbo;
	}

	public virtual int GetCDEscudo()
	{
		return cdEscudo;
	}

	public virtual int GetDuracionTurbo()
	{
		return duracionTurbo;
	}

	public virtual int GetDuracionEscudo()
	{
		return duracionEscudo;
	}

	public virtual int GetVelocidadMovimiento()
	{
		return velocidadMovimiento;
	}

	public virtual int GetVelocidadRotacion()
	{
		return velocidadRotacion;
	}

	public virtual int GetVelocidadTurbo()
	{
		return velocidadTurbo;
	}

	/// <summary>
	/// The step is 100 per level up to 1600 at level 4, then 150 to reach 1750 at level 5.
	/// </summary>
	public virtual void SetLevelVelocidad(int level)
	{
		if (level == 0)
		{
			velocidadMovimiento = 1200;
		}
		else if (level == 1)
		{
			velocidadMovimiento = 1300;
		}
		else if (level == 2)
		{
			velocidadMovimiento = 1400;
		}
		else if (level == 3)
		{
			velocidadMovimiento = 1500;
		}
		else if (level == 4)
		{
			velocidadMovimiento = 1600;
		}
		else if (level == 5)
		{
			velocidadMovimiento = 1750;
		}
	}

	/// <summary>
	/// Player uses this value as the per-second LerpAngle rate toward the stick angle.
	/// </summary>
	public virtual void SetLevelRotacion(int level)
	{
		if (level == 0)
		{
			velocidadRotacion = 4;
		}
		else if (level == 1)
		{
			velocidadRotacion = 6;
		}
		else if (level == 2)
		{
			velocidadRotacion = 8;
		}
		else if (level == 3)
		{
			velocidadRotacion = 9;
		}
		else if (level == 4)
		{
			velocidadRotacion = 10;
		}
		else if (level == 5)
		{
			velocidadRotacion = 11;
		}
	}

	/// <summary>
	/// Each level sets force, cooldown and duration together. For example, level 2 gives 1100, 8
	/// and 3, so Player picks audios[5] as the turbo sound.
	/// </summary>
	public virtual void SetLevelTurbo(int level)
	{
		if (level == 0)
		{
			velocidadTurbo = 900;
			cdTurbo = 12;
			duracionTurbo = 2;
		}
		else if (level == 1)
		{
			velocidadTurbo = 1000;
			cdTurbo = 10;
			duracionTurbo = 2;
		}
		else if (level == 2)
		{
			velocidadTurbo = 1100;
			cdTurbo = 8;
			duracionTurbo = 3;
		}
		else if (level == 3)
		{
			velocidadTurbo = 1200;
			cdTurbo = 7;
			duracionTurbo = 3;
		}
		else if (level == 4)
		{
			velocidadTurbo = 1300;
			cdTurbo = 6;
			duracionTurbo = 4;
		}
		else if (level == 5)
		{
			velocidadTurbo = 1400;
			cdTurbo = 5;
			duracionTurbo = 4;
		}
	}

	/// <summary>
	/// The cooldown falls from 12 to 5 as the duration rises from 1 to 3 seconds.
	/// </summary>
	public virtual void SetLevelEscudo(int level)
	{
		if (level == 0)
		{
			cdEscudo = 12;
			duracionEscudo = 1;
		}
		else if (level == 1)
		{
			cdEscudo = 10;
			duracionEscudo = 1;
		}
		else if (level == 2)
		{
			cdEscudo = 8;
			duracionEscudo = 2;
		}
		else if (level == 3)
		{
			cdEscudo = 7;
			duracionEscudo = 2;
		}
		else if (level == 4)
		{
			cdEscudo = 6;
			duracionEscudo = 3;
		}
		else if (level == 5)
		{
			cdEscudo = 5;
			duracionEscudo = 3;
		}
	}

	/// <summary>
	/// The range grows by 2000 per level, from 2000 to 12000.
	/// </summary>
	public virtual void SetLevelRadar(int level)
	{
		if (level == 0)
		{
			amplitudRadar = 2000;
		}
		else if (level == 1)
		{
			amplitudRadar = 4000;
		}
		else if (level == 2)
		{
			amplitudRadar = 6000;
		}
		else if (level == 3)
		{
			amplitudRadar = 8000;
		}
		else if (level == 4)
		{
			amplitudRadar = 10000;
		}
		else if (level == 5)
		{
			amplitudRadar = 12000;
		}
	}

	public virtual void SetSkin(int val)
	{
		numSkin = val;
	}

	public virtual int GetSkin()
	{
		return numSkin;
	}

	private void DefinirNombrePlanetas()
	{
		nombrePlanetasDescubiertos = new string[numeroPlanetas];
		// The order of these names fixes the meaning of each planet index used by the discovery
		// accessors.
		nombrePlanetasDescubiertos[0] = "tierra";
		nombrePlanetasDescubiertos[1] = "sol";
		nombrePlanetasDescubiertos[2] = "venus";
		nombrePlanetasDescubiertos[3] = "marte";
		nombrePlanetasDescubiertos[4] = "jupiter";
		nombrePlanetasDescubiertos[5] = "mercurio";
		nombrePlanetasDescubiertos[6] = "urano";
		nombrePlanetasDescubiertos[7] = "saturno";
		nombrePlanetasDescubiertos[8] = "neptuno";
		nombrePlanetasDescubiertos[9] = "pluton";
		nombrePlanetasDescubiertos[10] = "kaio";
		nombrePlanetasDescubiertos[11] = "namek";
	}

	private void PlanetasDescubiertos()
	{
		planetasDescubiertos = new bool[numeroPlanetas];
		for (int i = 0; i < numeroPlanetas; i++)
		{
			planetasDescubiertos[i] = false;
		}
	}
}
