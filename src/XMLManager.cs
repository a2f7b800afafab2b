/*
 * Keeps the game's saved state in five small XML files (general data, ship, shop, missions,
 * offers) under a folder chosen per platform. CrearXML must run first: it calls Plataforma to set
 * the shared static internalPath, then writes each file from its template string when the file is
 * missing or forzarCrearXML is set. Readers load a file with XmlDocument and return its leaf
 * values as an int array in document order, so callers index results by element position. Writers
 * load the whole file, replace the text of the elements with one tag name, and save the whole file
 * back. Encrypt and Decrypt turn strings into Base64 Rijndael ciphertext and back with a fixed
 * key.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Text;

[System.Serializable]
public class XMLManager : MonoBehaviour {
	/// <summary>
	/// When true, CrearXML overwrites all five files with their templates even if they already
	/// exist, which resets every saved value.
	/// </summary>
	public bool forzarCrearXML=false;
	[System.NonSerialized]
	static private string internalPath = string.Empty;
	/// <summary>
	/// The ship and shop paths are instance fields, unlike the other three, so only instance
	/// methods can reach those two files.
	/// </summary>
	private string pathNave="s_nave.xml";
	private string pathTienda="s_tienda.xml";
	[System.NonSerialized]
	static private string pathGame="s_game.xml";
	[System.NonSerialized]
	static private string pathMisiones="s_misiones.xml";
	[System.NonSerialized]
	static private string pathOfertas="s_ofertas.xml";
	
	/// <summary>
	/// Each size must equal the child count of the matching template, because readers fill an array
	/// of this length by position: game 8, ship 6, shop 13, offers 6.
	/// </summary>
	private int xmlGameSize=8;
	private int xmlNaveSize=6;
	private int xmlTiendaSize=13;
	private int xmlMisionesPlanetasSize=10;
	private int xmlMisionesDistanciaSize=10;
	private int xmlMisionesDiamantesSize=10;
	
	/// <summary>
	/// Six mission groups of ten each, read one after another by the parameterless LeerMisiones.
	/// </summary>
	private int xmlMisionesSize=30+30;
	
	private int xmlOfertasSize=6;
	
	/// <summary>
	/// Default contents written by CrearXML. The child order fixes each value's index in the arrays
	/// the readers return; for example, LeerGame()[2] is diamantes and LeerGame()[7] is version.
	/// </summary>
	private string codigoGameXML="<datos><comprado>0</comprado><record>0</record><diamantes>0</diamantes><tutorial>0</tutorial><recordDiamantes>0</recordDiamantes><distanciaTotal>0</distanciaTotal><sonido>1</sonido><version>2</version></datos>";
	private string codigoNaveXML="<nave><velocidad>0</velocidad><rotacion>0</rotacion><turbo>0</turbo><escudo>0</escudo><radar>0</radar><skin>1</skin></nave>";
	private string codigoTiendaXML="<tienda><velocidad>0</velocidad><rotacion>0</rotacion><turbo>0</turbo><escudo>0</escudo><radar>0</radar><item1>0</item1><item2>0</item2><item3>0</item3><skin1>1</skin1><skin2>0</skin2><skin3>0</skin3><skin4>0</skin4><skin5>0</skin5></tienda>";
	/// <summary>
	/// Three progress groups and three matching misionesCobradas groups, ten entries each. The tag
	/// letter plus number (misionP7, misionCD3) is the name that EscribirMisiones and
	/// EscribirCobradoMisiones build.
	/// </summary>
	private string codigoMisionesXML="<datos><misionesPlanetas><misionP1>0</misionP1><misionP2>0</misionP2><misionP3>0</misionP3><misionP4>0</misionP4><misionP5>0</misionP5><misionP6>0</misionP6><misionP7>0</misionP7><misionP8>0</misionP8><misionP9>0</misionP9><misionP10>0</misionP10></misionesPlanetas><misionesDistancia><misionD1>0</misionD1><misionD2>0</misionD2><misionD3>0</misionD3><misionD4>0</misionD4><misionD5>0</misionD5><misionD6>0</misionD6><misionD7>0</misionD7><misionD8>0</misionD8><misionD9>0</misionD9><misionD10>0</misionD10></misionesDistancia><misionesDiamantes><misionX1>0</misionX1><misionX2>0</misionX2><misionX3>0</misionX3><misionX4>0</misionX4><misionX5>0</misionX5><misionX6>0</misionX6><misionX7>0</misionX7><misionX8>0</misionX8><misionX9>0</misionX9><misionX10>0</misionX10></misionesDiamantes><misionesCobradasPlanetas><misionCP1>0</misionCP1><misionCP2>0</misionCP2><misionCP3>0</misionCP3><misionCP4>0</misionCP4><misionCP5>0</misionCP5><misionCP6>0</misionCP6><misionCP7>0</misionCP7><misionCP8>0</misionCP8><misionCP9>0</misionCP9><misionCP10>0</misionCP10></misionesCobradasPlanetas><misionesCobradasDistancia><misionCD1>0</misionCD1><misionCD2>0</misionCD2><misionCD3>0</misionCD3><misionCD4>0</misionCD4><misionCD5>0</misionCD5><misionCD6>0</misionCD6><misionCD7>0</misionCD7><misionCD8>0</misionCD8><misionCD9>0</misionCD9><misionCD10>0</misionCD10></misionesCobradasDistancia><misionesCobradasDiamantes><misionCX1>0</misionCX1><misionCX2>0</misionCX2><misionCX3>0</misionCX3><misionCX4>0</misionCX4><misionCX5>0</misionCX5><misionCX6>0</misionCX6><misionCX7>0</misionCX7><misionCX8>0</misionCX8><misionCX9>0</misionCX9><misionCX10>0</misionCX10></misionesCobradasDiamantes></datos>";
	private string codigoOfertasXML="<ofertas><oferta1>0</oferta1><oferta2>0</oferta2><oferta3>0</oferta3><oferta4>0</oferta4><oferta5>0</oferta5><oferta6>1</oferta6></ofertas>";
	
	/// <summary>
	/// Replaces the ship template in memory only. It matters only when called before CrearXML and
	/// the file is then missing or forced. Radar is always written as 0.
	/// </summary>
	public virtual void DefinirNaveXML(int velocidad, int rotacion, int turbo, int escudo, int skin){
		codigoNaveXML="<nave><velocidad>"+velocidad+"</velocidad><rotacion>"+rotacion+"</rotacion><turbo>"+turbo+"</turbo><escudo>"+escudo+"</escudo><radar>0</radar><skin>"+skin+"</skin></nave>";
	}
	
	/// <summary>
	/// Same as DefinirNaveXML for the shop template. The skin argument goes into skin1 only, and
	/// every item and the other skins stay 0.
	/// </summary>
	public virtual void DefinirTiendaXML(int velocidad, int rotacion, int turbo, int escudo, int skin){
		codigoTiendaXML="<tienda><velocidad>"+velocidad+"</velocidad><rotacion>"+rotacion+"</rotacion><turbo>"+turbo+"</turbo><escudo>"+escudo+"</escudo><radar>0</radar><item1>0</item1><item2>0</item2><item3>0</item3><skin1>"+skin+"</skin1><skin2>0</skin2><skin3>0</skin3><skin4>0</skin4><skin5>0</skin5></tienda>";
	}
	
	/// <summary>
	/// Sets internalPath first, then creates each of the five files only when it is absent, unless
	/// forzarCrearXML forces all five to be rewritten.
	/// </summary>
	public virtual void CrearXML(){
		StreamWriter writer = null;
		FileInfo myFile = null;
		Plataforma ();
		myFile = new FileInfo(internalPath+pathGame);
		// CreateText truncates an existing file, so with the flag set the old values are lost.
		if(!myFile.Exists || forzarCrearXML){
			writer = myFile.CreateText();
			writer.Write(codigoGameXML);
			writer.Close();
		}
		myFile = new FileInfo(internalPath+pathNave);
		if(!myFile.Exists || forzarCrearXML){
			writer = myFile.CreateText();
			writer.Write(codigoNaveXML);
			writer.Close();
		}
		myFile = new FileInfo(internalPath+pathTienda);
		if(!myFile.Exists || forzarCrearXML){
			writer = myFile.CreateText();
			writer.Write(codigoTiendaXML);
			writer.Close();
		}
		
		myFile = new FileInfo(internalPath+pathMisiones);
		if(!myFile.Exists || forzarCrearXML){
			writer = myFile.CreateText();
			writer.Write(codigoMisionesXML);
			writer.Close();
		}
		myFile = new FileInfo(internalPath+pathOfertas);
		if(!myFile.Exists || forzarCrearXML){
			writer = myFile.CreateText();
			writer.Write(codigoOfertasXML);
			writer.Close();
		}
	}
	
	/// <summary>
	/// Resets the game file to the template, then overlays nuevosdatos by position and, if version
	/// is nonzero, the version tag. It uses internalPath as it already stands and does not call
	/// Plataforma.
	/// </summary>
	public virtual void ForzarCrearGame(int[] nuevosdatos, int version){
		StreamWriter writer = null;
		FileInfo myFile = null;
		myFile = new FileInfo(internalPath+pathGame);
		writer = myFile.CreateText();
		writer.Write(codigoGameXML);
		writer.Close();
		MigrarDatos(internalPath+pathGame,nuevosdatos,version);
	}
	
	/// <summary>
	/// Resets the missions file. Each of the three Migrar calls then loads the file, fills one
	/// progress group and its claimed group, and saves. Each call therefore sees the previous
	/// call's output, and every array needs at least ten entries.
	/// </summary>
	public virtual void ForzarCrearMisiones(int[] planetas, int[] planetasCobrados, int[] distancia, int[] distanciaCobrados, int[] diamantes, int[] diamantesCobrados){
		StreamWriter writer = null;
		FileInfo myFile = null;
		myFile = new FileInfo(internalPath+pathMisiones);
		writer = myFile.CreateText();
		writer.Write(codigoMisionesXML);
		writer.Close();
		MigrarDatosMisionesPlaneta(planetas, planetasCobrados);
		MigrarDatosMisionesDistancia(distancia, distanciaCobrados);
		MigrarDatosMisionesDiamantes(diamantes, diamantesCobrados);
	}
	
	/// <summary>
	/// Writes nuevosdatos into the children of &lt;datos&gt; in document order and stops when the
	/// array runs out, so a shorter array keeps template values for the rest. For example,
	/// {1,500,20} sets comprado=1, record=500 and diamantes=20 only. Entries past the last child
	/// are ignored.
	/// </summary>
	private void MigrarDatos(string path, int[] nuevosdatos, int version){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(path);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("datos");
		int i=0;
		foreach (XmlNode elemlist in elemList) {
			if(nuevosdatos.Length==i){
				break;	
			}
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				if(nuevosdatos.Length==i){
					break;
				}
				hijo.InnerXml=nuevosdatos[i]+"";
				i++;
			}
		}
		// A nonzero version overrides whatever the array put into the eighth slot. Zero leaves
		// that slot as it is.
		if(version!=0){
			elemList = xmlDoc.GetElementsByTagName("version");
			Debug.Log("ENTRA "+elemList[0].InnerXml);
			elemList[0].InnerXml=version+"";
			Debug.Log("ENTRA "+elemList[0].InnerXml);
		}
		// The full document, with every change, replaces the file's contents.
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(path); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// Fills the children of misionesPlanetas and then those of misionesCobradasPlanetas from the
	/// two arrays by position. Each array needs at least as many entries as its group has children
	/// (ten in the template).
	/// </summary>
	private void MigrarDatosMisionesPlaneta(int[] planetas, int[] planetasCobrados){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathMisiones);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("misionesPlanetas");
		int i=0;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				hijo.InnerXml=planetas[i]+"";i++;
			}
		}
		elemList = xmlDoc.GetElementsByTagName("misionesCobradasPlanetas");
		// The index restarts so the claimed group also begins at array element 0.
		i=0;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				hijo.InnerXml=planetasCobrados[i]+"";i++;
			}
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathMisiones); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// Same pattern as MigrarDatosMisionesPlaneta for misionesDistancia and
	/// misionesCobradasDistancia.
	/// </summary>
	private void MigrarDatosMisionesDistancia(int[] distancia, int[] distanciaCobrados){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathMisiones);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("misionesDistancia");
		int i=0;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				hijo.InnerXml=distancia[i]+"";i++;
			}
		}
		elemList = xmlDoc.GetElementsByTagName("misionesCobradasDistancia");
		i=0;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				hijo.InnerXml=distanciaCobrados[i]+"";i++;
			}
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathMisiones); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// Same pattern for misionesDiamantes and misionesCobradasDiamantes. It runs last in
	/// ForzarCrearMisiones, so its save holds all three groups.
	/// </summary>
	private void MigrarDatosMisionesDiamantes(int[] diamantes, int[] diamantesCobrados){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathMisiones);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("misionesDiamantes");
		int i=0;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				hijo.InnerXml=diamantes[i]+"";i++;
			}
		}
		elemList = xmlDoc.GetElementsByTagName("misionesCobradasDiamantes");
		i=0;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				hijo.InnerXml=diamantesCobrados[i]+"";i++;
			}
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathMisiones); escribir.Write(datos); escribir.Close();
	}
	
	
	/// <summary>
	/// Returns the eight game values in template order: comprado, record, diamantes, tutorial,
	/// recordDiamantes, distanciaTotal, sonido, version. int.Parse requires each element to hold a
	/// plain integer, and the file must not have more children than xmlGameSize.
	/// </summary>
	public virtual int[] LeerGame(){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathGame);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("datos");
		int[] datos = new int[xmlGameSize];int contador=0;string dato;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				dato = hijo.InnerXml;
				datos[contador]=int.Parse(dato);
				contador++;
			}
		}
		return datos;
	}

	/// <summary>
	/// Returns velocidad, rotacion, turbo, escudo, radar and skin at indices 0 to 5, in file order.
	/// </summary>
	public virtual int[] LeerNave(){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathNave);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("nave");
		int[] datos = new int[xmlNaveSize];int contador=0;string dato;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				dato = hijo.InnerXml;
				datos[contador]=int.Parse(dato);
				contador++;
			}
		}
		return datos;
	}
	
	/// <summary>
	/// Returns the 13 shop values: indices 0-4 are the five stats, 5-7 are item1 to item3, and 8-12
	/// are skin1 to skin5.
	/// </summary>
	public virtual int[] LeerTienda(){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathTienda);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("tienda");
		int[] datos = new int[xmlTiendaSize];int contador=0;string dato;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				dato = hijo.InnerXml;
				datos[contador]=int.Parse(dato);
				contador++;
			}
		}
		return datos;
	}
	
	/// <summary>
	/// Returns one group of ten. tipo picks the group; cobradas 0 selects the progress group and
	/// any other value selects the misionesCobradas group. For example, (2, 1) reads
	/// misionesCobradasDistancia. A tipo other than 1 to 3 returns null.
	/// </summary>
	public virtual int[] LeerMisiones(int tipo, int cobradas){
		//tipo 1 misiones planetas 2 misiones distancia 3 misiones diamantes
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathMisiones);
		int[] datos = null;
		XmlNodeList elemList;int contador=0;string dato;
		if(tipo==1 && cobradas==0){
			datos = new int[xmlMisionesPlanetasSize];
			elemList = xmlDoc.GetElementsByTagName("misionesPlanetas");
			contador=0;
			foreach (XmlNode elemlist in elemList) {
				XmlNodeList hijos = elemlist.ChildNodes;
				foreach (XmlNode hijo in hijos) {
					dato = hijo.InnerXml;
					datos[contador]=int.Parse(dato);
					contador++;
				}
			}
		}
		// contador is reset only in the first branch, but the six conditions exclude each other,
		// so at most one branch runs and it still starts at 0.
		if(tipo==2 && cobradas==0){
			datos = new int[xmlMisionesDistanciaSize];
			elemList = xmlDoc.GetElementsByTagName("misionesDistancia");
			foreach (XmlNode elemlist in elemList) {
				XmlNodeList hijos = elemlist.ChildNodes;
				foreach (XmlNode hijo in hijos) {
					dato = hijo.InnerXml;
					datos[contador]=int.Parse(dato);
					contador++;
				}
			}
		}
		if(tipo==3 && cobradas==0){
			datos = new int[xmlMisionesDiamantesSize];
			elemList = xmlDoc.GetElementsByTagName("misionesDiamantes");
			foreach (XmlNode elemlist in elemList) {
				XmlNodeList hijos = elemlist.ChildNodes;
				foreach (XmlNode hijo in hijos) {
					dato = hijo.InnerXml;
					datos[contador]=int.Parse(dato);
					contador++;
				}
			}
		}
		if(tipo==1 && cobradas!=0){
			datos = new int[xmlMisionesPlanetasSize];
			elemList = xmlDoc.GetElementsByTagName("misionesCobradasPlanetas");
			foreach (XmlNode elemlist in elemList) {
				XmlNodeList hijos = elemlist.ChildNodes;
				foreach (XmlNode hijo in hijos) {
					dato = hijo.InnerXml;
					datos[contador]=int.Parse(dato);
					contador++;
				}
			}
		}
		
		if(tipo==2 && cobradas!=0){
			datos = new int[xmlMisionesDistanciaSize];
			elemList = xmlDoc.GetElementsByTagName("misionesCobradasDistancia");
			foreach (XmlNode elemlist in elemList) {
				XmlNodeList hijos = elemlist.ChildNodes;
				foreach (XmlNode hijo in hijos) {
					dato = hijo.InnerXml;
					datos[contador]=int.Parse(dato);
					contador++;
				}
			}
		}
		if(tipo==3 && cobradas!=0){
			datos = new int[xmlMisionesDiamantesSize];
			elemList = xmlDoc.GetElementsByTagName("misionesCobradasDiamantes");
			foreach (XmlNode elemlist in elemList) {
				XmlNodeList hijos = elemlist.ChildNodes;
				foreach (XmlNode hijo in hijos) {
					dato = hijo.InnerXml;
					datos[contador]=int.Parse(dato);
					contador++;
				}
			}
		}
		return datos;
	}
	
	/// <summary>
	/// Returns all 60 values in one array. Indices 0-9 are misionesPlanetas, 10-19
	/// misionesDistancia, 20-29 misionesDiamantes, and 30-39, 40-49 and 50-59 the claimed groups in
	/// the same order.
	/// </summary>
	public virtual int[] LeerMisiones(){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathMisiones);
		int[] datos = new int[xmlMisionesSize];
		XmlNodeList elemList;int contador=0;string dato;
		
		elemList = xmlDoc.GetElementsByTagName("misionesPlanetas");
		contador=0;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				dato = hijo.InnerXml;
				datos[contador]=int.Parse(dato);
				contador++;
			}
		}
		// contador is not reset between groups; that is what places each group directly after the
		// previous one.
		elemList = xmlDoc.GetElementsByTagName("misionesDistancia");
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				dato = hijo.InnerXml;
				datos[contador]=int.Parse(dato);
				contador++;
			}
		}
		elemList = xmlDoc.GetElementsByTagName("misionesDiamantes");
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				dato = hijo.InnerXml;
				datos[contador]=int.Parse(dato);
				contador++;
			}
		}
		elemList = xmlDoc.GetElementsByTagName("misionesCobradasPlanetas");
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				dato = hijo.InnerXml;
				datos[contador]=int.Parse(dato);
				contador++;
			}
		}
		
		elemList = xmlDoc.GetElementsByTagName("misionesCobradasDistancia");
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				dato = hijo.InnerXml;
				datos[contador]=int.Parse(dato);
				contador++;
			}
		}
		
		elemList = xmlDoc.GetElementsByTagName("misionesCobradasDiamantes");
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				dato = hijo.InnerXml;
				datos[contador]=int.Parse(dato);
				contador++;
			}
		}
		
		return datos;
	}
	
	/// <summary>
	/// Returns oferta1 to oferta6 at indices 0 to 5. In the template only oferta6 starts at 1.
	/// </summary>
	public virtual int[] LeerOfertas(){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathOfertas);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("ofertas");
		int[] datos = new int[xmlOfertasSize];int contador=0;string dato;
		foreach (XmlNode elemlist in elemList) {
			XmlNodeList hijos = elemlist.ChildNodes;
			foreach (XmlNode hijo in hijos) {
				dato = hijo.InnerXml;
				datos[contador]=int.Parse(dato);
				contador++;
			}
		}
		return datos;
	}
	
	/// <summary>
	/// Maps numDato 1 to 7 to one game tag (version has no number here) and clamps negative values
	/// to 0; for example, (3, -5) stores diamantes=0. Being static, it relies on internalPath set
	/// by an earlier Plataforma call.
	/// </summary>
	static public void EscribirDatosGame(int numDato, int valor){
		string dato1=null;
		if(numDato==1){dato1="comprado";}
		if(numDato==2){dato1="record";}
		if(numDato==3){dato1="diamantes";}
		if(numDato==4){dato1="tutorial";}
		if(numDato==5){dato1="recordDiamantes";}
		if(numDato==6){dato1="distanciaTotal";}
		if(numDato==7){dato1="sonido";}
		
		if(valor<0){valor=0;}
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathGame);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName(dato1);
		// Sets every element with that tag name. In the template each name appears exactly once.
		foreach (XmlNode elemlist in elemList) {
			elemlist.InnerXml=valor+"";
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathGame); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// numDato 1 to 6 selects a ship tag in template order. Values are stored as given, with no
	/// clamping.
	/// </summary>
	public virtual void EscribirDatosNave(int numDato, int valor){
		string dato1=null;
		if(numDato==1){dato1="velocidad";}
		if(numDato==2){dato1="rotacion";}
		if(numDato==3){dato1="turbo";}
		if(numDato==4){dato1="escudo";}
		if(numDato==5){dato1="radar";}
		if(numDato==6){dato1="skin";}
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathNave);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName(dato1);
		foreach (XmlNode elemlist in elemList) {
			elemlist.InnerXml=valor+"";
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathNave); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// numDato 1 to 5 selects a shop stat. Items and skins are written through
	/// EscribirDatosTiendaItem and EscribirDatosTiendaSkin instead.
	/// </summary>
	public virtual void EscribirDatosTiendaNoSkin(int numDato, int valor){
		string dato1=null;
		if(numDato==1){dato1="velocidad";}
		if(numDato==2){dato1="rotacion";}
		if(numDato==3){dato1="turbo";}
		if(numDato==4){dato1="escudo";}
		if(numDato==5){dato1="radar";}
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathTienda);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName(dato1);
		foreach (XmlNode elemlist in elemList) {
			elemlist.InnerXml=valor+"";
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathTienda); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// Builds the tag name from the number, so numItem 2 writes item2. A number with no matching
	/// element changes nothing, but the file is still rewritten. Negative values become 0.
	/// </summary>
	public virtual void EscribirDatosTiendaItem(int numItem, int valor){
		if(valor<0){valor=0;}
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathTienda);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("item"+numItem);
		foreach (XmlNode elemlist in elemList) {
			elemlist.InnerXml=valor+"";
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathTienda); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// numSkin 3 writes skin3. There is no clamping, unlike the item writer.
	/// </summary>
	public virtual void EscribirDatosTiendaSkin(int numSkin, int valor){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathTienda);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("skin"+numSkin);
		foreach (XmlNode elemlist in elemList) {
			elemlist.InnerXml=valor+"";
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathTienda); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// numDato picks the misionP, misionD or misionX prefix and numMision the suffix, so (2, 7, 1)
	/// stores 1 in misionD7.
	/// </summary>
	static public void EscribirMisiones(int numDato, int numMision, int valor){
		string dato1=null;
		if(numDato==1){dato1="misionP"+numMision;}
		if(numDato==2){dato1="misionD"+numMision;}
		if(numDato==3){dato1="misionX"+numMision;}
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathMisiones);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName(dato1);
		foreach (XmlNode elemlist in elemList) {
			elemlist.InnerXml=valor+"";
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathMisiones); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// Same as EscribirMisiones but targets the claimed tags misionCP, misionCD and misionCX; for
	/// example, (1, 4, 1) sets misionCP4.
	/// </summary>
	static public void EscribirCobradoMisiones(int numDato, int numMision, int valor){
		string dato1=null;
		if(numDato==1){dato1="misionCP"+numMision;}
		if(numDato==2){dato1="misionCD"+numMision;}
		if(numDato==3){dato1="misionCX"+numMision;}
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathMisiones);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName(dato1);
		foreach (XmlNode elemlist in elemList) {
			elemlist.InnerXml=valor+"";
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathMisiones); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// Writes valor into the oferta element named by the number, such as oferta6 for numOferta 6.
	/// </summary>
	static public void EscribirDatosOfertas(int numOferta, int valor){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load(internalPath+pathOfertas);
		XmlNodeList elemList = xmlDoc.GetElementsByTagName("oferta"+numOferta);
		foreach (XmlNode elemlist in elemList) {
			elemlist.InnerXml=valor+"";
		}
		string datos = xmlDoc.OuterXml;
		StreamWriter escribir = new StreamWriter(internalPath+pathOfertas); escribir.Write(datos); escribir.Close();
	}
	
	/// <summary>
	/// Used on every platform except iPhone and Android. The Files folder must already exist,
	/// because CreateText cannot create missing directories.
	/// </summary>
	public virtual string GetPCPath(){
		return Application.dataPath + "/Files/";
	}
	
	/// <summary>
	/// The result is persistentDataPath with a trailing slash, the same as the Android path.
	/// </summary>
	public virtual string GetiPhoneDocumentsPath(){
		string temp1 = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
		temp1 = temp1.Substring(0, temp1.LastIndexOf('/'));
		return Application.persistentDataPath+"/";
	}
	
	public virtual string GetAndroidDocumentsPath(){
		return Application.persistentDataPath+"/";
	}

	/// <summary>
	/// Chooses the save folder from the running platform and stores it in the static internalPath
	/// that every read and write prefixes.
	/// </summary>
	public virtual void Plataforma(){
		if (Application.platform == RuntimePlatform.IPhonePlayer){
			internalPath = GetiPhoneDocumentsPath();
		}else if (Application.platform == RuntimePlatform.Android){
			internalPath = GetAndroidDocumentsPath();
		}else {
			internalPath = GetPCPath();
		}	
	}

	/// <summary>
	/// Encodes the text as UTF-8, encrypts it with Rijndael in ECB mode with PKCS7 padding under a
	/// fixed key, and Base64-encodes the bytes. ECB uses no IV, so equal inputs always give equal
	/// outputs.
	/// </summary>
	static public string Encrypt(string toEncrypt){
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes("YOUR-32-CHAR-ENCRYPTION-KEY-HERE");
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0,toEncryptArray.Length);
		
		return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}
	
	/// <summary>
	/// Reverses Encrypt, so the key, mode and padding must match it. Input that is not valid Base64
	/// throws FormatException before any decryption.
	/// </summary>
	static public string Decrypt(string toDecrypt){
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes("YOUR-32-CHAR-ENCRYPTION-KEY-HERE");
		
		byte[] toEncryptArray = System.Convert.FromBase64String(toDecrypt);
		
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		
		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0,toEncryptArray.Length);
		
		return UTF8Encoding.UTF8.GetString(resultArray);
	}

	public virtual void Main () {}
}
