// The host's part of the scenes: each one is built in code as the engine would load it from the
// game's scene files, holding the game's components wired as their fields require. Art and audio
// are blank placeholders. Scene numbers as PlayerConfig names them: 1 home (also the launch scene),
// 2 hangar, 3 missions, 4 play, 5 bridge.
using System;
using UnityEngine;

public static class Escenas
{
	// The first scene loaded also holds the save loader and the ad components.
	static bool primera = true;

	public static void Reiniciar() { primera = true; }

	public static void Cargar(int nivel)
	{
		Console.WriteLine("scene " + nivel + (nivel == 2 ? " (hangar: its scripts are not in this project)" : ""));
		if (primera)
		{
			primera = false;
			GameObject datos = new GameObject("Datos");
			datos.AddComponent<XMLManager>();
			datos.AddComponent<XMLStart>();
			GameObject anuncios = new GameObject("Anuncios");
			anuncios.AddComponent<Admob>();
			anuncios.AddComponent<Chartboost>();
			anuncios.AddComponent<Flurry>();
			anuncios.AddComponent<Revmob>();
		}
		Camara();
		switch (nivel)
		{
			case 1: Home(); break;
			case 3: Misiones(); break;
			case 4: Play(); break;
			case 5: new GameObject("Puente").AddComponent<LoadEscenaVacia>(); break;
		}
		// Made last, so the GUI takes the frame's touch after the scene's scripts have looked at it
		// (the first toolkit to wake becomes UI.firstToolkit; play makes its own first).
		if (nivel != 4) Toolkit("UIToolkit", null);
	}

	// ---- helpers ----

	static GameObject Obj(string nombre, Transform padre, float x, float y, float escala)
	{
		GameObject go = new GameObject(nombre);
		if (padre != null) go.transform.parent = padre;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(escala, escala, 1);
		return go;
	}

	// A visible object (its renderer's material is blank).
	static GameObject Sprite(string nombre, Transform padre, float x, float y, float escala)
	{
		GameObject go = Obj(nombre, padre, x, y, escala);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static SphereCollider Esfera(GameObject go, float radio, bool trigger)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radio;
		c.isTrigger = trigger;
		return c;
	}

	static AudioClip[] Clips(int n)
	{
		AudioClip[] clips = new AudioClip[n];
		for (int i = 0; i < n; i++) clips[i] = new AudioClip();
		return clips;
	}

	static Vector2[] Frames(int n)
	{
		Vector2[] f = new Vector2[n];
		for (int i = 0; i < n; i++) f[i] = new Vector2(i / (float)n, 0);
		return f;
	}

