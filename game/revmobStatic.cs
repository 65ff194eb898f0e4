/*
 * Holds one static RevMob session for all callers, started lazily on the first showFullScreen or
 * showBanner call with an app ID per platform, keyed "Android" and "IOS".
 */
using UnityEngine;
using System.Collections.Generic;

public class revmobStatic : MonoBehaviour {
    private static RevMob revmob;
    private static Dictionary<string, string> APP_IDS = new Dictionary<string, string>();
    /// <summary>
    /// Static, so the session and this flag outlive scene loads and initialisation runs once.
    /// </summary>
    private static bool isInited = false;

    public void Awake () { }

	public void Start () { }

    public void Update () { }

    static void initRevmob(){
        APP_IDS["Android"] = "YOUR_REVMOB_ANDROID_APP_ID";
        APP_IDS["IOS"] = "YOUR_REVMOB_IOS_APP_ID";
        revmob = RevMob.Start (APP_IDS);
        isInited = true;
    }

    public static void showFullScreen(){
        if(!isInited) initRevmob();
        revmob.ShowFullscreen();
    }

    public static void showBanner(){
        if(!isInited) initRevmob();
    }

    public static void destroyBanner(){

    }

    public static void justShow(){

    }
}
