/*
 * Initializes the Android ad plugin when the component starts. It also offers two coroutines that
 * show a banner, either a fixed 320x50 phone size or a smart size, at a chosen placement for a
 * given number of seconds, then hide it and request a refreshed ad.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Admob : MonoBehaviour
{
    public virtual void Start()
    {
        AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
    }

    public virtual void Main()
    {
    }

    public static IEnumerator BannerIMG(float time, AdMobAdPlacement pos)
    {
        // Returns before creating anything when the player config reports the app as purchased, so
        // no banner is shown.
        if (PlayerConfig.GetInstance().GetAppComprada())
        {
            yield break;
        }
        AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, pos);
        // Keeps the banner up for time seconds, hides it, waits one more second and then asks for
        // a new ad.
        yield return new WaitForSeconds(time);
        AdMobAndroid.hideBanner(true);
        yield return new WaitForSeconds(1f);
        AdMobAndroid.refreshAd();
    }

    public static IEnumerator BannerSmart(float time, AdMobAdPlacement pos)
    {
        if (PlayerConfig.GetInstance().GetAppComprada())
        {
            yield break;
        }
        AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, pos);
        yield return new WaitForSeconds(time);
        AdMobAndroid.hideBanner(true);
        yield return new WaitForSeconds(1f);
        AdMobAndroid.refreshAd();
    }
}
