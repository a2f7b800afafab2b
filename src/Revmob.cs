/*
 * Handles ad callbacks. Awake stores an app id under the "Android" key of the static APP_IDS map,
 * and each of the five handlers only writes a fixed line to the Unity log when an ad is received,
 * fails, is displayed, is clicked or is closed. The static mostradoUnaVez flag is not used in this
 * class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Revmob : MonoBehaviour
{
	[NonSerialized]
	public static Dictionary<string, string> APP_IDS = new Dictionary<string, string>();
	[NonSerialized]
	public static bool mostradoUnaVez;

	public Revmob()
	{
	}

	public virtual void Awake()
	{
		APP_IDS["Android"] = "YOUR_REVMOB_APP_ID";
	}

	public virtual void Start()
	{
	}

	public virtual void AdDidReceive(object adUnitType)
	{
		Debug.Log("[RevMob Sample App - JavaScript] Ad did received");
	}

	public virtual void AdDidFail(object adUnitType)
	{
		Debug.Log("[RevMob Sample App - JavaScript] Ad did not received");
	}

	public virtual void AdDisplayed(object adUnitType)
	{
		Debug.Log("[RevMob Sample App - JavaScript] Ad displayed");
	}

	public virtual void UserClickedInTheAd(object adUnitType)
	{
		Debug.Log("[RevMob Sample App - JavaScript] Ad clicked");
	}

	public virtual void UserClosedTheAd(object adUnitType)
	{
		Debug.Log("[RevMob Sample App - JavaScript] Ad closed");
	}

	public virtual void Main()
	{
	}
}
