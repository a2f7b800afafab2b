/*
 * Starts an analytics and ad session on Awake and prefetches a full-screen ad for the space "full"
 * on Start. It also offers static calls to show that ad or to log a cross-promo event.
 */
using System;
using UnityEngine;

[Serializable]
public class Flurry : MonoBehaviour
{
    [NonSerialized]
    public static bool mostradoUnaVez;

    public Flurry()
    {
    }

    public virtual void Awake()
    {
        FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, false);
    }

    public virtual void Start()
    {
        FlurryAndroid.fetchAdsForSpace("full", FlurryAdPlacement.FullScreen);
    }

    public static void LanzarFlurry()
    {
        // The static flag limits the ad to one showing while it stays set. LanzarCrossPromo also
        // sets it, which blocks any later ad.
        if (!Flurry.mostradoUnaVez)
        {
            FlurryAndroid.displayAd("full", FlurryAdPlacement.FullScreen, 1000L);
            Flurry.mostradoUnaVez = true;
        }
    }

    public static void LanzarCrossPromo()
    {
        FlurryAndroid.logEvent("infinityspace");
        Flurry.mostradoUnaVez = true;
    }

    public virtual void Main()
    {
    }
}
