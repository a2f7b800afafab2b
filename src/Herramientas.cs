/*
 * Static helpers for the sprite-based UI. They split an integer into digits, lay out one sprite
 * per digit centred on a given x, detect screen size and system language, format numbers with a
 * thousands dot, and hide or destroy sprites after a delay. ConvertIntToArray sets the shared
 * static longitudUtilizadaArray, and PrintNumsCenterized reads it right after that call, so the
 * two must stay in that order. Sprites come from UI.firstToolkit and are halved in size when
 * DetectarPantalla reports Pantalla.iPhone3g.
 */
using System;

[System.Serializable]
public class Herramientas : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Number of digits or characters written by the last conversion or print call; one static
	/// value shared by every caller.
	/// </summary>
	[System.NonSerialized]
	public static int longitudUtilizadaArray;
	/// <summary>
	/// Code set by DetectarIdioma; it stays empty until a call meets one of its ten listed
	/// languages.
	/// </summary>
	[System.NonSerialized]
	public static string idioma = string.Empty;
	
	public Herramientas (  ) {
	}
	
	/// <summary>
	/// Digits are stored least significant first. Example: 4072 with tamMax 6 gives [2,7,0,4,0,0]
	/// and sets longitudUtilizadaArray to 4.
	/// </summary>
	public static int[] ConvertIntToArray ( int numero, int tamMax ) {
		bool tamMaxSuperado = false;
		int[] digitos = new int[tamMax];
		int aux = numero;
		int posAux = 0;
		// The last digit (aux below 10) is written after the loop, so 0 still yields one digit,
		// [0,...], with length 1.
		while (aux >= 10) {
			digitos[posAux] = aux % 10;
			aux /= 10;
			posAux++;
			if (posAux == tamMax) {
				tamMaxSuperado = true;
				break;
			}
		}
		longitudUtilizadaArray = posAux + 1;
		// More digits than tamMax clamps the result to tamMax nines. For example, 1234 with tamMax
		// 3 gives 999 with length 3.
		if (tamMaxSuperado) {
			for (posAux = 0; posAux < tamMax; posAux++)
				digitos[posAux] = 9;
			longitudUtilizadaArray = tamMax;
		}
		else
			digitos[posAux] = aux;
		return digitos;
	}
	
	public static UISprite[] PrintNumsCenterized ( int numero, int tamMax, int posCenterX, System.Object posCenterY, int sizeNum, int sizePunto, int espa, string tag, UIToolkit ui ) {
		UISprite[] sprites = null;
		Pantalla pantallaActual = DetectarPantalla();
		int[] digitos = ConvertIntToArray(numero, tamMax);
		// This starts the first digit half the total width left of centre. With 4 digits, espa 2,
		// sizeNum 20 and posCenterX 480, that is 480 - 3 - 40 = 437; with sizePunto 10 the dot
		// shift below then gives 431.
		int posIni = (int)(posCenterX - (longitudUtilizadaArray - 1) * espa / 2 - longitudUtilizadaArray / 2f * sizeNum);
		// The extra slot at index longitudUtilizadaArray holds the dot sprite when there are four
		// or more digits; otherwise it stays null.
		sprites = new UISprite[longitudUtilizadaArray + 1];
		if (longitudUtilizadaArray >= 4)
			posIni -= espa / 2 + sizePunto / 2;
		for (int i = 0; i < longitudUtilizadaArray; i++) {
			if (i == 0) {
				// Digits are read from the end of digitos to undo the least-significant-first
				// order; the sprite name is digit + tag + ".png".
				sprites[i] = UI.firstToolkit.addSprite(digitos[longitudUtilizadaArray - 1 - i].ToString() + tag + ".png", 0, 0, -2);
				if (pantallaActual == Pantalla.iPhone3g)
					sprites[i].setSize(sprites[i].width / 2, sprites[i].height / 2);
				UnityEngine.Vector3 posicionY = sprites[i].position;
				posicionY.y = System.Convert.ToSingle(posCenterY);
				sprites[i].position = posicionY;
				UnityEngine.Vector3 posicionX = sprites[i].position;
				posicionX.x = posIni;
				sprites[i].position = posicionX;
				posIni += espa + sizeNum;
			}
			else {
				// The dot goes before the third digit from the right; with 5 digits it is inserted
				// when i is 2. Because i 0 is handled separately, a 3-digit number never gets one.
				// The cursor then advances by the dot's real width plus espa.
				if ((longitudUtilizadaArray - i) == 3) {
					sprites[longitudUtilizadaArray] = UI.firstToolkit.addSprite("punto" + tag + ".png", 0, 0, -2);
					if (pantallaActual == Pantalla.iPhone3g)
						sprites[longitudUtilizadaArray].setSize(sprites[longitudUtilizadaArray].width / 2, sprites[longitudUtilizadaArray].height / 2);
					UnityEngine.Vector3 posicionPuntoX = sprites[longitudUtilizadaArray].position;
					posicionPuntoX.x = posIni;
					sprites[longitudUtilizadaArray].position = posicionPuntoX;
					UnityEngine.Vector3 posicionPuntoY = sprites[longitudUtilizadaArray].position;
					posicionPuntoY.y = System.Convert.ToSingle(posCenterY);
					sprites[longitudUtilizadaArray].position = posicionPuntoY;
					posIni = (int)(posIni + (sprites[longitudUtilizadaArray].width + espa));
				}
				sprites[i] = UI.firstToolkit.addSprite(digitos[longitudUtilizadaArray - 1 - i].ToString() + tag + ".png", 0, 0, -2);
				if (pantallaActual == Pantalla.iPhone3g)
					sprites[i].setSize(sprites[i].width / 2, sprites[i].height / 2);
				UnityEngine.Vector3 posicionY = sprites[i].position;
				posicionY.y = System.Convert.ToSingle(posCenterY);
				sprites[i].position = posicionY;
				UnityEngine.Vector3 posicionX = sprites[i].position;
				posicionX.x = posIni;
				sprites[i].position = posicionX;
				posIni += espa + sizeNum;
			}
		}
		return sprites;
	}
	
	/// <summary>
	/// Draws each character of numero as its own sprite at depth posZ. The cursor advances by each
	/// sprite's actual width, so halved sprites pack tighter; the last array slot stays null.
	/// </summary>
	public static UISprite[] PrintNumerosFacilConZ ( string numero, int posCenterX, int posCenterY, int posZ, int sizeNum, int sizePunto, int espa, string tag, UIToolkit ui ) {
		UISprite[] sprites = null;
		Pantalla pantallaActual = DetectarPantalla();
		longitudUtilizadaArray = numero.Length;
		int posIni = (int)(posCenterX - (longitudUtilizadaArray - 1) * espa / 2 - longitudUtilizadaArray / 2f * sizeNum);
		sprites = new UISprite[longitudUtilizadaArray + 1];
		for (int i = 0; i < longitudUtilizadaArray; i++) {
			sprites[i] = UI.firstToolkit.addSprite(numero.Substring(i, 1) + tag + ".png", 0, 0, posZ);
			if (pantallaActual == Pantalla.iPhone3g)
				sprites[i].setSize(sprites[i].width / 2, sprites[i].height / 2);
			UnityEngine.Vector3 posicionY = sprites[i].position;
			posicionY.y = posCenterY;
			sprites[i].position = posicionY;
			UnityEngine.Vector3 posicionX = sprites[i].position;
			posicionX.x = posIni;
			sprites[i].position = posicionX;
			posIni = (int)(posIni + (espa + sprites[i].width));
		}
		return sprites;
	}
	
	/// <summary>
	/// Same layout as PrintNumerosFacilConZ with the depth fixed at -2.
	/// </summary>
	public static UISprite[] PrintNumerosFacil ( string numero, int posCenterX, int posCenterY, int sizeNum, int sizePunto, int espa, string tag, UIToolkit ui ) {
		UISprite[] sprites = null;
		Pantalla pantallaActual = DetectarPantalla();
		longitudUtilizadaArray = numero.Length;
		int posIni = (int)(posCenterX - (longitudUtilizadaArray - 1) * espa / 2 - longitudUtilizadaArray / 2f * sizeNum);
		sprites = new UISprite[longitudUtilizadaArray + 1];
		for (int i = 0; i < longitudUtilizadaArray; i++) {
			sprites[i] = UI.firstToolkit.addSprite(numero.Substring(i, 1) + tag + ".png", 0, 0, -2);
			if (pantallaActual == Pantalla.iPhone3g)
				sprites[i].setSize(sprites[i].width / 2, sprites[i].height / 2);
			UnityEngine.Vector3 posicionY = sprites[i].position;
			posicionY.y = posCenterY;
			sprites[i].position = posicionY;
			UnityEngine.Vector3 posicionX = sprites[i].position;
			posicionX.x = posIni;
			sprites[i].position = posicionX;
			posIni = (int)(posIni + (espa + sprites[i].width));
		}
		return sprites;
	}
	
	/// <summary>
	/// Logs the values comma-separated; an empty array logs just the prefix.
	/// </summary>
	public static void PrintArrayInt ( int[] array ) {
		string aux = null;
		for (int i = 0; i < array.Length; i++)
			aux += array[i] + ",";
		UnityEngine.Debug.Log("Array :" + aux);
	}
	
	/// <summary>
	/// For any other language idioma is left unchanged, so a value from an earlier call remains.
	/// </summary>
	public static void DetectarIdioma (  ) {
		if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.English)
			idioma = "en";
		else if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Spanish)
			idioma = "es";
		else if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.French)
			idioma = "fr";
		else if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.German)
			idioma = "de";
		else if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Portuguese)
			idioma = "pt";
		else if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Russian)
			idioma = "ru";
		else if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Chinese)
			idioma = "ch";
		else if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Korean)
			idioma = "kr";
		else if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Italian)
			idioma = "it";
		else if (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Japanese)
			idioma = "jp";
	}
	
	/// <summary>
	/// Returns how far the screen exceeds 960x640 on each axis, negative when smaller; 1136x640
	/// gives (176, 0). 480x320 returns zero rather than (-480, -320).
	/// </summary>
	public static UnityEngine.Vector2 DetectarMargenes (  ) {
		UnityEngine.Vector2 resolucionBase = new UnityEngine.Vector2(960, 640);
		UnityEngine.Vector2 aux = new UnityEngine.Vector2(0, 0);
		aux.x = UnityEngine.Screen.width - resolucionBase.x;
		aux.y = UnityEngine.Screen.height - resolucionBase.y;
		return UnityEngine.Screen.width == 480 && UnityEngine.Screen.height == 320 ? UnityEngine.Vector2.zero : aux;
	}
	
	/// <summary>
	/// Only exact resolutions match. 1136x640 gives iPhoem5; any other unlisted size gives
	/// iPhone4.
	/// </summary>
	public static Pantalla DetectarPantalla (  ) {
		return (UnityEngine.Screen.width == 960 && UnityEngine.Screen.height == 640) ? Pantalla.iPhone4 : (UnityEngine.Screen.width == 480 && UnityEngine.Screen.height == 320) ? Pantalla.iPhone3g : (UnityEngine.Screen.width == 1024 && UnityEngine.Screen.height == 768) ? Pantalla.iPad : (UnityEngine.Screen.width == 1136 && UnityEngine.Screen.height == 640) ? Pantalla.iPhoem5 : Pantalla.iPhone4;
	}
	
	/// <summary>
	/// These coroutines act only when started with StartCoroutine on a MonoBehaviour. After retardo
	/// seconds they hide or destroy the given sprite.
	/// </summary>
	public static System.Collections.IEnumerator RetardoHidden ( UISprite sprite, float retardo ) {
		yield return new UnityEngine.WaitForSeconds(retardo);
		sprite.hidden = true;
	}
	
	public static System.Collections.IEnumerator RetardoDestroy ( UISprite sprite, float retardo ) {
		yield return new UnityEngine.WaitForSeconds(retardo);
		sprite.destroy();
	}
	
	/// <summary>
	/// Same behaviour as the UISprite versions, for UIButton.
	/// </summary>
	public static System.Collections.IEnumerator RetardoHidden ( UIButton sprite, float retardo ) {
		yield return new UnityEngine.WaitForSeconds(retardo);
		sprite.hidden = true;
	}
	
	public static System.Collections.IEnumerator RetardoDestroy ( UIButton sprite, float retardo ) {
		yield return new UnityEngine.WaitForSeconds(retardo);
		sprite.destroy();
	}
	
	/// <summary>
	/// "12345" becomes "12.345" and "987" is returned unchanged. Anything longer than 6 characters
	/// becomes "999.999".
	/// </summary>
	public static string FormatConPunto ( string numero ) {
		string centena = null;
		string tresFinales = null;
		string aux = string.Empty;
		if (numero.Length > 3) {
			if (numero.Length > 6) {
				aux = "999.999";
			}
			else {
				centena = numero.Substring(0, numero.Length - 3);
				tresFinales = numero.Substring(numero.Length - 3, 3);
				aux = centena + "." + tresFinales;
			}
		}
		else {
			aux = numero;
		}
		return aux;
	}
	
	/// <summary>
	/// On Android only, this forces 1136x640 fullscreen unless the screen already matches one of
	/// the four sizes DetectarPantalla recognises.
	/// </summary>
	public static void ForzarResolucionAndroid (  ) {
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) {
			if (UnityEngine.Screen.width == 1136 && UnityEngine.Screen.height == 640)
				return ;
			if (UnityEngine.Screen.width == 1024 && UnityEngine.Screen.height == 768)
				return ;
			if (UnityEngine.Screen.width == 480 && UnityEngine.Screen.height == 320)
				return ;
			if (UnityEngine.Screen.width == 960 && UnityEngine.Screen.height == 640)
				return ;
			UnityEngine.Screen.SetResolution(1136, 640, true);
		}
	}
}
