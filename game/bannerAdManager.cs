/*
 * Keeps one AdMob banner across scenes. Start creates and requests the banner unless the stored
 * adsEnabled preference is 0. Update turns ads off once publicVars.adsEnabled goes false, and
 * otherwise shows or hides the banner to follow allowBanners through half-second-delayed
 * coroutines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bannerAdManager : MonoBehaviour 
{
	[System.NonSerialized]
	public static bool allowBanners = true;
	public bool adsEnabled=true;
	public bool revmobBannerActive=false;
	public bool hidden=false;
	
	public void Start () 
	{
		DontDestroyOnLoad(gameObject);
		if (PlayerPrefs.GetInt ("adsEnabled",1)==0) StartCoroutine(disableAds());
		else startAdMob();
	}
	
	public void Update () 
	{
		// This fires only while the local flag is still true. disableAds clears that flag at once,
		// so only one coroutine starts.
		if (publicVars.adsEnabled != adsEnabled && adsEnabled) StartCoroutine(disableAds());
		
		if (publicVars.adsEnabled)
		{
			if (!allowBanners)
			{
				if (!hidden) StartCoroutine(hideAds());
			} else
			{
				if (hidden) StartCoroutine(showAds());
			}
		}
	}
	
	public virtual System.Collections.IEnumerator disableAds ()
	{
		adsEnabled = false;
		yield return new WaitForSeconds(0.5f);
		AdMobPlugin.HideBannerView();
	}
	public virtual System.Collections.IEnumerator showAds ()
	{
		if (!adsEnabled) yield break;
		hidden = false;
		yield return new WaitForSeconds(0.5f);
		AdMobPlugin.ShowBannerView();
	}
	public virtual System.Collections.IEnumerator hideAds ()
	{
		// hidden is set before the wait so Update does not start another hideAds on each frame of
		// the delay.
		hidden = true;
		yield return new WaitForSeconds(0.5f);
		AdMobPlugin.HideBannerView();
	}
	
	public virtual void startAdMob ()
	{
		AdMobPlugin.CreateBannerView("ADMOB_BANNER_AD_UNIT_ID", AdMobPlugin.AdSize.SmartBanner, false);
		// request banner
		AdMobPlugin.RequestBannerAd(true);
	}
}