	static Camera Camara()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -100);
		Camera cam = go.AddComponent<Camera>();
		// One world unit per pixel on the 960x640 screen.
		cam.orthographicSize = 320;
		go.AddComponent<AudioSource>();
		go.AddComponent<AudioSource>();
		return cam;
	}

	static UIToolkit Toolkit(string nombre, Transform padre)
	{
		GameObject go = new GameObject(nombre);
		if (padre != null) go.transform.parent = padre;
		return go.AddComponent<UIToolkit>();
	}

	// ---- 1 home ----

	static void Home()
	{
		GameObject m = new GameObject("MenuPrincipal");
		InputManager input = m.AddComponent<InputManager>();
		MenuPrincipal menu = m.AddComponent<MenuPrincipal>();
		menu.input = input;
		menu.audios = Clips(5);
		menu.luzHangar = Sprite("LuzHangar", null, -330, -60, 40);
		menu.luzLanzadera1 = Sprite("LuzLanzadera1", null, -40, -60, 20);
		menu.luzLanzadera2 = Sprite("LuzLanzadera2", null, 40, -60, 20);
		menu.puertaNasa = Obj("PuertaNasa", null, 0, -200, 100);
		menu.puertaNasa.AddComponent<Animation>();
		menu.puertaHangar = Obj("PuertaHangar", null, -330, -200, 100);
		menu.puertaHangar.AddComponent<Animation>();
		menu.fondoCross = Sprite("FondoCross", null, 0, 0, 960);
		menu.fondoCross.active = false;

		menu.nave = Sprite("Nave", null, 0, -150, 100);
		menu.nave.AddComponent<Animation>();
		GameObject ruedas = Obj("Ruedas", menu.nave.transform, 0, -0.4f, 1);
		menu.naveRuedas = ruedas.AddComponent<Ruedas>();
		menu.naveRuedas.rueda1 = Sprite("Rueda1", ruedas.transform, -0.3f, 0, 0.2f);
		menu.naveRuedas.rueda2 = Sprite("Rueda2", ruedas.transform, 0.3f, 0, 0.2f);
		menu.naveFuego = Sprite("Fuego", menu.nave.transform, 0, -0.6f, 0.5f);
		menu.naveFuego.active = false;

		menu.bigotes = Sprite("Bigotes", null, 0, -100, 150);
		SpriteMaterialAnimaciones anim = menu.bigotes.AddComponent<SpriteMaterialAnimaciones>();
		anim.frames1 = Frames(2); anim.frames2 = Frames(2); anim.frames3 = Frames(4); anim.frames4 = Frames(4); anim.frames5 = Frames(4);
		menu.bigotes.active = false;

		// The buildings the player can touch: launch pad (play), hangar, mission centre.
		Pulsable("Lanzadera", 0, -150, 4, input, menu);
		Pulsable("Hangar", -330, -150, 2, input, menu);
		Pulsable("CentroMisiones", 330, -150, 3, input, menu);
	}

	static void Pulsable(string nombre, float x, float y, int escena, InputManager input, MenuPrincipal menu)
	{
		GameObject go = Obj(nombre, null, x, y, 160);
		Esfera(go, 0.5f, false);
		InputObjetoPulsado p = go.AddComponent<InputObjetoPulsado>();
		p.input = input;
		p.menu = menu;
		p.numEscena = escena;
	}

	// ---- 3 missions ----

	static void Misiones()
	{
		GameObject go = new GameObject("Misiones");
		go.AddComponent<XMLManager>();
		go.AddComponent<GuiMenuMisiones>().audios = Clips(3);
	}

	// ---- 4 play ----

	static Prefabs prefabs;

	static void Play()
	{
		Camera cam = Camera.main;
		// The scrolling background must be the camera's first child.
		Sprite("Fondo", cam.transform, 0, 0, 1000).transform.localPosition = new Vector3(0, 0, 900);

		GameObject ui = new GameObject("UI");
		Toolkit("UIToolkit", ui.transform);
		UIToolkit toolkitMisiones = Toolkit("UIToolkitMisiones", ui.transform);
		if (prefabs == null) prefabs = new Prefabs();

		GameObject juego = new GameObject("GameManager");
		GameManager game = juego.AddComponent<GameManager>();
		juego.AddComponent<InputManager>();
		GuiManager gui = juego.AddComponent<GuiManager>();
		AlgoritmosGeneracion ag = juego.AddComponent<AlgoritmosGeneracion>();
		juego.AddComponent<XMLManager>();
		juego.AddComponent<GuiMenuPausarPartida>().audios = Clips(1);
		juego.AddComponent<GuiMenuTerminarPartida>().audios = Clips(6);
		game.UI = ui;
		game.audios = Clips(12);
		game.materialDiamante = prefabs.materialDiamante;
		gui.toolkitMisiones = toolkitMisiones;

		game.player = Nave(game);
		// The camera follows the ship in x and y, keeping its z: it hangs from an object that follows.
		GameObject seguidor = new GameObject("SeguirNave");
		seguidor.AddComponent<FollowTransform>().targetTransform = game.player.transform;
		cam.transform.parent = seguidor.transform;
		Universo(game);
		Zonas(ag, cam.transform);
		Plantillas(ag);
	}

	static Player Nave(GameManager game)
	{
		GameObject nave = Sprite("Nave", null, 0, 0, 60);
		nave.tag = "Player";
		nave.AddComponent<Rigidbody>();
		Esfera(nave, 0.5f, false);
		nave.AddComponent<ConstantForce>();
		nave.AddComponent<AudioSource>();
		Player p = nave.AddComponent<Player>();
		p.game = game;
		p.audioExplosion = new AudioClip();
		p.colorEstrella1 = new Color(1, 1, 0, 1);
		p.colorEstrella2 = new Color(1, 0.5f, 0, 1);
		PlayerSpriteMaterialEspecifico sprite = nave.AddComponent<PlayerSpriteMaterialEspecifico>();
		sprite.framesNormal = Frames(3);
		sprite.framesTurbo = Frames(3);
		p.sprite = sprite;
		p.respawnZone = new GameObject("RespawnZone").transform;

		p.colisionExtra = Obj("ColisionExtra", nave.transform, 0, 0, 1);
		Esfera(p.colisionExtra, 0.3f, false);
		// Shield and magnet: shown, and its trigger on, only while one of them runs.
		p.extra = Sprite("Extra", nave.transform, 0, 0, 2);
		p.extra.renderer.enabled = false;
		Esfera(p.extra, 2f, true).enabled = false;
		PlayerIman iman = p.extra.AddComponent<PlayerIman>();
		iman.player = p;
		iman.enabled = false;
		p.extraImagenes = new Texture[] { new Texture(), new Texture() };
		p.explosion = Sprite("Explosion", nave.transform, 0, 0, 1.5f);
		Explota(p.explosion);
		p.explosion.active = false;
		p.regenerarExplosion = prefabs.explosion;

		GameObject flecha = Sprite("FlechaMisiones", null, 0, 0, 30);
		flecha.active = false;
		p.flechaMisiones = flecha.AddComponent<FlechaMisiones>();
		p.flechaMisiones.player = nave;
		return p;
	}

	static void Universo(GameManager game)
	{
		// planetas[0] the earth just below the start, [1] the sun, [2] the first mission's target
		// straight to the right: under three seconds of joystick, time enough to meet the diamonds
		// spawned ahead of the ship on the way. The rest further out.
		float[,] sitio = {
			{ 0, -500, 400 }, { -4000, 3000, 800 }, { 3800, 0, 150 }, { 2500, 1500, 200 },
			{ -3000, -2500, 500 }, { 3500, -1500, 120 }, { -5000, 500, 300 }, { 5000, 4000, 350 },
			{ -2000, 6000, 300 }, { 7000, -4000, 100 }, { -7500, -6000, 250 }, { 1000, -8000, 200 } };
		game.planetas = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			GameObject p = Sprite("Planeta" + i, null, sitio[i, 0], sitio[i, 1], sitio[i, 2]);
			p.tag = "Planeta";
			Esfera(p, 0.5f, false);
			p.AddComponent<PlanetasColision>();
			if (i != 1) p.AddComponent<ObjetoBasico>();
			GameObject campo = Obj("CampoGravitatorio", p.transform, 0, 0, 1);
			// 1.5 x the planet, or more: the field reaches where the game checks a discovery
			// (400 + scale/3 from the centre, within 500).
			Esfera(campo, Math.Max(1.5f, Math.Min(400 + sitio[i, 2] / 3, 500) / sitio[i, 2]), true);
			campo.AddComponent<AtraccionGravitatoria>();
			game.planetas[i] = p;
		}

		game.luna = Sprite("Luna", null, 700, -700, 100);
		game.luna.tag = "Planeta";
		Esfera(game.luna, 0.5f, false);
		game.luna.AddComponent<ObjetoBasico>();

		// The black hole down-right of the start, where a run can reach it.
		GameObject agujero = Sprite("AgujeroNegro", null, 3000, -3000, 200);
		agujero.tag = "BlackHole";
		Esfera(agujero, 0.25f, false);
		agujero.AddComponent<DestruccionBlackHole>();
		GameObject atraccion = Obj("Atraccion", agujero.transform, 0, 0, 1);
		atraccion.tag = "BlackHole";
		Esfera(atraccion, 2f, true);
		atraccion.AddComponent<AtraccionGravitatoriaBlackHole>();

		GameObject distorsion = Sprite("CampoDistorsion", null, -4500, 4500, 600);
		Esfera(distorsion, 0.5f, true);
		distorsion.AddComponent<CampoDistorsion>();
	}

	// 24 zones just outside the view, children of the camera: 0-7 above, 8-15 below, 16-19 left,
	// 20-23 right, on the meteors' plane (z -2).
	static void Zonas(AlgoritmosGeneracion ag, Transform cam)
	{
		ag.zonasSpawn = new GameObject[24];
		for (int i = 0; i < 24; i++)
		{
			float x, y;
			if (i < 16) { x = -420 + (i % 8) * 120; y = i < 8 ? 420 : -420; }
			else { x = i < 20 ? -560 : 560; y = -240 + (i % 4) * 160; }
			ag.zonasSpawn[i] = Obj("ZonaSpawn" + i, cam, x, y, 1);
			ag.zonasSpawn[i].transform.localPosition = new Vector3(x, y, 98);
		}
	}

	// The prefabs of the play scene, with the game's Resources: assets, made once, they outlive
	// scene loads and get no messages.
	class Prefabs
	{
		public GameObject explosion, meteorito, boss, lluvia, diamantes, itemDiamante, itemIman, itemInmaterial, itemEstrella, itemItem;
		public Material materialDiamante = new Material();

		public Prefabs()
		{
			GameObject tutorial = Host.Prefab("UIToolkitTutorial");
			tutorial.AddComponent<UIToolkit>();
			Resources.Register("UIToolkitTutorial", tutorial);
			for (int i = 1; i <= 5; i++) Resources.Register("Skin/skin_" + i, new Texture());
			explosion = Asset("RegenerarExplosion", 1.5f);
			Explota(explosion);

			meteorito = Meteoro("Meteorito", 100);
			meteorito.AddComponent<ObjetoBasico>();
			// A boss: a big meteor waiting in the ship's way.
			boss = Meteoro("Boss", 300);

			lluvia = Asset("LluviaSolar", 60);
			lluvia.tag = "LluviaSolar";
			Esfera(lluvia, 0.5f, true);
			LluviaSolar ls = lluvia.AddComponent<LluviaSolar>();
			ls.audioExplo = new AudioClip();
			ls.spriteSecuencia = Secuencia(lluvia);
			lluvia.AddComponent<ObjetoBasico>();

			// A group of diamonds: a 5x5 grid, 100 units apart.
			diamantes = Host.Prefab("Diamantes");
			for (int i = 0; i < 25; i++)
			{
				GameObject d = Sprite("Diamante", diamantes.transform, (i % 5 - 2) * 100, (i / 5 - 2) * 100, 40);
				d.tag = "Diamante";
				Esfera(d, 0.5f, true);
				d.AddComponent<Diamante>().audios = new AudioClip();
				Secuencia(d);
			}
			diamantes.AddComponent<DiamantePadre>();

			BonusDiamantes bd = Item("ItemDiamantes").AddComponent<BonusDiamantes>();
			bd.audios = new AudioClip();
			bd.materialDiamante = materialDiamante;
			bd.colores = new Color[] { new Color(0, 1, 0, 1), new Color(0, 0, 1, 1), new Color(1, 0, 0, 1) };
			itemDiamante = bd.gameObject;
			itemIman = Item("ItemIman");
			itemIman.AddComponent<BonusIman>().audios = new AudioClip();
			itemInmaterial = Item("ItemInmaterial");
			itemInmaterial.AddComponent<BonusInmaterial>().audios = new AudioClip();
			itemEstrella = Item("ItemEstrella");
			itemEstrella.AddComponent<BonusEstrella>().audios = new AudioClip();
			itemItem = Item("ItemItem");
			itemItem.AddComponent<BonusItem>().audios = new AudioClip();
		}
	}

	// What the spawner clones.
	static void Plantillas(AlgoritmosGeneracion ag)
	{
		ag.prefabsMeteoritos = new GameObject[] { prefabs.meteorito };
		ag.prefabsBosses = new GameObject[] { prefabs.boss, prefabs.boss, prefabs.boss, prefabs.boss };
		ag.prefabsLluviaSolar = new GameObject[7];
		for (int i = 0; i < 7; i++) ag.prefabsLluviaSolar[i] = prefabs.lluvia;
		ag.prefabsDiamantes = new GameObject[11];
		for (int i = 0; i < 11; i++) ag.prefabsDiamantes[i] = prefabs.diamantes;
		ag.prefabsItemDiamante = prefabs.itemDiamante;
		ag.prefabsItemIman = prefabs.itemIman;
		ag.prefabsItemInmaterial = prefabs.itemInmaterial;
		ag.prefabsItemStar = prefabs.itemEstrella;
		ag.prefabItemItem = prefabs.itemItem;
	}

	static GameObject Asset(string nombre, float escala)
	{
		GameObject go = Host.Prefab(nombre);
		go.transform.localScale = new Vector3(escala, escala, 1);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static GameObject Meteoro(string nombre, float escala)
	{
		GameObject m = Asset(nombre, escala);
		m.tag = "Meteorito";
		// Heavy enough that the spawner's push sends it across the screen in about a second.
		m.AddComponent<Rigidbody>().mass = 2;
		Esfera(m, 0.5f, false);
		m.AddComponent<Meteorito>().audioExplo = new AudioClip();
		// Shown only once it explodes.
		Secuencia(m).enabled = false;
		return m;
	}

	static SpriteMaterialSecuencia Secuencia(GameObject go)
	{
		SpriteMaterialSecuencia s = go.AddComponent<SpriteMaterialSecuencia>();
		s.frames = Frames(2);
		s.framesFinales = Frames(3);
		return s;
	}

	// An explosion plays its frames once and switches itself off.
	static void Explota(GameObject go)
	{
		SpriteMaterial s = go.AddComponent<SpriteMaterial>();
		s.frames = Frames(8);
		s.desactivarTrasCiclo = true;
	}

	static GameObject Item(string nombre)
	{
		GameObject go = Asset(nombre, 60);
		Esfera(go, 0.5f, true);
		SpriteItem s = go.AddComponent<SpriteItem>();
		s.framesNormal = Frames(2);
		s.framesSecuenciaDelay = Frames(2);
		s.framesFinales = Frames(3);
		return go;
	}
}
