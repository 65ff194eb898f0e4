/*
 * Checks scene changes and tap-driven buttons through the test host: loadScene with its blend and
 * advert-scene route, sceneLoadBehaviour's ad-dependent wait, the timed start loader, the numbered
 * load buttons, actionBtn with its guards and options, and the switch, activate, deactivate, punch
 * and swipe buttons. Recorder objects receive the messages, so each test compares what arrived.
 * Application.loadedLevelName and publicVars show which scene loaded and what was remembered.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 17 and 18: scene changes and buttons.</summary>
public class ScenesAndButtonsTests : GameTest
{
    /// <summary>
    /// The Recorder most recently set up as a button's or loader's target, read after the action.
    /// </summary>
    Recorder target;

    /// <summary>
    /// Registers two empty scenes for loaders to move between: Menu at index 0 and Next at index 5.
    /// </summary>
    void Scenes()
    {
        Host.RegisterScene("Menu", 0, () => { });
        Host.RegisterScene("Next", 5, () => { });
    }

    [Fact]
    public void LoadSceneTapBlendsThenGoesThroughTheAdvertSceneOrStraight()
    {
        Scenes();
        Host.RegisterScene("advertScene", 3, () => { });
        var blend = Make<Recorder>();
        var load = Box().AddComponent<loadScene>();
        (load.GUI_CAM, load.myScene, load.myBlend, load.myDelay, load.inactiveTillSecond) = (Cam, "Menu", blend.gameObject, 0.5f, 1);
        publicVars.myNextScene = "Whack_Scene";
        Host.Frame();
        // This tap comes before inactiveTillSecond of 1 has passed and is ignored; the drag after
        // it ends 40 pixels off the box and is ignored too.
        Tap(load.gameObject);
        Host.Run(1);
        DragOff(load.gameObject, 40);
        Assert.Empty(blend.calls);
        Tap(load.gameObject);
        Assert.Equal(new[] { "blendIn" }, blend.calls);
        // After the 0.5 second delay the loader goes to the advert scene because myNextScene was
        // set. The old next scene becomes previousScene and myScene becomes the new next scene.
        Host.Run(0.6f);
        Assert.Equal(("advertScene", "Whack_Scene", "Menu"), (Application.loadedLevelName, publicVars.previousScene, publicVars.myNextScene));

        load = Box().AddComponent<loadScene>();
        (load.GUI_CAM, load.myScene, load.gostraight, load.force_scene) = (Cam, "Next", true, "Credits");
        Host.Frame();
        Tap(load.gameObject);
        Host.Frame();
        Assert.Equal(("Next", "Credits"), (Application.loadedLevelName, publicVars.previousScene));
    }

    /// <summary>Presses on the object and lets go px pixels to its right.</summary>
    void DragOff(GameObject go, float px)
    {
        var at = ScreenOf(go);
        Host.Press(at);
        Host.Frame();
        Host.Move(new Vector2(at.x + px, at.y));
        Host.Release();
        Host.Frame();
    }

    /// <summary>
    /// Builds the advert scene with a sceneLoadBehaviour whose blend and, optionally, advert object
    /// are the same Recorder; ads are stored as given and Next is the scene to go on to.
    /// </summary>
    sceneLoadBehaviour Advert(bool adsOn, bool withAdvertObject = true)
    {
        Scenes();
        PlayerPrefs.SetInt("adsEnabled", adsOn ? 1 : 0);
        publicVars.myNextScene = "Next";
        sceneLoadBehaviour loader = null;
        Host.RegisterScene("advertScene", 3, () =>
        {
            loader = Make<sceneLoadBehaviour>();
            loader.myBlend = (target = Make<Recorder>()).gameObject;
            if (withAdvertObject) loader.myAdvertObject = target.gameObject;
        });
        Host.Run(2);
        Host.LoadScene("advertScene");
        return loader;
    }

    [Fact]
    public void AdvertSceneWithAdsOffLoadsTheNextSceneAtOnce()
    {
        Advert(adsOn: false);
        Host.Run(0.1f);
        // With ads off the loader moves on within 0.1 seconds and leaves gameDisabled false.
        Assert.Equal("Next", Application.loadedLevelName);
        Assert.False(publicVars.gameDisabled);
    }

    [Fact]
    public void AdvertSceneWithAdsOnHoldsActivationUntilItsLockThenBlends()
    {
        Advert(adsOn: true);
        Host.Frame();
        // On its first frame the loader blends out and asks its advert object to load.
        Assert.Equal(new[] { "blendOut", "loadAdvert" }, target.calls);
        // The scene switch is held past 4.8 seconds. By 5.1 the blend in has started, and the next
        // scene loads within a further 1.1 seconds.
        Host.Run(4.8f);
        Assert.Equal("advertScene", Application.loadedLevelName);
        Host.Run(0.3f);
        Assert.Equal("blendIn", target.calls[^1]);
        Assert.Equal("advertScene", Application.loadedLevelName);
        Host.Run(1.1f);
        Assert.Equal("Next", Application.loadedLevelName);
    }

    [Fact]
    public void AdvertSceneFallsBackAfterTwentySecondsWithNoLoadStarted()
    {
        errorsExpected = true;
        // Without an advert object no load starts and an error is logged; the loader moves on
        // somewhere between 19.5 and 21.5 seconds.
        Advert(adsOn: true, withAdvertObject: false);
        Host.Run(19.5f);
        Assert.Equal("advertScene", Application.loadedLevelName);
        Host.Run(2);
        Assert.Equal("Next", Application.loadedLevelName);
    }

    [Fact]
    public void StartLoadlevelSendsItsCallThenLoadsItsLevel()
    {
        Scenes();
        target = Make<Recorder>();
        var start = Make<startLoadlevelndScriptAfterTime>();
        (start.delayTimeInSeconds, start.delayAfterBlend, start.myInterface, start.functionCall, start.myArgs, start.whichLevel, start.myActLevel) = (1, 0.5f, target.gameObject, "hit", "go", "Next", "Menu");
        Host.Run(0.9f);
        Assert.Empty(target.calls);
        Host.Run(0.2f);
        Assert.Equal(new[] { "hit:go" }, target.calls);
        Host.Run(0.5f);
        Assert.Equal(("Next", "Menu"), (Application.loadedLevelName, publicVars.previousScene));
    }

    /// <summary>
    /// Adds a button of type T to a fresh box and lets the caller wire it. It then taps the box and
    /// expects the scene at the given build index to be loaded.
    /// </summary>
    void TapLoads<T>(int index, Action<T> wire) where T : Component, new()
    {
        var box = Box();
        wire(box.AddComponent<T>());
        Tap(box);
        Assert.Equal(index, Application.loadedLevel);
    }

    [Fact]
    public void LoadButtonsLoadTheirNumberedScenes()
    {
        Host.RegisterScene("Main", 0, () => { });
        Host.RegisterScene("Whack", 1, () => { });
        Host.RegisterScene("Clock", 2, () => { });
        TapLoads<Load_Clock_Scene>(2, b => b.GUI_CAM = Cam);
        TapLoads<Load_Whack_Scene>(1, b => b.GUI_CAM = Cam);
        TapLoads<Load_Mainmenu_Scene>(0, b => b.GUI_CAM = Cam);
    }

    actionBtn Button()
    {
        target = Make<Recorder>("target");
        var button = Box().AddComponent<actionBtn>();
        (button.GUI_CAM, button.myInterface, button.myAction, button.myArgs) = (Cam, target.gameObject, "hit", "1");
        return button;
    }

    [Fact]
    public void ActionButtonSendsItsActionForATapOnItsOwnObject()
    {
        var button = Button();
        // A tap on another box sends nothing.
        Tap(Box(3, 0, "other"));
        Host.Press(ScreenOf(button.gameObject));
        Host.Frame();
        // By default a press alone sends nothing; the action is sent on release over the object.
        Assert.Empty(target.calls);
        Host.Release();
        Host.Frame();
        Assert.Equal(new[] { "hit:1" }, target.calls);
        (button.RecognizeMouseDown, button.RecognizeMouseUp) = (true, false);
        Host.Press(ScreenOf(button.gameObject));
        Host.Frame();
        Assert.Equal(2, target.calls.Count);
    }

    [Fact]
    public void ActionButtonIsHeldBackByDragsBlocksPausesAndCloaks()
    {
        var button = Button();
        button.ignoreInputInSeconds = 1;
        // A tap inside ignoreInputInSeconds of 1 is dropped, and a later drag ending 35 pixels off
        // the box is dropped too.
        Tap(button.gameObject);
        Host.Run(1);
        DragOff(button.gameObject, 35);
        Assert.Empty(target.calls);
        Host.Run(1);
        // A blockFor of 2 lets only the first of two quick taps through.
        button.blockFor = 2;
        Tap(button.gameObject);
        Tap(button.gameObject);
        Assert.Single(target.calls);
        Host.Run(2);
        (button.pauseEnabled, publicVars.isPaused) = (true, true);
        Tap(button.gameObject);
        (button.isGUI, publicVars.isPaused, publicVars.guiDisabled) = (true, false, true);
        Tap(button.gameObject);
        (button.isGAME, publicVars.guiDisabled, publicVars.gameDisabled) = (true, false, true);
        Tap(button.gameObject);
        Assert.Single(target.calls);
        publicVars.gameDisabled = false;
        Tap(button.gameObject);
        Assert.Equal(2, target.calls.Count);
    }

    [Fact]
    public void CheckForDownFirstNeedsThePressOnTheObjectAndActivateFirstWakesTheTarget()
    {
        var button = Button();
        (button.checkForDownFirst, button.RecognizeMouseMove, button.activateFirst) = (true, false, true);
        Host.Press(ScreenOf(Box(3, 0, "other")));
        Host.Frame();
        Host.Move(ScreenOf(button.gameObject));
        Host.Release();
        Host.Frame();
        Assert.Empty(target.calls);
        // activateFirst turns the inactive target back on before sending, so the message still
        // arrives.
        target.gameObject.SetActive(false);
        Tap(button.gameObject);
        Assert.True(target.gameObject.activeSelf);
        Assert.Equal(new[] { "hit:1" }, target.calls);
    }

    [Fact]
    public void TapButtonsSwitchActivateDeactivateAndPunch()
    {
        target = Make<Recorder>("target");
        var other = Make<Recorder>("other");
        var box = Box();
        var switcher = box.AddComponent<actionSwitchBtn>();
        (switcher.GUI_CAM, switcher.myInterface1, switcher.myAction1, switcher.myArgs1, switcher.myInterface2, switcher.myAction2, switcher.myArgs2) = (Cam, target.gameObject, "hit", "a", other.gameObject, "hit", "b");
        // The switch alternates its two actions tap by tap: a, then b, then a.
        Tap(box);
        Tap(box);
        Tap(box);
        Assert.Equal(new[] { "hit:a", "hit:a" }, target.calls);
        Assert.Equal(new[] { "hit:b" }, other.calls);

        var activator = Box(2, 0, "activator").AddComponent<activateScript>();
        var deactivator = Box(-2, 0, "deactivator").AddComponent<DeactivateScript>();
        var punch = Box(0, 2, "punch").AddComponent<punchBehaviour>();
        (activator.GUI_CAM, activator.myInterface, deactivator.GUI_CAM, deactivator.myInterface) = (Cam, other.gameObject, Cam, other.gameObject);
        (punch.GUI_CAM, punch.myInterface, punch.myAction) = (Cam, target.gameObject, "activateMe");
        // Deactivate turns the other object off. Activate turns it back on and also sends it
        // activateMe, and punch sends its action to its own target.
        Tap(deactivator.gameObject);
        Assert.False(other.gameObject.activeSelf);
        Tap(activator.gameObject);
        Assert.True(other.gameObject.activeSelf);
        Assert.Equal("activateMe", other.calls[^1]);
        Tap(punch.gameObject);
        Assert.Equal("activateMe", target.calls[^1]);
    }

    [Fact]
    public void SwipeButtonSendsWhileAHeldPointerSwipesOverItAtMostOncePerDelay()
    {
        target = Make<Recorder>();
        var swipe = Box().AddComponent<swipeInputActionButton>();
        (swipe.GUI_CAM, swipe.myInterface, swipe.myAction, swipe.randomShooting) = (Cam, target.gameObject, "activateMe", false);
        var screen = ScreenOf(swipe.gameObject);
        // A held pointer on the box sends once, and no more while it stays off the box. Moving
        // back over it after the delay sends again.
        Host.Press(screen);
        Host.Run(0.3f);
        Host.Move(new Vector2(screen.x + 20, screen.y));
        Host.Run(0.3f);
        Assert.Single(target.calls);
        Host.Run(1);
        Assert.Single(target.calls);
        Host.Move(screen);
        Host.Run(0.6f);
        Assert.Equal(2, target.calls.Count);
    }
}
