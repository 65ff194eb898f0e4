/*
 * Calls revmobStatic.showBanner once after waitSecondsBeforeStart and, with isLooping, every
 * waitSecondsOnLoop after the last call, timed in scaled game time or, with ignoreTimeScale, real
 * time.
 */
using UnityEngine;

public class revmobCallShowBanner : MonoBehaviour {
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
        if(showOnStart){
            if((!ignoreTimeScale && (Time.time - waitSecondsBeforeStart > startTime)) || (ignoreTimeScale && (Time.realtimeSinceStartup - waitSecondsBeforeStart > startTime))){
                callRevMob();
                showOnStart = false;
            }
        }
        // Both checks share startTime, which callRevMob resets; with 15 second waits from 0, calls
        // come after 15, 30, 45 seconds and so on.
        if(!isLooping) return;
        if((!ignoreTimeScale && (Time.time - waitSecondsOnLoop > startTime)) || (ignoreTimeScale && (Time.realtimeSinceStartup - waitSecondsOnLoop > startTime))){
            callRevMob();
        }
    }

    private void callRevMob(){
        if(!ignoreTimeScale) startTime = Time.time;
        if(ignoreTimeScale) startTime = Time.realtimeSinceStartup;
        revmobStatic.showBanner();
    }

}
