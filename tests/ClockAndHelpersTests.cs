/*
 * Tests for the egg timer scene, its scene helper scripts and the VisualTap bindings, each driving
 * Unity components through the simulated Host from the GameTest base. Each test builds its objects
 * with Make or Box, sets their public fields, then advances input and time with Press, Move,
 * Release, Frame and Run before asserting on labels, active flags and Recorder call lists. Several
 * tests share the egg timer built by Timer, and its label text in h:mm:ss form is the main
 * observed output.
 */
using UnityEngine;
using VisualTapSDK;
using Xunit;

/// <summary>Jobs 19 to 21: the egg timer scene, the scene helpers and the VisualTap SDK.</summary>
public class ClockAndHelpersTests : GameTest
{
    /// <summary>
    /// Builds an egg timer whose scene has a camera tagged MainCamera, an Animation holding the
    /// "ring" clip under its own name, an "alarm" sound and a label, so the alarm tests can check
    /// both sound and animation by name.
    /// </summary>
    eggTimer Timer()
    {
        Make<Camera>("Main Camera").gameObject.tag = "MainCamera";
        var timer = Make<eggTimer>();
        var alarm = new AnimationClip { name = "ring" };
        timer.gameObject.AddComponent<Animation>().AddClip(alarm, alarm.name);
        (timer.myAnimation, timer.mySound, timer.myLabel) = (alarm, new AudioClip { name = "alarm" }, Make<UILabel>());
        return timer;
    }

    [Fact]
    public void EggTimerDragSetsTheTimeThenCountsDownToOneAlarm()
    {
        // Sound must be on before the countdown, or no alarm clip would reach
        // AudioSource.playedAtPoint.
        publicVars.soundEnabled = true;
        var timer = Timer();
        // A horizontal drag from x 100 to 140 sets the time, which the label shows as 0:00:05 once
        // released.
        Host.Press(new Vector2(100, 300));
        Host.Frame();
        Host.Move(new Vector2(140, 300));
        Host.Run(1);
        Host.Release();
        Host.Run(3);
        Assert.Equal("0:00:05", timer.myLabel.text);
        // After starting, 3 seconds take the label from 0:00:05 to 0:00:02, and 2.1 more pass zero
        // and fire exactly one sound and one animation.
        timer.startTimer();
        Host.Run(3);
        Assert.Equal("0:00:02", timer.myLabel.text);
        Host.Run(2.1f);
        Assert.Equal(new[] { "alarm" }, AudioSource.playedAtPoint.ConvertAll(c => c.name));
        Assert.Equal(new[] { "ring" }, timer.animation.played);
        // Two more seconds past zero must not repeat the alarm.
        Host.Run(2);
        Assert.Single(AudioSource.playedAtPoint);

        // A long drag to x 400 held for 10 seconds stops at the upper limit of 24:00:00.
        Host.Press(new Vector2(100, 300));
        Host.Frame();
        Host.Move(new Vector2(400, 300));
        Host.Run(10);
        Host.Release();
        Assert.Equal("24:00:00", timer.myLabel.text);
    }

    [Fact]
    public void PauseButtonSwitchesTheTimerWhichHoldsWhilePaused()
    {
        var timer = Timer();
        var button = Box().AddComponent<pauseBtn>();
        (button.GUI_CAM, button.myTommy) = (Cam, timer.gameObject);
        // The timer is given one minute before the pause button starts it, so after 10 running
        // seconds the label is expected to read 0:00:51.
        timer.SendMessage("hitButton", "addMinute");
        Tap(button.gameObject);
        Assert.True(timer.isActive);
        Host.Run(10);
        Assert.Equal("0:00:51", timer.myLabel.text);
        Tap(button.gameObject);
        Assert.False(timer.isActive);
        // While paused the label text must not change however much time passes.
        string held = timer.myLabel.text;
        Host.Run(10);
        Assert.Equal(held, timer.myLabel.text);
    }

