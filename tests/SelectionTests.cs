/*
 * Builds the selection scene by hand and drives it through Host frames, taps, drags and
 * SendMessage calls, then checks camera positions, PlayerPrefs, publicVars and the recorded
 * achievement ids. Description() creates the description panel, its attributes and the more-coins
 * menu, and Selection() calls it first because the Z camera and the loader hold references to that
 * panel. Selection() then nests the X, Y and Z cameras and the camera, builds the entry prefab and
 * creates the loader last. Entries() and Entry() read the loader's children, so they only find
 * entries after frames have run. Position triples are compared with the Close comparer.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 9 to 12: monster selection, description and shop, more coins, achievements.</summary>
public class SelectionTests : GameTest
{
    selectionCamXScript camX;
    selectionCamYScript camY;
    selectionCamZScript camZ;
    Camera camera;
    monsterDescriptionManager description;
    whackMonsterAttributes attributes;

    /// <summary>
    /// Creates the child inactive, so a child that later reports activeSelf true was switched on by
    /// the code under test.
    /// </summary>
    static GameObject Child(Component parent, string name)
    {
        var go = new GameObject(name);
        // Assigning transform.parent keeps the world position, which is why localPosition is reset
        // on the next line.
        go.transform.parent = parent.transform;
        go.SetActive(false);
        return go;
    }

    /// <summary>Parents child to parent at the parent's own position.</summary>
    static void Attach(Component child, Component parent)
    {
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
    }

    static T Labelled<T>(string name, out UILabel label) where T : Component, new()
    {
        // The component is added to the label's own GameObject, so T and the returned label share
        // one object named name + "Label".
        label = Make<UILabel>(name + "Label");
        return label.gameObject.AddComponent<T>();
    }

    /// <summary>The description panel with its labels, buttons, attributes and more-coins menu.</summary>
    void Description()
    {
        description = Make<monsterDescriptionManager>();
        // Each name must match a public instance field. If a field is renamed, GetField returns
        // null and SetValue throws.
        foreach (var f in new[] { "myAcceptButton", "myBuyButton", "myCancelButton", "myNameObject", "myEnterNameText", "standardName", "myPurchaseDoneImage" })
            typeof(monsterDescriptionManager).GetField(f).SetValue(description, Child(description, f));
        (description.myNameLabel, description.myPriceLabel) = (Make<UILabel>("name"), Make<UILabel>("price"));
        description.blendPanel = Make<Recorder>().gameObject;
        description.myMoreCoinsMenu = Make<moreCoinsManager>().gameObject;
        attributes = Labelled<whackMonsterAttributes>("misses", out var misses);
        (attributes.myMissesLabel, attributes.myPointsLabel, attributes.myCoinsLabel) = (misses, Make<UILabel>("points"), Make<UILabel>("coins"));
        description.myAttributes = attributes.gameObject;
        // Scene registration lets the accept paths in the tests load these two scenes by name.
        Host.RegisterScene("advertScene", 3, () => { });
        Host.RegisterScene("Whack_Scene", 1, () => { });
    }

    /// <summary>The selection scene: X, Y and Z cameras nested, the camera looking back along -z, the loader and its entry prefab.</summary>
    void Selection()
    {
        Description();
        camX = Make<selectionCamXScript>("camX");
        // The rest pose that the tests return to is camY at y 0.55 and camZ at z 6, starting from
        // this position.
        camX.transform.position = new Vector3(0, 0.55f, 6);
        camX.gameObject.AddComponent<Rigidbody>().drag = 3;
        var cameraCollider = camX.gameObject.AddComponent<BoxCollider>();
        (cameraCollider.isTrigger, cameraCollider.size) = (true, new Vector3(5, 4, 14));
        camY = Make<selectionCamYScript>("camY");
        Attach(camY, camX);
        (camY.upperPos, camY.lowerPos, camY.myX2GO) = (1.2f, -0.1f, new GameObject("x2"));
        camZ = Make<selectionCamZScript>("camZ");
        Attach(camZ, camY);
        (camZ.myStartZ, camZ.myEndZ, camZ.myUI, camZ.myMaxSpeed, camZ.mySpeedRange) = (6, 3, description.gameObject, 30, 3);
        camera = Make<Camera>("selectCamera");
        Attach(camera, camZ);
        // Tap tests project entry positions through this camera with WorldToScreenPoint, so its
        // placement under camZ and its facing decide where the taps land.
        camera.transform.forward = new Vector3(0, 0, -1);
        var select = camera.gameObject.AddComponent<cameraSelectBehaviour>();
        (select.myCameraX, select.myCameraY, select.myCameraZ, select.camXOffset) = (camX.gameObject, camY.gameObject, camZ.gameObject, 2);
        camX.myZCam = camZ.gameObject;

        var entry = Host.Prefab(new GameObject("entry"));
        // Clip names are what the tests later look for in animation.played, such as "select",
        // "cancel" and "purchase".
        var clips = new[] { "idle", "select", "cancel", "accept", "purchase" }.Select(n => new AnimationClip { name = n }).ToArray();
        var animation = entry.AddComponent<Animation>();
        foreach (var clip in clips) animation.AddClip(clip, clip.name);
        var script = entry.AddComponent<monsterSelectScript>();
        (script.myAction, script.myAnimObject, script.idleAnim, script.dumAud) = ("setTarget", entry, clips[0], entry.AddComponent<AudioSource>());
        (script.selectAnim, script.cancelAnim, script.acceptAnim, script.purchaseAnim) = (new[] { clips[1] }, new[] { clips[2] }, new[] { clips[3] }, new[] { clips[4] });
        // The unlocked marker starts inactive, so only the loader can show it for unlocked
        // monsters.
        script.myAvailableGO = Child(script, "unlocked");
        entry.AddComponent<Renderer>();
        entry.AddComponent<textureManager>().theTextureObject = entry;
        entry.AddComponent<BoxCollider>().isTrigger = true;
        entry.AddComponent<monsterDisappearManager>().myRenderer = new[] { entry };

        // The loader is made last so that every object it references already exists.
        loader = Make<selectionLoadManager>();
        (loader.myCopyObject, loader.myCameraCollider, loader.myCamera, loader.myMonsterDescription) = (entry, camX.gameObject, camera, description.gameObject);
    }

    selectionLoadManager loader;

    monsterSelectScript[] Entries() => Enumerable.Range(0, loader.transform.childCount).Select(i => loader.transform.GetChild(i).GetComponent<monsterSelectScript>()).ToArray();
    /// <summary>
    /// Single throws if no entry, or more than one, has this id.
    /// </summary>
    monsterSelectScript Entry(int id) => Entries().Single(e => e.myID == id);

    [Fact]
    public void SelectionLaysOutTheEntriesAndStartsOnTheLastMonster()
    {
        // Monster 5 and monster 40 are both marked unlocked, but the test expects only entry 5's
        // marker to be shown.
        PlayerPrefs.SetInt("lastMonsterID", 4);
        PlayerPrefs.SetInt("monster_5_unlocked", 1);
        PlayerPrefs.SetInt("monster_40_unlocked", 1);
        Selection();
        Host.Run(0.1f);
        Assert.Equal(100, Entries().Length);
        var (e4, e5) = (Entry(4), Entry(5));
        // -2.6 is two steps of the -1.3 column spacing that the drag test rounds to. Entries 4 and
        // 5 share that column, with one on the upper row (1.2) and one on the lower row (-0.1),
        // matching camY's upperPos and lowerPos.
        Assert.Equal((-2.6f, 1.2f, -0.1f), (e4.transform.position.x, e4.transform.position.y, e5.transform.position.y), new Close());
        Assert.Equal("073", e4.renderer.material.mainTexture.name);
        Assert.Equal(-3.1f, camX.transform.position.x, 3);
        Assert.Equal(1.2f, camY.transform.position.y, 3);
        Assert.True(e5.myAvailableGO.activeSelf && !e4.myAvailableGO.activeSelf && !Entry(40).myAvailableGO.activeSelf);
        // The camera is not active while it is still moving in, and it becomes active once the
        // rest pose is reached after 3 s.
        Assert.False(publicVars.selectionCamActive);
        Host.Run(3);
        // The trailing zeros only pad the pair to the triple that Close compares.
        Assert.Equal((0.55f, 6f, 0f), (camY.transform.position.y, camZ.transform.position.z, 0f), new Close());
        Assert.True(publicVars.selectionCamActive);
    }

    [Fact]
    public void DragSlidesAgainstTheFingerAndAFlingSnapsToAColumnInsideTheBounds()
    {
        PlayerPrefs.SetInt("lastMonsterID", 4);
        PlayerPrefs.SetInt("monster_9_unlocked", 1);
        Selection();
        Host.Run(3);
        Assert.True(Entry(9).myAvailableGO.activeSelf);
        var center = new Vector2(480, 320);
        // With selection disabled, the same drag must leave camX at -3.1.
        publicVars.monsterSelectEnabled = false;
        Drag(center, 30, 5);
        Assert.Equal(-3.1f, camX.transform.position.x, 3);
        publicVars.monsterSelectEnabled = true;
        Drag(center, 30, 5);
        // A drag of 150 px over five frames moves camX from -3.1 to about -2.14.
        Assert.Equal(-2.14f, camX.transform.position.x, 2);
        Host.Run(5);
        float x = camX.transform.position.x;
        // The remainder after rounding x / -1.3 is zero, so the fling ends on a whole column.
        Assert.Equal(0f, x / -1.3f - Mathf.Round(x / -1.3f), 3);
        Assert.InRange(x, camX.minSlideX, camX.maxSlideX);
        // The test expects entry 9's unlocked marker to be cleared after the fling.
        Assert.False(Entry(9).myAvailableGO.activeSelf);
    }

    /// <summary>Presses, moves step pixels to the right each frame and lets go in the last move's frame.</summary>
    static void Drag(Vector2 from, float step, int frames)
    {
        Host.Press(from);
        Host.Frame();
        for (int i = 1; i <= frames; i++)
        {
            // The finger is i·step px right of the start, so 30 px steps over 5 frames end 150 px
            // away.
            Host.Move(new Vector2(from.x + step * i, from.y));
            // Release happens in the same frame as the last move, with no still frame between
            // them, so the finger is still moving when it lets go.
            if (i == frames) Host.Release();
            Host.Frame();
        }
    }

    [Fact]
    public void TapOnAnEntrySelectsItAndTheCamerasBringUpItsDescriptionToBuyAndAccept()
    {
        PlayerPrefs.SetInt("lastMonsterID", 4);
        // The default name label is created before the scene, and the description then shows its
        // text for an unnamed monster.
        Labelled<monsterNameScript>("unnamed", out var defaultName).myLabel = defaultName;
        Selection();
        Host.Run(3);
        var e4 = Entry(4);
        Host.Tap(camera.WorldToScreenPoint(e4.transform.position));
        Assert.Equal((4, defaultName.text, "2000"), (description.myMonsterID, description.myNameLabel.text, description.myPriceLabel.text));
        Assert.Contains("select", e4.animation.played);
        Host.Run(3);
        // With monster 4 selected, the cameras rest at x -0.6, on the upper row (1.2) and at
        // myEndZ (3).
        Assert.Equal((-0.6f, 1.2f, 3f), (camX.transform.position.x, camY.transform.position.y, camZ.transform.position.z), new Close());
        Assert.True(description.myBuyButton.activeSelf && !description.myAcceptButton.activeSelf && !publicVars.monsterSelectEnabled);
        Assert.Equal("x1", attributes.myPointsLabel.text);

        // Achievements are only recorded while signed in, as the last test checks.
        Swarm.SignInForTest(true);
        publicVars.setCoins(2500);
        description.SendMessage("buyChar");
        Host.Run(0.3f);
        // 2500 - 2000 leaves 500, and monster 4 is stored as unlocked.
        Assert.Equal((500, 1), (publicVars.getCoins(), PlayerPrefs.GetInt("monster_4_unlocked", 0)));
        Assert.True(e4.myAvailableGO.activeSelf && description.myAcceptButton.activeSelf && !description.myBuyButton.activeSelf);
        Assert.Contains("purchase", e4.animation.played);
        Assert.Equal(new[] { 10615 }, SwarmAchievement.unlocked);

        description.myNameLabel.text = "BOB";
        description.SendMessage("acceptChar");
        Host.Run(1.6f);
        // With adverts on (the default), accepting goes to advertScene, with Whack_Scene queued as
        // the next scene. The monster id and the typed name are saved.
        Assert.Equal(("advertScene", "Whack_Scene", 4, "BOB"), (Application.loadedLevelName, publicVars.myNextScene, PlayerPrefs.GetInt("lastMonsterID", 0), PlayerPrefs.GetString("monster_4_name", "")));
    }

    [Fact]
    public void ReleasingTheTargetCancelsItAndTheCamerasReturn()
    {
        Selection();
        Host.Run(3);
        var e1 = Entry(1);
        Host.Tap(camera.WorldToScreenPoint(e1.transform.position));
        Host.Run(3);
        // Entry 1 lies on the lower row, so camY settles near -0.1.
        Assert.Equal(-0.1f, camY.transform.position.y, 1);
        camera.SendMessage("releaseTarget");
        Host.Run(3);
        Assert.Contains("cancel", e1.animation.played);
        Assert.Equal((0.55f, 6f, 0f), (camY.transform.position.y, camZ.transform.position.z, 0f), new Close());
        Assert.True(publicVars.selectionCamActive && publicVars.monsterSelectEnabled && !description.myCancelButton.activeSelf);
    }

    [Fact]
    public void TooFewCoinsOpenTheMoreCoinsMenuAndAcceptWithAdsOffGoesStraightToTheRound()
    {
        Description();
        description.myTarget = Make<Recorder>().gameObject;
        publicVars.setCoins(2000);
        // Monster 99 costs 25000, as StartTests checks, which is more than the 2000 coins held.
        description.SendMessage("initMonster", 99);
        description.SendMessage("buyChar");
        // A failed purchase takes no coins and unlocks nothing, but it opens the more-coins menu.
        Assert.Equal((2000, 0), (publicVars.getCoins(), PlayerPrefs.GetInt("monster_99_unlocked", 0)));
        Assert.True(description.myMoreCoinsMenu.GetComponent<moreCoinsManager>().isActivated);

        description.myNameLabel.text = "ZED";
        description.SendMessage("hideMe");
        // Hiding the panel saves the typed name and closes the menu.
        Assert.Equal("ZED", PlayerPrefs.GetString("monster_99_name", ""));
        Assert.False(description.myMoreCoinsMenu.GetComponent<moreCoinsManager>().isActivated);
        // With adverts off, accept loads Whack_Scene directly instead of advertScene.
        PlayerPrefs.SetInt("adsEnabled", 0);
        description.SendMessage("acceptChar");
        Host.Run(1.6f);
        Assert.Equal("Whack_Scene", Application.loadedLevelName);
        // A name script created in the round shows the saved name after one frame.
        var name = Labelled<monsterNameScript>("monsterName", out var label);
        name.myLabel = label;
        Host.Frame();
        Assert.Equal("ZED", label.text);
    }

    [Fact]
    public void AttributesShowTheMonstersMultipliersAndMisses()
    {
        Description();
        attributes.SendMessage("initMe", 60);
        // The misses label shows one x per allowed miss, and maxMisses[60] is 3 in StartTests.
        Assert.Equal(("x4", "x2", "xxx"), (attributes.myPointsLabel.text, attributes.myCoinsLabel.text, attributes.myMissesLabel.text));
    }

    [Fact]
    public void CoinPacksAddTheirCoinsSwitchAdvertsOffAndCloseTheMenu()
    {
        Swarm.SignInForTest(true);
        publicVars.setCoins(0);
        var menu = Make<moreCoinsManager>();
        int total = 0;
        foreach (var (pack, coins) in new[] { ("small", 10000), ("medium", 25000), ("big", 100000), ("massive", 1000000) })
        {
            menu.SendMessage("activateMe");
            // A second activateMe must leave the menu open and selection still disabled.
            menu.SendMessage("activateMe");
            Assert.True(menu.isActivated && !publicVars.monsterSelectEnabled);
            menu.SendMessage("coinsPressed", pack);
            // Running totals are 10000, 35000, 135000 and 1135000.
            Assert.Equal(total += coins, publicVars.getCoins());
            Assert.True(!menu.isActivated && publicVars.monsterSelectEnabled);
        }
        // Any pack purchase switches adverts off in memory and in prefs, and marks the coin
        // tooltip as shown.
        Assert.Equal((false, 0, 1), (publicVars.adsEnabled, PlayerPrefs.GetInt("adsEnabled", 1), PlayerPrefs.GetInt("tooltip_buymoreCoins_shown", 0)));
        // Four purchases still record achievement 10639 only once.
        Assert.Equal(new[] { 10639 }, SwarmAchievement.unlocked);
    }

    [Fact]
    public void AchievementsAreSentOnceAndOnlyWhileSignedIn()
    {
        (publicVars.whacks, publicVars.misses, publicVars.myMaxMisses) = (25, 2, 1);
        achievementManager.checkforAchievements();
        // Without sign-in nothing is stored, even though the counters are set.
        Assert.Equal(0, PlayerPrefs.GetInt("achievement_whack1_unlocked", 0));
        Swarm.SignInForTest(true);
        achievementManager.checkforAchievements();
        achievementManager.checkforAchievements();
        // The second check call adds no duplicate ids.
        Assert.Equal(new[] { 10617, 10619 }, SwarmAchievement.unlocked);
        publicVars.misses = 1;
        publicVars.setCoins(100000);
        PlayerPrefs.SetInt("timesPlayed", 50);
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("monster_" + i + "_unlocked", 1);
        achievementManager.checkforAchievements();
        achievementManager.checkCoinAchievements();
        achievementManager.checkforTimesPlayed();
        achievementManager.checkMonsterAchievements();
        // New ids are appended after the first two, and each id appears once.
        Assert.Equal(new[] { 10617, 10619, 10633, 10645, 10647, 10659, 10661, 10651 }, SwarmAchievement.unlocked);
    }

    class Close : System.Collections.Generic.IEqualityComparer<(float, float, float)>
    {
        /// <summary>
        /// Each component may differ by less than 0.03.
        /// </summary>
        public bool Equals((float, float, float) a, (float, float, float) b) =>
            System.Math.Abs(a.Item1 - b.Item1) < 0.03f && System.Math.Abs(a.Item2 - b.Item2) < 0.03f && System.Math.Abs(a.Item3 - b.Item3) < 0.03f;
        /// <summary>
        /// Every triple hashes to 0, so any hash-based use falls through to Equals.
        /// </summary>
        public int GetHashCode((float, float, float) v) => 0;
    }
}
