/*
 * Wraps the Chartboost Android plugin: a static, once-only init caches an interstitial and the
 * more-apps page, and the static show method displays the interstitial only when ads are on and
 * one is cached. Each component can also show it once after waitSecondsBeforeStart and then every
 * waitSecondsOnLoop, counted in scaled game time or, with ignoreTimeScale, in real time.
 */
using UnityEngine;

public class chartBoostManager : MonoBehaviour {
    /// <summary>
    /// Static, so initialisation happens once for all instances and scenes.
    /// </summary>
    public static bool chartboostInited = false;
    public bool NoteAndroidLoopOnly = false;
    public bool showOnStart = false;
    public float waitSecondsBeforeStart = 15.0f;

    public bool isLooping = false;
    public float waitSecondsOnLoop = 15.0f;

    public bool ignoreTimeScale = false;

    private float startTime;

    public void Start() {
        initChartboost();
        // realtimeSinceStartup keeps running when Time.timeScale is 0; Time.time does not.
        if(!ignoreTimeScale) startTime = Time.time;
        if(ignoreTimeScale) startTime = Time.realtimeSinceStartup;
    }

    public void Update(){
        if(publicVars.adsEnabled == false) return;
        if(showOnStart){
            // Example: startTime 2 and waitSecondsBeforeStart 15 show the ad on the first frame
            // after 17 seconds.
            if((!ignoreTimeScale && (Time.time - waitSecondsBeforeStart > startTime)) || (ignoreTimeScale && (Time.realtimeSinceStartup - waitSecondsBeforeStart > startTime))){
                if(!ignoreTimeScale) startTime = Time.time;
                if(ignoreTimeScale) startTime = Time.realtimeSinceStartup;
                showChartboostFullscreen();
                showOnStart = false;
            }
        }
        // Both checks share startTime and each show resets it, so the loop counts from the last
        // ad: with 15 second waits and the start ad at 17, the next comes after 32.
        if(!isLooping) return;
        if((!ignoreTimeScale && (Time.time - waitSecondsOnLoop > startTime)) || (ignoreTimeScale && (Time.realtimeSinceStartup - waitSecondsOnLoop > startTime))){
            if(!ignoreTimeScale) startTime = Time.time;
            if(ignoreTimeScale) startTime = Time.realtimeSinceStartup;
            showChartboostFullscreen();
        }
    }

    public void showMOREAPPS(){
        Debug.Log("TRY TO SHOW MORE APPS!");
        // Records that the more-games tooltip has been seen before opening the page.
        PlayerPrefs.SetInt("tooltip_MoreGames_shown",1);
        PlayerPrefs.Save();
        ChartBoostAndroid.showMoreApps();
    }

    public void showStartAd(){
        showChartboostFullscreen();
    }

    public static void initChartboost()
    {
        if(chartboostInited) return;
        Debug.Log("INIT CHARTBOOST");
        ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
        ChartBoostAndroid.cacheInterstitial(null);
        ChartBoostAndroid.cacheMoreApps();
        Debug.Log("is cached: "+ChartBoostAndroid.hasCachedInterstitial(null));
        chartboostInited = true;
    }

    public static void showChartboostFullscreen()
    {
        if(!publicVars.adsEnabled) return;
        if(!chartboostInited) initChartboost();
        // Returns without showing anything if no interstitial is cached yet.
        if(!ChartBoostAndroid.hasCachedInterstitial(null)) return;
        ChartBoostAndroid.showInterstitial(null);
    }

}