    [Fact]
    public void ClockControlStepsItsUnitByTapsAndDrags()
    {
        var timer = Timer();
        var control = Box().AddComponent<changeClockScript>();
        (control.GUI_CAM, control.myTimerObject, control.myUnit) = (Cam, timer.gameObject, "m");
        // A single tap on a control whose unit is "m" adds one minute.
        Tap(control.gameObject);
        Host.Frame();
        Assert.Equal(1, timer.minutes);
        var at = ScreenOf(control.gameObject);
        // Dragging up 35 pixels one frame at a time raises the minutes from 1 to 4.
        Host.Press(at);
        for (int dy = 1; dy <= 35; dy++) { Host.Move(new Vector2(at.x, at.y + dy)); Host.Frame(); }
        Host.Release();
        Host.Frame();
        Assert.Equal(4, timer.minutes);
        // Dragging left 24 pixels lowers the minutes from 4 to 2.
        Host.Press(at);
        for (int dx = 1; dx <= 24; dx++) { Host.Move(new Vector2(at.x - dx, at.y)); Host.Frame(); }
        Host.Release();
        Host.Frame();
        Assert.Equal(2, timer.minutes);
        // A press that starts 300 pixels below the control and then moves onto it must leave the
        // minutes alone.
        Host.Press(new Vector2(at.x, at.y - 300));
        Host.Frame();
        Host.Move(at);
        Host.Frame();
        Host.Release();
        Host.Frame();
        Assert.Equal(2, timer.minutes);
        // With the unit switched to "h" a tap adds one hour and leaves the minutes at 2.
        control.myUnit = "h";
        Tap(control.gameObject);
        Host.Frame();
        Assert.Equal((1, 2), (timer.hours, timer.minutes));
    }

    [Fact]
    public void AlarmStopHidesTheButtonAndShowsAnAdvertWithAdsOn()
    {
        var manager = Make<disableManager>();
        var alarm = Make<Recorder>();
        (manager.myDisableBtn, manager.myAlarmGameObjects) = (new GameObject("stop"), new[] { alarm.gameObject });
        manager.playAlarm();
        Assert.True(manager.myDisableBtn.activeSelf);
        // The first stop runs with adverts still on, which the test expects to show one
        // interstitial; the second stop, with adverts off, adds none.
        manager.stopAlarm();
        publicVars.adsEnabled = false;
        manager.stopAlarm();
        Assert.False(manager.myDisableBtn.activeSelf);
        // Every play and stop call is forwarded to each alarm game object, duplicates included.
        Assert.Equal(new[] { "playAlarm", "stopAlarm", "stopAlarm" }, alarm.calls);
        Assert.Equal(1, ChartBoostAndroid.interstitialsShown);
    }

    [Fact]
    public void SceneBlendBlendsOutThenInOneRunAtATime()
    {
        var blend = Make<sceneBlendScript>();
        var (inScript, outScript, child) = (Make<Recorder>("in"), Make<Recorder>("out"), Make<Recorder>("child"));
        var sprite = new GameObject("sprite");
        (blend.blendInScripts, blend.blendOutScripts, blend.blendChildren, blend.blendSprites) = (new MonoBehaviour[] { inScript }, new MonoBehaviour[] { outScript }, new[] { child.gameObject }, new[] { sprite });
        (blend.blendDuration, blend.disableAfterFinish) = (1, true);
        // The first frame blends out: in scripts off, out scripts on, sprites shown and each child
        // sent blendOut.
        Host.Frame();
        Assert.True(!inScript.enabled && outScript.enabled && sprite.activeSelf);
        Assert.Equal(new[] { "blendOut" }, child.calls);
        // After the 1 second duration the sprite is hidden, and disableAfterFinish deactivates the
        // blend object itself.
        Host.Run(1);
        Assert.False(sprite.activeSelf || blend.gameObject.activeSelf);

        blend.gameObject.SetActive(true);
        child.gameObject.SetActive(false);
        // Two blendIn messages in a row must yield a single blendIn on the child, and the inactive
        // child is reactivated.
        blend.SendMessage("blendIn");
        blend.SendMessage("blendIn");
        Host.Run(0.1f);
        Assert.True(inScript.enabled && !outScript.enabled && sprite.activeSelf && child.gameObject.activeSelf);
        Assert.Equal(new[] { "blendOut", "blendIn" }, child.calls);
    }

