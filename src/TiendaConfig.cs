/// <summary>
/// Lazily created singleton with shop state: a price table, current and stored levels for five
/// upgrades, and which skins are bought or unlocked. GetInstance builds it on first call, unlocks
/// skin 0 and fills the prices. The constructor does neither, so code should go through
/// GetInstance.
/// </summary>
[System.Serializable]
public class TiendaConfig {
	[System.NonSerialized]
	static TiendaConfig _tiendaConfig;
	public int[,] precios;
	public int nivelMotorActual;
	public int nivelRotacionActual;
	public int nivelTurboActual;
	public int nivelEscudoActual;
	public int nivelRadarActual;
	public int numSkinActual;
	
	public int nivelMotor;
	public int nivelRotacion;
	public int nivelTurbo;
	public int nivelEscudo;
	public int nivelRadar;
	
	public int maxNiveles;
	
	public int maxSkins;
	public int maxTipoItems;
	public bool[] skinsCompradas;
	public int[] itemsComprados;
	
	public bool[] skinsAbiertas;
	
	public TiendaConfig ()
	{
		// Only columns 0 to 4 are filled in each of the six rows; column 5 stays 0.
		precios = new int[6,6];
		
		numSkinActual = 1;
		
		maxNiveles = 5;
	
		maxSkins = 5;
		maxTipoItems = 3;
		// These arrays are sized from maxSkins and maxTipoItems, so those values must be assigned
		// first.
		skinsCompradas = new bool[maxSkins];
		itemsComprados = new int[maxTipoItems];
	}
	public static TiendaConfig GetInstance (  ) {
		if (_tiendaConfig == null) {
			_tiendaConfig = new TiendaConfig();
			// skinsAbiertas is created here rather than in the constructor, so a TiendaConfig
			// built with new has it null.
			_tiendaConfig.skinsAbiertas = new bool[_tiendaConfig.maxSkins];
			_tiendaConfig.skinsAbiertas[0] =  true;
			_tiendaConfig.RellenarPrecios();
		}
		return _tiendaConfig;
	}
	
	void RellenarPrecios (  ) {
		precios[0,0] = 150;
		precios[0,1] = 600;
		precios[0,2] = 1200;
		precios[0,3] = 3500;
		precios[0,4] = 8000;
		
		precios[1,0] = 150;
		precios[1,1] = 600;
		precios[1,2] = 1600;
		precios[1,3] = 4500;
		precios[1,4] = 10000;
		
		precios[2,0] = 100;
		precios[2,1] = 500;
		precios[2,2] = 1250;
		precios[2,3] = 3100;
		precios[2,4] = 8500;
		
		precios[3,0] = 100;
		precios[3,1] = 600;
		precios[3,2] = 1600;
		precios[3,3] = 4500;
		precios[3,4] = 12000;
		
		precios[4,0] = 150;
		precios[4,1] = 500;
		precios[4,2] = 1000;
		precios[4,3] = 3000;
		precios[4,4] = 6000;
		
		precios[5,0] = 0;
		precios[5,1] = 25000;
		precios[5,2] = 15000;
		precios[5,3] = 10000;
		precios[5,4] = 20000;
	}
	
	public virtual void Log (  ) {
		// Each upgrade prints as its current level followed by its stored level.
		UnityEngine.Debug.Log("Tienda : Motor " + nivelMotorActual + " / " + nivelMotor + " -- Rota " + nivelRotacionActual + " / " + nivelRotacion + " -- Turbo " + nivelTurboActual + " / " + nivelTurbo + " -- Escudo " + nivelEscudoActual + " / " + nivelEscudo + " -- Radar " + nivelRadarActual + " / " + nivelRadar);
	}
}
