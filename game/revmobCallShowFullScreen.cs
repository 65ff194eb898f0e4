/*
 * Shows one RevMob full-screen ad waitSecondsBeforeStart seconds after Start when showOnStart is
 * set and publicVars.adsEnabled is true, timed in scaled game time or, with ignoreTimeScale, real
 * time.
 */
using UnityEngine;

public class revmobCallShowFullScreen : MonoBehaviour {
    public bool NoteiPhoneLoopOnly = false;
    public bool showOnStart = false;
    public float waitSecondsBeforeStart = 15.0f;

    public bool isLooping = false;
    public float waitSecondsOnLoop = 15.0f;

    public bool ignoreTimeScale = false;

    private float startTime;

    public void Start() {
        if(!ignoreTimeScale) startTime = Time.time;
        if(ignoreTimeScale) startTime = Time.realtimeSinceStartup;
    }

    public void Update(){
        if(publicVars.adsEnabled == false) return;
        // Example: startTime 3 and a 15 second wait show the ad on the first frame after 18
        // seconds; clearing showOnStart stops it repeating.
        if(showOnStart){
            if((!ignoreTimeScale && (Time.time - waitSecondsBeforeStart > startTime)) || (ignoreTimeScale && (Time.realtimeSinceStartup - waitSecondsBeforeStart > startTime))){
                callRevMob();
                showOnStart = false;
            }
        }
    }

    private void callRevMob(){
        if(publicVars.adsEnabled == false) return;
        if(!ignoreTimeScale) startTime = Time.time;
        if(ignoreTimeScale) startTime = Time.realtimeSinceStartup;
        revmobStatic.showFullScreen();
    }

}