    [Fact]
    public void ManagersSwapAndEnableTheirLists()
    {
        var (a, b) = (Make<Recorder>("a"), Make<Recorder>("b"));
        var (goA, goB) = (new GameObject("goA"), new GameObject("goB"));
        var active = Make<activeManager>();
        (active.activeScript, active.inactiveScript, active.activeGameObject, active.inactiveGameObject) = (new MonoBehaviour[] { a }, new MonoBehaviour[] { b }, new[] { goA }, new[] { goB });
        // makeInactive and makeActive swap which script list is enabled and which object list is
        // active.
        active.makeInactive();
        Assert.True(!a.enabled && b.enabled && !goA.activeSelf && goB.activeSelf);
        active.makeActive();
        Assert.True(a.enabled && !b.enabled && goA.activeSelf && !goB.activeSelf);
        var appear = Make<appearManager>();
        (appear.appearScript, appear.disappearScript) = (new MonoBehaviour[] { b }, new MonoBehaviour[] { a });
        // appear enables appearScript and disables disappearScript; disappear does the reverse.
        appear.SendMessage("appear");
        Assert.True(b.enabled && !a.enabled);
        appear.SendMessage("disappear");
        Assert.True(!b.enabled && a.enabled);
        var enabler = Make<scriptEnabler>();
        enabler.myScripts = new MonoBehaviour[] { a, b };
        enabler.enableMe();
        Assert.True(a.enabled && b.enabled);
    }

    [Fact]
    public void LookersTurnToTheirTargetsAndFollowersFollow()
    {
        var target = new GameObject("target");
        target.transform.position = new Vector3(5, 5, 0);
        var looker = Make<alwaysLookAt>();
        // With lockY the quaternion's y component stays at 0, while w below 0.99 shows the looker
        // still turned.
        looker.lockY = true;
        looker.SendMessage("setLookAtObject", target);
        var cam = Make<lookAt>();
        (cam.myCam, cam.myTarget) = (cam.gameObject, target.transform);
        var follower = Make<FollowTransform>();
        (follower.targetTransform, follower.faceForward) = (cam.transform, true);
        Host.Frame();
        // The camera at the origin looking at (5, 5, 0) faces along the normalized direction,
        // about 0.71 on both x and y.
        Assert.Equal(0f, looker.transform.rotation.y);
        Assert.True(looker.transform.rotation.w < 0.99f);
        Assert.Equal((0.71f, 0.71f), (cam.transform.forward.x, cam.transform.forward.y), new Near());
        // The follower is checked after a second frame, when it is expected to share the camera's
        // facing.
        Host.Frame();
        Assert.Equal((cam.transform.forward.x, cam.transform.forward.y), (follower.transform.forward.x, follower.transform.forward.y), new Near());
        // A target straight along z makes the camera's forward x and y about 0, and the follower
        // moves back to x 0.
        target.transform.position = new Vector3(0, 0, 9);
        follower.transform.position = Vector3.one;
        Host.Frame();
        Assert.Equal((0f, 0f), (cam.transform.forward.x, cam.transform.forward.y), new Near());
        Assert.Equal(0f, follower.transform.position.x);
    }

