using System;

[Serializable]
public class MisionesConfig
{
	public static int maxMisionesPlanetas = 8;
	public string[] datosMisionesPlanetas;
	public static MisionesConfig GetInstance()
	{
		throw new NotImplementedException();
	}
	
	public void CargarDatosPlanetas(int[] conseguidas, int[] cobradas)
	{
		throw new NotImplementedException();
	}
	
	public void CargarDatosDistancia(int[] conseguidas, int[] cobradas)
	{
		throw new NotImplementedException();
	}
	
	public void CargarDatosDiamantes(int[] conseguidas, int[] cobradas)
	{
		throw new NotImplementedException();
	}
	
	public int GetNumMisionPlanetasActual()
	{
		throw new NotImplementedException();
	}
	
	public int GetNumMisionDistanciaActual()
	{
		throw new NotImplementedException();
	}
	
	public int GetNumMisionDiamantesActual()
	{
		throw new NotImplementedException();
	}
	
	public bool GetMisionPlaneta()
	{
		throw new NotImplementedException();
	}
	
	public bool GetMisionDistancia()
	{
		throw new NotImplementedException();
	}
	
	public bool GetMisionDiamantes()
	{
		throw new NotImplementedException();
	}
	
	public bool GetMisionPlanetaCobrada()
	{
		throw new NotImplementedException();
	}
	
	public bool GetMisionDistanciaCobrada()
	{
		throw new NotImplementedException();
	}
	
	public bool GetMisionDiamantesCobrada()
	{
		throw new NotImplementedException();
	}
	
	public void SetMisionPlanetaCobrada(bool cobrada)
	{
		throw new NotImplementedException();
	}
	
	public void SetMisionDistanciaCobrada(bool cobrada)
	{
		throw new NotImplementedException();
	}
	
	public void SetMisionDiamantesCobrada(bool cobrada)
	{
		throw new NotImplementedException();
	}
	
	public int GetMisionPlanetasRecompensa()
	{
		throw new NotImplementedException();
	}
	
	public int GetMisionDistanciaRecompensa()
	{
		throw new NotImplementedException();
	}
	
	public int GetMisionDiamantesRecompensa()
	{
		throw new NotImplementedException();
	}
	
	public bool ComprobarMisionConseguidaPlaneta(int planeta)
	{
		throw new NotImplementedException();
	}
	
	public bool ComprobarMisionConseguidaDistancia(int distancia)
	{
		throw new NotImplementedException();
	}
	
	public bool ComprobarMisionConseguidaDiamante(int diamantes)
	{
		throw new NotImplementedException();
	}
	
	public void MisionConseguidaPlanetas()
	{
		throw new NotImplementedException();
	}
	
	public void MisionConseguidaDistancia()
	{
		throw new NotImplementedException();
	}
	
	public void MisionConseguidaDamantes()
	{
		throw new NotImplementedException();
	}
	
	public void AumetarIndicePlanetas()
	{
		throw new NotImplementedException();
	}
	
	public void AumetarIndiceDistancia()
	{
		throw new NotImplementedException();
	}
	
	public void AumetarIndiceDiamantes()
	{
		throw new NotImplementedException();
	}
	
	public void ResetCantidadDiamantesMisionesInGame()
	{
		throw new NotImplementedException();
	}
	
	public void AumetarCantidadDiamantesMisionesInGame(int cantidad)
	{
		throw new NotImplementedException();
	}
	
	public int GetCantidadDiamantesMisionesInGame()
	{
		throw new NotImplementedException();
	}
	
	public bool TodasMisionesPlanetasCompletadas()
	{
		throw new NotImplementedException();
	}
	
	public void SetMisionesTerminadas(bool terminadas)
	{
		throw new NotImplementedException();
	}
	
}
