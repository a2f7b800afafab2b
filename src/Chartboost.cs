/*
 * On start, runs a coroutine that initializes the interstitial ad plugin, signals its session
 * start, waits half a second, then caches an interstitial with a null location.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Chartboost : MonoBehaviour
{
    public virtual void Start()
    {
        StartCoroutine(this.LanzarAnuncioArrancar());
    }

    public virtual IEnumerator LanzarAnuncioArrancar()
    {
        ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
        ChartBoostAndroid.onStart();
        yield return new WaitForSeconds(0.5f);
        ChartBoostAndroid.cacheInterstitial(null);
    }

    public virtual void Main()
    {
    }
}