    /// <summary>
    /// Compares float pairs within 0.01 per item; a constant hash code puts every pair in one
    /// bucket so Equals alone decides.
    /// </summary>
    class Near : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 0.01f && System.Math.Abs(a.Item2 - b.Item2) < 0.01f;
        public int GetHashCode((float, float) v) => 0;
    }

    [Fact]
    public void OffsetsTimersLayoutsAndPlatformContent()
    {
        var parent = new GameObject("parent");
        // The parent scale of 2 separates the two offset modes: a local offset of 1 ends at world
        // x 2, a world offset at x 1.
        parent.transform.localScale = new Vector3(2, 2, 2);
        var local = Make<localOffsetFromStart>();
        local.transform.parent = parent.transform;
        (local.myOffset, local.isLocal) = (new Vector3(1, 0, 0), true);
        var world = Make<localOffsetFromStart>();
        world.transform.parent = parent.transform;
        world.myOffset = new Vector3(1, 0, 0);
        var killed = Make<destroyAfterTime>();
        var hidden = Make<destroyAfterTime>();
        hidden.onlyDeactivate = true;
        var layout = Make<screenOrientationScript>();
        var item = new GameObject("item");
        (layout.myScaleGO, layout.myOffsetGO, layout.bigScaleVector, layout.smallScaleVector, layout.offsetVector) = (new[] { item }, new[] { item }, Vector3.one * 2, Vector3.one, Vector3.up);
        var platform = Make<switch_IPHONE_ANDROID>();
        (platform.myANDROID_CONTENT, platform.myIPHONE_CONTENT) = (new[] { new GameObject("android") }, new[] { new GameObject("iphone") });
        // The Android content starts inactive so the check shows the switch reactivating it and
        // hiding the iPhone content.
        platform.myANDROID_CONTENT[0].SetActive(false);
        Make<introInitScript>();
        Host.Frame();
        Assert.Equal((2f, 1f), (local.transform.position.x, world.transform.position.x));
        Assert.True(platform.myANDROID_CONTENT[0].activeSelf && !platform.myIPHONE_CONTENT[0].activeSelf);
        // introInitScript is expected to stop the screen from sleeping.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal((2f, 1f), (item.transform.localScale.x, item.transform.localPosition.y));
        // Switching to portrait and back to landscape must leave the item's scale of 2 and offset
        // of 1 as they were, not applied a second time.
        Screen.orientation = ScreenOrientation.Portrait;
        Host.Frame();
        Host.Frame();
        Screen.orientation = ScreenOrientation.LandscapeRight;
        Host.Frame();
        Assert.Equal((2f, 1f), (item.transform.localScale.x, item.transform.localPosition.y));

        Host.Run(1.1f);
        // After 1.1 seconds the plain object is destroyed, so Unity's null test on it is true,
        // while onlyDeactivate just deactivates the other.
        Assert.True(!killed && hidden && !hidden.gameObject.activeSelf);
        // Reactivating restarts its timer: still active at 0.5 seconds, inactive again by 1.1.
        hidden.gameObject.SetActive(true);
        Host.Run(0.5f);
        Assert.True(hidden.gameObject.activeSelf);
        Host.Run(0.6f);
        Assert.False(hidden.gameObject.activeSelf);
    }

    [Fact]
    public void TextureManagerLoadsTheMonstersTextureByNameOrId()
    {
        var textures = Make<textureManager>();
        textures.theTextureObject = textures.gameObject;
        textures.gameObject.AddComponent<Renderer>();
        // An integer id and a texture name both load a texture; the id 5 is expected to give the
        // texture named "035".
        textures.SendMessage("changeTexture", 5);
        Assert.Equal("035", textures.renderer.material.mainTexture.name);
        textures.SendMessage("changeTexture", "107");
        Assert.Equal("107", textures.renderer.material.mainTexture.name);
        // An unknown name leaves the material with no main texture.
        textures.SendMessage("changeTexture", "nothing");
        Assert.Null(textures.renderer.material.mainTexture);
    }

    [Fact]
    public void BusyIndicatorShowsItsPanelThenFadesOut()
    {
        var busy = Make<busyIndicatorManager>();
        busy.gameObject.AddComponent<Recorder>();
        var (success, fail) = (Make<Recorder>("success"), Make<Recorder>("fail"));
        (busy.mySuccessPanel, busy.myFailPanel) = (success.gameObject, fail.gameObject);
        success.gameObject.SetActive(false);
        // Success then Fail: the success panel is shown and sent blendIn.
        busy.SendMessage("Success");
        busy.SendMessage("Fail");
        Assert.True(success.gameObject.activeSelf);
        Assert.Equal(new[] { "blendIn" }, success.calls);
        // After 1.6 seconds the fail panel has been blended in and out, and the indicator itself
        // has received two blendOut calls.
        Host.Run(1.6f);
        Assert.Equal(new[] { "blendIn", "blendOut" }, fail.calls);
        Assert.Equal(new[] { "blendOut", "blendOut" }, busy.GetComponent<Recorder>().calls);
    }

    [Fact]
    public void VisualTapAnswersFalseOffIPhoneAndFromStoredPreferencesOnAndroid()
    {
        // The iPhone binding answers false to every query after init.
        VisualTapBindingIOS.VisualTapInit("product");
        Assert.False(VisualTapBindingIOS.urlFound() || VisualTapBindingIOS.isLogging() || VisualTapBindingIOS.isLogged() || VisualTapBindingIOS.isInstalled());
        // The Android binding reads stored preferences; a logging value of 2 reads as false, while
        // the url and install values of 1 read as true.
        PlayerPrefs.SetInt("WELNEVO_urlfound", 1);
        PlayerPrefs.SetInt("WELNEVO_logging", 2);
        PlayerPrefs.SetInt("WELNEVO_isInstalled", 1);
        VisualTapBindingANDROID.VisualTapInit("product");
        Assert.Equal((true, false, false, true), (VisualTapBindingANDROID.urlFound(), VisualTapBindingANDROID.isLogging(), VisualTapBindingANDROID.isLogged(), VisualTapBindingANDROID.isInstalled()));
    }
}
