/*
 * Runs a loading scene. It loads publicVars.myNextScene asynchronously with activation held back,
 * sends progress to the progress display objects, and releases activation once its conditions
 * hold. When the saved adsEnabled flag is on, Start goes through loadAdverts. That path messages
 * the blend and advert objects, starts camera animations, and holds activation for
 * sceneLockOnAdverts seconds. Otherwise loading starts at once. The shared publicVars.gameDisabled
 * is set on entry and cleared when activation is released. All timing uses realtimeSinceStartup,
 * so Time.timeScale has no effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class sceneLoadBehaviour : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Seconds between progress messages sent to the progress objects.
    /// </summary>
    public float refreshRate;

    private float nextRefresh;

    public UnityEngine.AsyncOperation myAsync;

    private bool startedLoading;

    public float sceneLockOnAdverts;

    /// <summary>
    /// An absolute realtimeSinceStartup time before which scene activation is held back.
    /// </summary>
    public float lockuntil;

    public bool sceneReady;

    public UnityEngine.GameObject myAdvertObject;

    public string myServerURL;

    public string myFallbackServerURL;

    private string formText;

    private bool isEditor;

    public UnityEngine.GameObject myBlend;

    private bool loadStarted;

    private bool loadInited;

    private bool active3D;

    public UnityEngine.GameObject myFirstProgress;

    public UnityEngine.GameObject myMirrorProgress;

    public bool advertReturn;

    public UnityEngine.GameObject myPushObject;

    public UnityEngine.GameObject myCameraObject;

    /// <summary>
    /// Holds a length of 20 until Start turns it into an absolute deadline. If no load has started
    /// by then, Update starts one.
    /// </summary>
    private float myTolerateTime;

    public sceneLoadBehaviour()
    {
        refreshRate = 0.1f;
        sceneLockOnAdverts = 5f;
        lockuntil = 1f;
        myServerURL = "https://ads.example/server/whichAdReturn.php";
        myFallbackServerURL = "https://ads-fallback.example/advert/whichAdReturn.php";
        myTolerateTime = 20f;
    }

    public virtual void  Start ()
    {
        publicVars.gameDisabled = true;
        UnityEngine.Debug.Log("OK OK! LOAD THIS; " + publicVars.myNextScene);
        nextRefresh = UnityEngine.Time.realtimeSinceStartup + refreshRate;
        myTolerateTime = UnityEngine.Time.realtimeSinceStartup + 20;
        if (UnityEngine.PlayerPrefs.GetInt("adsEnabled", 1) == 1)
        {
            UnityEngine.Debug.Log("LOAD ADVERTS!");
            lockuntil = UnityEngine.Time.realtimeSinceStartup + sceneLockOnAdverts;
            loadAdverts(myServerURL);
            UnityEngine.Debug.Log("LOAD FINISHED!");
        }
        else
        {
            this.StartCoroutine(loadScene());
            loadStarted = true;
            advertReturn = true;
        }
    }

    public virtual void  Update ()
    {
        if (UnityEngine.Time.realtimeSinceStartup > myTolerateTime)
        {
            if (!loadStarted)
            {
                loadStarted = true;
                advertReturn = true;
                lockuntil = UnityEngine.Time.realtimeSinceStartup;
                if (myFirstProgress)
                {
                    myFirstProgress.SetActive(true);
                }
                this.StartCoroutine(loadScene());
            }
        }
        if (myAsync == null)
        {
            return;
        }
        if (UnityEngine.Time.realtimeSinceStartup > nextRefresh)
        {
            if (startedLoading)
            {
                if (myFirstProgress)
                {
                    myFirstProgress.SendMessage("externSet", myAsync.progress, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
                if (myMirrorProgress)
                {
                    myMirrorProgress.SendMessage("externSet", myAsync.progress, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
                nextRefresh = UnityEngine.Time.realtimeSinceStartup + refreshRate;
            }
        }
        if (!isEditor)
        {
            // && binds tighter than ||. So this fires when the lock time has passed with a load
            // started, activation still blocked and no earlier release, or when active3D is false
            // and the load reports done. Example: with ads on, Start at time 2 sets lockuntil to
            // 7, so the release comes just after 7.
            if (UnityEngine.Time.realtimeSinceStartup > lockuntil && !myAsync.allowSceneActivation && loadStarted && !loadInited || !active3D && myAsync.isDone)
            {
                if (advertReturn)
                {
                    UnityEngine.Debug.Log("ALLOW ACTIVATION NOW!");
                    // Setting loadInited keeps the first clause from starting doNext again on
                    // later frames.
                    loadInited = true;
                    publicVars.gameDisabled = false;
                    this.StartCoroutine(doNext());
                }
            }
        }
    }

    public virtual System.Collections.IEnumerator  loadScene ()
    {
        UnityEngine.Debug.Log("TRY TO LOAD: " + publicVars.myNextScene);
        myAsync = UnityEngine.Application.LoadLevelAsync(publicVars.myNextScene);
        // Holding activation back keeps the new scene from replacing this one until doNext allows
        // it.
        myAsync.allowSceneActivation = false;
        startedLoading = true;
        yield return myAsync;
    }

    public virtual System.Collections.IEnumerator  doNext ()
    {
        // Only the advert path sets active3D. On that path the blend object is sent blendIn and
        // gets one second before the switch.
        if (active3D)
        {
            myBlend.SendMessage("blendIn", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
            yield return new UnityEngine.WaitForSeconds(1f);
        }
        myAsync.allowSceneActivation = true;
    }

    public virtual void  loadAdverts (string serverURL)
    {
        if (myMirrorProgress)
        {
            myMirrorProgress.SetActive(true);
        }
        active3D = true;
        myBlend.SendMessage("blendOut", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        myAdvertObject.SendMessage("loadAdvert", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        lockuntil = UnityEngine.Time.realtimeSinceStartup + sceneLockOnAdverts;
        publicVars.gameDisabled = false;
        this.StartCoroutine(delayCamDrive());
        advertReturn = true;
        this.StartCoroutine(loadScene());
        // Because loadStarted is now true, the timeout in Update will not start a second load.
        loadStarted = true;
        myTolerateTime = UnityEngine.Time.realtimeSinceStartup + 30;
    }

    public virtual System.Collections.IEnumerator  delayCamDrive ()
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // Each animation plays only if both the object and its animation component exist.
        if (myPushObject && myPushObject.animation)
        {
            myPushObject.animation.Play();
        }
        if (myCameraObject && myCameraObject.animation)
        {
            myCameraObject.animation.Play();
        }
    }

    /// <summary>
    /// Same steps as loadAdverts, except the advert object is sent loadAdvertAlt.
    /// </summary>
    public virtual void  loadAdvertsAlt (string serverURL)
    {
        active3D = true;
        if (myMirrorProgress)
        {
            myMirrorProgress.SetActive(true);
        }
        myBlend.SendMessage("blendOut", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        myAdvertObject.SendMessage("loadAdvertAlt", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        lockuntil = UnityEngine.Time.realtimeSinceStartup + sceneLockOnAdverts;
        publicVars.gameDisabled = false;
        this.StartCoroutine(delayCamDrive());
        advertReturn = true;
        myTolerateTime = UnityEngine.Time.realtimeSinceStartup + 30;
        this.StartCoroutine(loadScene());
        loadStarted = true;
    }
}
