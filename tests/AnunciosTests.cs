// The game's ad banners through the plug-in stand-ins: shown while the app is not bought, never once it is.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AnunciosTests
{
	class Lanzador : MonoBehaviour { }

	/// <summary>
	/// Prints nothing of its own; it returns everything written to the console while the banner
	/// coroutine runs in a fresh scene for 150 frames. The finally block puts the console back and
	/// resets the bought flag to false, even if the coroutine throws, so later tests start with an
	/// unbought app.
	/// </summary>
	static string Banner(bool appComprada)
	{
		Host.NewScene();
		PlayerConfig.GetInstance().SetAppComprada(appComprada);
		TextWriter consola = Console.Out;
		StringWriter salida = new StringWriter();
		Console.SetOut(salida);
		try
		{
			Lanzador l = new GameObject("anuncios").AddComponent<Lanzador>();
			l.StartCoroutine(Admob.BannerSmart(1, AdMobAdPlacement.BottomCenter));
			for (int i = 0; i < 150; i++) Host.Frame();
		}
		finally
		{
			Console.SetOut(consola);
			PlayerConfig.GetInstance().SetAppComprada(false);
		}
		return salida.ToString();
	}

	[Fact]
	public void BannerShownHiddenAndRefreshedWhileNotBought()
	{
		string salida = Banner(false);
		// IndexOf returns -1 for a missing line, so the chained comparisons require all three
		// lines to be present and in this order.
		int creado = salida.IndexOf("AdMob banner smartBanner at BottomCenter"), oculto = salida.IndexOf("AdMob hideBanner True"), refrescado = salida.IndexOf("AdMob refreshAd");
		Assert.True(creado >= 0 && creado < oculto && oculto < refrescado, salida);
	}

	[Fact]
	public void NoBannerOnceTheAppIsBought()
	{
		Assert.DoesNotContain("AdMob", Banner(true));
	}
}
