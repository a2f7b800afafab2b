// The command loop: starts the game at its launch scene and plays it from commands, one a line.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Juego
{
	// Where the finger is, in engine screen pixels (y up from the bottom).
	Vector3 dedo;
	public bool Terminado { get; private set; }

	// The game's start: save folder, engine seed, then the launch scene (home, 1).
	public Juego(string dataDir, int? seed)
	{
		Application.persistentDataPath = dataDir;
		Host.SetMouse(Vector3.zero, false);
		if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
		Host.SceneLoader = Escenas.Cargar;
		Escenas.Reiniciar();
		// Starts on the same step of the engine's cycle of frames and physics steps as a fresh
		// process does (frame 0), so the same commands and seed replay the same game.
		Host.NewScene();
		while (Time.frameCount % 6 != 0) Host.Frame();
		Host.LoadScene(PlayerConfig.GetInstance().escenaHome);
	}

	public static void Run(TextReader input, string dataDir, int? seed)
	{
		Juego juego = new Juego(dataDir, seed);
		string line;
		while (!juego.Terminado && (line = input.ReadLine()) != null) juego.Command(line);
		juego.Salir();
	}

	// End of input or quit: the app closes.
	public void Salir()
	{
		Terminado = true;
		Host.Quit();
	}

	public void Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try { Ejecutar(w); }
		catch (FormatException) { Console.WriteLine("error: bad number in '" + line.Trim() + "'"); }
		if (Host.QuitRequested) Terminado = true;
	}

	void Ejecutar(string[] w)
	{
		switch (w[0])
		{
			case "wait":
				if (w.Length != 2) { Uso(); return; }
				Frames((int)Math.Round(Numero(w[1]) * 60));
				break;
			case "tap":
				if (w.Length != 2 || !Tocar(w[1], 0, 0)) return;
				Frames(3);
				Host.SetMouse(dedo, false);
				Frames(3);
				break;
			case "press":
				if ((w.Length != 2 && w.Length != 4) || !Tocar(w[1], w.Length == 4 ? Numero(w[2]) : 0, w.Length == 4 ? Numero(w[3]) : 0)) return;
				Frames(1);
				break;
			case "move":
				if (w.Length != 3) { Uso(); return; }
				dedo += new Vector3(Numero(w[1]), Numero(w[2]), 0);
				Host.SetMouse(dedo, true);
				Frames(1);
				break;
			case "release":
				Host.SetMouse(dedo, false);
				Frames(1);
				break;
			case "key":
				if (w.Length != 2 || w[1] != "escape") { Uso(); return; }
				Host.PressKey(KeyCode.Escape);
				Frames(1);
				break;
			case "focus":
				if (w.Length != 2 || (w[1] != "on" && w[1] != "off")) { Uso(); return; }
				Host.Focus(w[1] == "on");
				Frames(1);
				break;
			case "screen":
				Pantalla();
				break;
			case "quit":
				Terminado = true;
				break;
			default:
				Uso();
				break;
		}
	}

	static void Uso()
	{
		Console.WriteLine("error: commands are wait S, tap IMAGE, press IMAGE [DX DY], move DX DY, release, key escape, focus off|on, screen, quit");
	}

	static float Numero(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	void Frames(int n)
	{
		for (int i = 0; i < n && !Host.QuitRequested; i++) Host.Frame();
	}

	// Puts the finger down on the visible button drawn with this image, DX,DY pixels from its centre.
	bool Tocar(string imagen, float dx, float dy)
	{
		UIButton boton = null;
		foreach (UIToolkit ui in Toolkits())
		{
			UIButton b = ui.FindButton(imagen);
			if (b != null && (boton == null || b.position.z <= boton.position.z)) boton = b;
		}
		if (boton == null)
		{
			Console.WriteLine("error: no visible button " + imagen);
			return false;
		}
		dedo = boton.screenCenter + new Vector3(dx, dy, 0);
		Host.SetMouse(dedo, true);
		return true;
	}

	static System.Collections.Generic.IEnumerable<UIToolkit> Toolkits()
	{
		foreach (GameObject go in Host.Objects)
		{
			UIToolkit ui = go.GetComponent<UIToolkit>();
			if (ui != null && go.activeInHierarchy) yield return ui;
		}
	}

	// The sprites drawn, back to front: image and centre in screen pixels (y up from the bottom).
	static void Pantalla()
	{
		Console.WriteLine("screen:");
		foreach (UIToolkit ui in Toolkits())
			foreach (UISprite s in ui.VisibleSprites)
			{
				if (s.color.a <= 0) continue;
				Vector3 c = s.screenCenter;
				Console.WriteLine("  " + s.image + " " + Math.Round(c.x) + "," + Math.Round(c.y) + (s is UIButton ? " button" : ""));
			}
	}
}
