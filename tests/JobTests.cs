// The jobs a player does, through the example's command loop as a user would, plus short tests of
// the components no scene holds (FollowTransform, ObliqueNear, RollABall, SimulateParticles,
// ContadorRenderDelete).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class JobTests : IDisposable
{
	// A fresh save folder per test.
	readonly string dir = Path.Combine(Path.GetTempPath(), "juego-" + Guid.NewGuid().ToString("N"));
	public void Dispose() { if (Directory.Exists(dir)) Directory.Delete(dir, true); }

	const string Tutorial = "wait 0.5\ntap flecha_verde.png\nwait 0.5\ntap flecha_verde.png\nwait 0.5\ntap flecha_verde.png\nwait 0.3\n";
	// From home to the play scene: a second tap skips the launch animation.
	const string AJugar = "wait 2\ntap en_play.png\ntap en_play.png\nwait 1\n";

	// Plays the commands on the save folder (after 'guardar' writes into it) and returns what was
	// printed. Script exceptions (the engine prints them on stderr) and command errors fail the test.
	string Jugar(string comandos, Action<string> guardar = null)
	{
		Directory.CreateDirectory(dir);
		if (guardar != null) guardar(dir);
		// A fresh start, as a new process: the game's in-memory singletons go, and the statics a run
		// leaves behind start over.
		foreach (Type t in typeof(PlayerConfig).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
				if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral) f.SetValue(null, null);
		Player.distanciaTierra = 0;
		// The engine's clock and frame count start at 0 too, so times round as in a new process.
		typeof(Host).GetField("clock", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0.0);
		typeof(Host).GetField("fixedSteps", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		typeof(Time).GetProperty("time").SetValue(null, 0f);
		typeof(Time).GetProperty("frameCount").SetValue(null, 0);
		Flurry.mostradoUnaVez = false;
		TextWriter salida = new StringWriter(), errores = new StringWriter(), antes = Console.Out, antesError = Console.Error;
		Console.SetOut(salida);
		Console.SetError(errores);
		try { Juego.Run(new StringReader(comandos), dir, 1); }
		finally { Console.SetOut(antes); Console.SetError(antesError); }
		Assert.Equal("", errores.ToString());
		Assert.DoesNotContain("\nerror: ", "\n" + salida);
		return salida.ToString();
	}

	// A save whose tutorial is done, written as XMLManager writes it.
	static void TutorialHecho(string dir)
	{
		File.WriteAllText(Path.Combine(dir, "s_game.xml"), "<datos><comprado>0</comprado><record>0</record><diamantes>0</diamantes><tutorial>1</tutorial><recordDiamantes>0</recordDiamantes><distanciaTotal>0</distanciaTotal><sonido>1</sonido><version>2</version></datos>");
	}

	string Dato(string fichero, string etiqueta)
	{
		string xml = File.ReadAllText(Path.Combine(dir, fichero));
		int i = xml.IndexOf("<" + etiqueta + ">") + etiqueta.Length + 2;
		return xml.Substring(i, xml.IndexOf('<', i) - i);
	}

	static void EnOrden(string salida, params string[] lineas)
	{
		int desde = 0;
		foreach (string l in lineas)
		{
			int i = salida.IndexOf(l, desde);
			Assert.True(i >= 0, "missing, in order: " + l + "\n" + salida);
			desde = i + l.Length;
		}
	}

	[Fact]
	public void HomePlayFlyCollectCrashScoreHome()
	{
		// A new player: the tutorial, then flying right and a little down, past the first mission's
		// planet (its discovery banner shows) and through diamonds, into a large meteor.
		string salida = Jugar(AJugar + Tutorial + "wait 0.2\npress base_jostick.png\nmove 60 -3\nwait 2.5\nscreen\nwait 1.5\nrelease\nwait 15\nscreen\ntap twitter.png\ntap score_boton_home.png\nwait 1\n");
		EnOrden(salida, "scene 1", "scene 5", "scene 4", "billing: init", "mision_cabezera.png", "game_over.png", "score_boton_home.png", "OpenURL http://twitter.com/intent/tweet?text=Playing", "Distance+", "Diamonds+", "&hashtags=", "scene 5", "scene 1");
		Assert.Equal("1", Dato("s_game.xml", "tutorial"));
		Assert.Equal("1", Dato("s_misiones.xml", "misionP1"));
		Assert.True(int.Parse(Dato("s_game.xml", "recordDiamantes")) > 0);
		// The record is where the ship hit the meteor, about 5470 from the earth's surface (547 on
		// the HUD).
		Assert.InRange(int.Parse(Dato("s_game.xml", "record")), 540, 555);
		// The balance gets the run's diamonds and the rewards of the missions reached: planet 1 (100)
		// and distance 1 (50).
		Assert.Equal("1", Dato("s_misiones.xml", "misionD1"));
		Assert.Equal(int.Parse(Dato("s_game.xml", "recordDiamantes")) + 150, int.Parse(Dato("s_game.xml", "diamantes")));
	}

	[Fact]
	public void MissionsScreenCollectsTwiceAndRedrawsTheCollectedRows()
	{
		// Planet mission 1 and distance missions 1 and 2 achieved in the save, none collected: the
		// first collect takes planet 1 and distance 1, the second distance 2.
		string salida = Jugar("wait 2\ntap en_missions.png\nwait 2\ntap boton_cobrar.png\nwait 1\ntap boton_cobrar.png\nwait 1\nscreen\n", d =>
		{
			string xml = "<datos>";
			foreach (string g in new[] { "misionesPlanetas P", "misionesDistancia D", "misionesDiamantes X", "misionesCobradasPlanetas CP", "misionesCobradasDistancia CD", "misionesCobradasDiamantes CX" })
			{
				string[] n = g.Split(' ');
				xml += "<" + n[0] + ">";
				for (int i = 1; i <= 10; i++) xml += "<mision" + n[1] + i + ">" + ((n[1] == "P" && i == 1) || (n[1] == "D" && i <= 2) ? 1 : 0) + "</mision" + n[1] + i + ">";
				xml += "</" + n[0] + ">";
			}
			File.WriteAllText(Path.Combine(d, "s_misiones.xml"), xml + "</datos>");
		});
		EnOrden(salida, "scene 5", "scene 3");
		Assert.Equal("1", Dato("s_misiones.xml", "misionCP1"));
		Assert.Equal("1", Dato("s_misiones.xml", "misionCD2"));
		Assert.Equal("250", Dato("s_game.xml", "diamantes"));
		// Both rows collected are drawn again with their next missions.
		string pantalla = salida.Split("screen:")[1];
		Assert.Contains("mision_planeta_1.png", pantalla);
		Assert.Contains("mision_distancia_2.png", pantalla);
	}

	[Fact]
	public void PauseAndResume()
	{
		// A pause from the radar, resumed; then one from the back key, where the radar, still
		// touchable, opens no second menu.
		string salida = Jugar(AJugar + "wait 0.5\ntap radar.png\nwait 1\nscreen\ntap boton_resume.png\nwait 0.5\nscreen\nkey escape\nwait 1\ntap radar.png\nwait 1\ntap boton_resume.png\nwait 0.5\nscreen\n", TutorialHecho);
		string[] pantallas = salida.Split("screen:");
		Assert.Contains("boton_resume.png", pantallas[1]);
		Assert.Contains("base_jostick.png", pantallas[2]);
		foreach (string imagen in new[] { "pause.png", "pause_text_1.png", "boton_home.png", "boton_resume.png", "score_fondo.png" })
		{
			Assert.DoesNotContain(imagen, pantallas[2]);
			Assert.DoesNotContain(imagen, pantallas[3]);
		}
	}

	[Fact]
	public void ReviveWithoutOneAsksTheStoreThenScoreFollows()
	{
		// A meteor ends the run within the first second of flight.
		string salida = Jugar(AJugar + "press base_jostick.png\nmove 60 0\nwait 1.5\nrelease\ntap item_revivir.png\nwait 4\nscreen\n", TutorialHecho);
		EnOrden(salida, "billing: queryInventory pack_vidas_1", "billing: purchaseProduct pack_vidas_1: unpaid", "purchase failed with error: unpaid", "game_over.png");
		// The camera followed the ship, and the crash's explosion played once and went.
		Transform nave = Objeto("Nave").transform;
		Assert.Equal(new Vector3(nave.position.x, nave.position.y, -100), Camera.main.transform.position);
		Assert.True(nave.position.x > 300);
		Assert.False(Objeto("Explosion").active);
	}

	static GameObject Objeto(string nombre) { return Host.Objects.First(o => o.name == nombre); }

	[Fact]
	public void MissionArrowPointsAtTheTargetPlanet()
	{
		// The first mission's planet is straight to the right of the ship at the start.
		Jugar(AJugar, TutorialHecho);
		Assert.Equal(90f, Objeto("FlechaMisiones").transform.eulerAngles.z, 1);
	}

	[Fact]
	public void HomeInterstitialFallsBackToBanner()
	{
		string salida = Jugar("wait 2\n", TutorialHecho);
		EnOrden(salida, "ads: Chartboost showInterstitial: none loaded", "didFailToLoadInterstitialEvent", "ads: AdMob banner smartBanner at BottomCenter");
	}

	[Fact]
	public void LosingFocusInARunPausesIt()
	{
		string salida = Jugar(AJugar + "wait 0.5\nfocus off\nwait 1\nfocus on\nscreen\n", TutorialHecho);
		Assert.Contains("boton_resume.png", salida.Split("screen:")[1]);
		Assert.True(GameManager.pause);
	}

	[Fact]
	public void BackKeyAtHomeQuits()
	{
		string salida = Jugar("wait 2\nkey escape\nwait 1\nscreen\n");
		EnOrden(salida, "Application.Quit", "analytics: Flurry session end");
		Assert.DoesNotContain("screen:", salida);
	}

	// A save whose tutorial is done, with turbo and shield bought and fitted at this level and this
	// many fast starts, in the shop's and ship's files as XMLManager writes them.
	static Action<string> Tienda(int nivel, int rapidos)
	{
		return d =>
		{
			TutorialHecho(d);
			File.WriteAllText(Path.Combine(d, "s_tienda.xml"), "<tienda><velocidad>0</velocidad><rotacion>0</rotacion><turbo>" + nivel + "</turbo><escudo>" + nivel + "</escudo><radar>0</radar><item1>0</item1><item2>" + rapidos + "</item2><item3>0</item3><skin1>1</skin1><skin2>0</skin2><skin3>0</skin3><skin4>0</skin4><skin5>0</skin5></tienda>");
			File.WriteAllText(Path.Combine(d, "s_nave.xml"), "<nave><velocidad>0</velocidad><rotacion>0</rotacion><turbo>" + nivel + "</turbo><escudo>" + nivel + "</escudo><radar>0</radar><skin>1</skin></nave>");
		};
	}

	[Fact]
	public void HangarFromHome()
	{
		EnOrden(Jugar("wait 2\ntap en_hangar.png\nwait 13\n"), "scene 1", "scene 5", "scene 2");
	}

	[Fact]
	public void FollowOfferPaysOnce()
	{
		// Back from the browser, a second tap opens the page again but pays nothing more.
		string salida = Jugar("wait 2\ntap facebook.png\nfocus off\nfocus on\ntap facebook.png\nwait 0.5\n");
		EnOrden(salida, "OpenURL http://www.facebook.com/", "OpenURL http://www.facebook.com/");
		Assert.Equal("300", Dato("s_game.xml", "diamantes"));
		Assert.Equal("1", Dato("s_ofertas.xml", "oferta1"));
	}

	[Fact]
	public void TurboAndShieldActThenWaitTheirCooldown()
	{
		// Not bought: a tap asks to buy them.
		Assert.Contains("mensaje_skill.png", Jugar(AJugar + "tap boton_turbo.png\nscreen\n", TutorialHecho).Split("screen:")[1]);
		// Bought (level 1, 10 s cooldowns): a tap starts each one's countdown, drawn under its button,
		// and the turbo flies the still ship past distance 100 (its hundreds digit is no longer blank);
		// taps a second later restart neither.
		string[] p = Jugar(AJugar + "tap boton_turbo.png\ntap boton_escudo.png\nscreen\nwait 1\ntap boton_turbo.png\ntap boton_escudo.png\nscreen\n", Tienda(1, 0)).Split("screen:");
		foreach (string boton in new[] { " 771,225", " 963,225" })
		{
			Assert.Contains("9.png" + boton, p[1]);
			Assert.Contains("8.png" + boton, p[2]);
		}
		Assert.DoesNotContain("_0.png 242,592", p[2]);
	}

	[Fact]
	public void FastStartItemIsUsedUp()
	{
		Jugar(AJugar + "tap item_turbo.png\nwait 0.5\n", Tienda(0, 2));
		Assert.Equal("1", Dato("s_tienda.xml", "item2"));
	}

	[Fact]
	public void BlackHoleDestroysTheShipItPulls()
	{
		// Flying down-right, into the black hole: the run ends there, 370 from the earth (HUD units).
		string salida = Jugar(AJugar + Tutorial + "wait 0.2\npress base_jostick.png\nmove 42 -42\nwait 8\nrelease\nwait 5\nscreen\n");
		Assert.Contains("game_over.png", salida);
		Assert.InRange(int.Parse(Dato("s_game.xml", "record")), 355, 370);
	}

	[Fact]
	public void OldSaveIsMigratedKeepingItsValues()
	{
		// A save from before the version tag.
		string viejo = "<datos><comprado>1</comprado><record>1234</record><diamantes>567</diamantes><tutorial>1</tutorial><recordDiamantes>89</recordDiamantes><distanciaTotal>4321</distanciaTotal><sonido>0</sonido></datos>";
		Jugar("wait 2\n", d => File.WriteAllText(Path.Combine(d, "s_game.xml"), viejo));
		Assert.Equal(viejo.Replace("</datos>", "<version>2</version></datos>"), File.ReadAllText(Path.Combine(dir, "s_game.xml")));
	}

	// ---- components no scene holds: each runs in a scene of its own ----

	static void Escena(Action construir)
	{
		Host.SceneLoader = n => construir();
		Host.LoadScene(0);
		for (int i = 0; i < 4; i++) Host.Frame();
	}

	[Fact]
	public void FollowTransformCopiesItsTargetsPosition()
	{
		GameObject objetivo = null, seguidor = null;
		Escena(() =>
		{
			objetivo = new GameObject("objetivo");
			objetivo.transform.position = new Vector3(1, 2, 3);
			seguidor = new GameObject("seguidor");
			seguidor.AddComponent<FollowTransform>().targetTransform = objetivo.transform;
		});
		Assert.Equal(new Vector3(1, 2, 3), seguidor.transform.position);
	}

	[Fact]
	public void ObliqueNearMakesThePlaneTheNearClipPlane()
	{
		Camera cam = null;
		GameObject plano = null;
		Escena(() =>
		{
			plano = new GameObject("plano");
			plano.transform.position = new Vector3(0, -2, 10);
			cam = new GameObject("camara").AddComponent<Camera>();
			// A perspective projection (near 1, far 100), as the script is written for.
			Matrix4x4 m = Matrix4x4.identity;
			m[2, 2] = -101f / 99; m[2, 3] = -200f / 99; m[3, 2] = -1; m[3, 3] = 0;
			cam.projectionMatrix = m;
			cam.gameObject.AddComponent<ObliqueNear>().plane = plano.transform;
		});
		// A point of the plane lands on the near clip plane (z/w = -1).
		Vector3 p = cam.worldToCameraMatrix.MultiplyPoint(new Vector3(3, -2, 20));
		Vector4 clip = cam.projectionMatrix * new Vector4(p.x, p.y, p.z, 1);
		Assert.Equal(-1f, clip.z / clip.w, 3);
	}

	[Fact]
	public void RollABallRollsDownTheTilt()
	{
		GameObject bola = null;
		Input.acceleration = new Vector3(0, 1, 0);
		try
		{
			Escena(() =>
			{
				bola = new GameObject("bola");
				bola.AddComponent<SphereCollider>();
				bola.AddComponent<RollABall>().speed = 600;
			});
		}
		finally { Input.acceleration = Vector3.zero; }
		// Phone y drives world -x; rolling that way turns the ball about +z.
		Assert.True(bola.transform.position.x < 0);
		float z = bola.transform.rotation.eulerAngles.z;
		Assert.True(z > 0 && z < 180, "z " + z);
	}

	[Fact]
	public void SimulateParticlesWarmsUpInWholeSeconds()
	{
		SimulateParticles s = null;
		Escena(() =>
		{
			GameObject go = new GameObject("particulas");
			s = go.AddComponent<SimulateParticles>();
			s.warmupTime = 2.5f;
			s.emitters = new[] { go.AddComponent<ParticleEmitter>(), go.AddComponent<ParticleEmitter>() };
		});
		// Three one-second steps, each over both emitters.
		foreach (ParticleEmitter e in s.emitters) Assert.Equal(3f, e.simulado);
	}

	[Fact]
	public void ContadorRenderDeleteDestroysWhatStaysOutOfViewButNotWhilePaused()
	{
		GameObject dentro = null, fuera = null;
		Escena(() =>
		{
			new GameObject("camara").AddComponent<Camera>();
			dentro = new GameObject("dentro");
			fuera = new GameObject("fuera");
			fuera.transform.position = new Vector3(100, 0, 0);
			foreach (GameObject go in new[] { dentro, fuera })
			{
				go.AddComponent<MeshRenderer>();
				go.AddComponent<ContadorRenderDelete>().tiempoAutodestruccion = 1;
			}
		});
		for (int i = 0; i < 30; i++) Host.Frame();
		Assert.True(fuera != null);
		// Past its time while paused, then one frame after the pause.
		GameManager.pause = true;
		try { for (int i = 0; i < 60; i++) Host.Frame(); }
		finally { GameManager.pause = false; }
		Assert.True(fuera != null);
		Host.Frame();
		Host.Frame();
		Assert.True(fuera == null);
		Assert.True(dentro != null);
	}
}
