using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, signed-out services, no advert history, the game's
/// statics at their start values and its own preferences file.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    Camera camera;

    protected GameTest()
    {
        Host.Reset(prefsPath);
        UnityEngine.Random.seed = 7;
        AdMobPlugin.Reset();
        ChartBoostAndroid.Reset();
        Swarm.SignInForTest(false);
        SwarmAchievement.unlocked.Clear();
        RevMob.fullscreensShown = 0;
        chartBoostManager.chartboostInited = false;
        bannerAdManager.allowBanners = true;
        shareManager.mycaption = null;
        publicVars.isPaused = publicVars.tooltipShown = publicVars.selectBGActive = publicVars.gameDisabled = publicVars.guiDisabled = false;
        publicVars.adsEnabled = publicVars.soundEnabled = publicVars.musicEnabled = publicVars.monsterSelectEnabled = publicVars.selectionCamActive = true;
        publicVars.points = publicVars.misses = publicVars.whacks = publicVars.myMonsterID = publicVars.actStartLevel = 0;
        publicVars.myNextScene = publicVars.previousScene = null;
        publicVars.loadPrefs();
    }

    /// <summary>Set by a test whose engine logs an error on purpose.</summary>
    protected bool errorsExpected;

    public void Dispose()
    {
        File.Delete(prefsPath);
        if (!errorsExpected) Assert.Empty(Debug.errors);
    }

    /// <summary>A new object holding one component.</summary>
    protected static T Make<T>(string name = null) where T : Component, new() => new GameObject(name ?? typeof(T).Name).AddComponent<T>();

    /// <summary>A camera at the origin looking along +z, for taps.</summary>
    protected Camera Cam => camera ? camera : camera = Make<Camera>();

    /// <summary>A tappable box at (x, y, 5) in front of Cam.</summary>
    protected GameObject Box(float x = 0, float y = 0, string name = "box")
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 5);
        go.AddComponent<BoxCollider>();
        return go;
    }

    protected Vector2 ScreenOf(GameObject go) => Cam.WorldToScreenPoint(go.transform.position);
    protected void Tap(GameObject go) => Host.Tap(ScreenOf(go));
}
