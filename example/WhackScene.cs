/*
 * Builds the Whack_Scene objects in code and wires them together: the music, a camera and its rig,
 * the main monster, three holes with per-level spawn tables and tap buttons, the score labels, the
 * tooltips, the end and pause screens, and the playground manager that holds references to them.
 * Register only records the constructor as the builder for scene index 1. Host.LoadScene runs it
 * inside Host.Build, so no Awake runs until every field below is set, and current then points at
 * the newest scene. Tap goes through the camera to a screen point, and State reads the labels and
 * the static publicVars fields back.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The objects of "Whack_Scene", made from the game's own classes and wired as the scene file
/// wires them in the editor. Scenes are not written: this is the host's part of the engine.
/// </summary>
public class WhackScene
{
    /// <summary>The scene built by the last load.</summary>
    public static WhackScene current;

    public Camera camera;
    public playgroundManager playground;
    public whackHole[] holes;
    public GameObject monsterPrefab, coinPrefab, bombPrefab, pauseButton, gameOver, newBestBadge, tooltip;
    public mainMonsterBehaviour mainMonster;
    public whackPauseManager pause;
    public whackSummaryManager summary;
    public UILabel points, coins, misses, maxMisses;
    public Music music;

    /// <summary>
    /// The lambda runs once for each load of the scene. Each run replaces current, so an older
    /// WhackScene is no longer reachable from here.
    /// </summary>
    public static void Register() => Host.RegisterScene("Whack_Scene", 1, () => current = new WhackScene());

    /// <summary>
    /// The new object has only its Transform, and AddComponent defers Awake while the host is
    /// building. Parenting keeps the object's world position, which is still the origin at this
    /// point.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Only "idle" and "cam_rotate" loop. Every other clip keeps the default length of one second,
    /// so Animation.Tick ends it after one second and moves to any queued clip.
    /// </summary>
    static AnimationClip[] Clips(Animation animation, params string[] names)
    {
        var clips = names.Select(n => new AnimationClip { name = n, wrapMode = n == "idle" || n == "cam_rotate" ? WrapMode.Loop : WrapMode.Once }).ToArray();
        foreach (var clip in clips) animation.AddClip(clip, clip.name);
        return clips;
    }

    /// <summary>A prefab of what a hole spawns: the content script, whackObject and its clips.</summary>
    static GameObject Content<T>(string name, out T script) where T : MonoBehaviour, new()
    {
        // As a prefab, the object and its children stay out of the live scene, so none of its
        // scripts wake, start or update until a clone is instantiated.
        var go = Host.Prefab(new GameObject(name));
        var clips = Clips(go.AddComponent<Animation>(), "appear", "idle", "disappear", "whack", "hit");
        var item = go.AddComponent<whackObject>();
        item.myAudioSource = go.AddComponent<AudioSource>();
        (item.objectAppearAnim, item.idleAnim, item.objectDisappearAnim, item.whackAnim) = (new[] { clips[0] }, new[] { clips[1] }, new[] { clips[2] }, new[] { clips[3] });
        script = go.AddComponent<T>();
        return go;
    }

    WhackScene()
    {
        Make<startScript>("start");
        music = Make<Music>("gameMusic");
        // The 60-second clip loops, so AudioSource.Tick wraps its time instead of stopping after a
        // minute.
        music.myAudioSource = music.gameObject.AddComponent<AudioSource>();
        music.myAudioSource.clip = new AudioClip { name = "music", length = 60 };
        music.myAudioSource.loop = true;

        camera = Make<Camera>("Main Camera");
        // The tag lets Camera.main find this camera. At z = -10 with the identity rotation, it
        // looks along +z toward the holes at z = 0.
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        var camRig = Make<Animation>("camRig");
        Clips(camRig, "cam_rotate");
        var zoom = Make<whackZoomInBehaviour>("zoom");
        var zoomClips = Clips(zoom.gameObject.AddComponent<Animation>(), "zoomIn", "zoomOut");
        (zoom.zoomInAnim, zoom.zoomOutAnim) = (zoomClips[0], zoomClips[1]);

        mainMonster = Make<mainMonsterBehaviour>("mainMonster");
        mainMonster.transform.position = new Vector3(0, -3, 0);
        var anims = Clips(mainMonster.gameObject.AddComponent<Animation>(), "idle", "whack", "ko", "missDie", "bombDie", "highscore");
        mainMonster.myIdleAnim = anims[0];
        mainMonster.myKOAnim = anims[2];
        (mainMonster.myWhackAnim, mainMonster.myMissDieAnim, mainMonster.myBombDieAnim, mainMonster.myNewHighscoreAnim) = (new[] { anims[1] }, new[] { anims[3] }, new[] { anims[4] }, new[] { anims[5] });
        mainMonster.myAudioSource = mainMonster.gameObject.AddComponent<AudioSource>();
        mainMonster.gameObject.AddComponent<Renderer>();
        mainMonster.gameObject.AddComponent<textureManager>().theTextureObject = mainMonster.gameObject;
        mainMonster.gameObject.AddComponent<alwaysLookAt>();

        monsterPrefab = Content<whackMonster>("monster", out var monster);
        (monster.myAnimationObject, monster.myAudioSource, monster.myHitAnim, monster.myIdleAnim) = (monsterPrefab, monsterPrefab.audio, null, null);
        monsterPrefab.AddComponent<Renderer>();
        monsterPrefab.AddComponent<textureManager>().theTextureObject = monsterPrefab;
        monsterPrefab.AddComponent<alwaysLookAt>();
        coinPrefab = Content<whackCoin>("coin", out _);
        bombPrefab = Content<whackBomb>("bomb", out _);

        holes = new whackHole[3];
        for (int i = 0; i < holes.Length; i++)
        {
            var hole = holes[i] = Make<whackHole>("hole" + (i + 1));
            // Holes sit at x = -3, 0 and 3. With the 960x640 screen and a 60° field of view, hole
            // 1 shows at about pixel (314, 320), which is where Tap presses for "tap 1".
            hole.transform.position = new Vector3(-3 + 3 * i, 0, 0);
            hole.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
            hole.lvl0Contents = hole.lvl1Contents = hole.lvl2Contents = hole.lvl3Contents = hole.lvl4Contents =
                hole.lvl5Contents = hole.lvl6Contents = hole.lvl7Contents = hole.lvl8Contents = hole.lvl9Contents = new[] { monsterPrefab };
            // Every table has ten entries, one per level index from 0 to 9. The bomb, coin and
            // monster shares add up to 1 (0.05 + 0.1 + 0.85).
            hole.lvlSpawnProbabilities = Enumerable.Repeat(0.05f, 10).ToArray();
            hole.lvlBombProbabilities = Enumerable.Repeat(0.05f, 10).ToArray();
            hole.lvlCoinProbabilities = Enumerable.Repeat(0.1f, 10).ToArray();
            hole.lvlMonsterProbabilities = Enumerable.Repeat(0.85f, 10).ToArray();
            // Durations fall by 0.2 per level: level 0 gets 3 s and level 9 gets 1.2 s.
            hole.lvlSpawnDuration = Enumerable.Range(0, 10).Select(l => 3f - 0.2f * l).ToArray();
            (hole.myCoinSymbol, hole.myBombSymbol) = (coinPrefab, bombPrefab);
            // The button sits on the hole itself, and its target object is the hole, so a tap on
            // the hole's 2x2x2 box is handled on the same object.
            var button = hole.gameObject.AddComponent<actionBtn>();
            (button.myInterface, button.myAction, button.RecognizeMouseDown, button.RecognizeMouseUp, button.pauseEnabled) = (hole.gameObject, "whackContent", true, false, true);
        }

        misses = Make<UILabel>("missesPanel");
        maxMisses = Make<UILabel>("maxMissesPanel");
        points = Make<UILabel>("points");
        points.text = "0";
        points.gameObject.AddComponent<pointLookup>().myLabel = points;
        coins = Make<UILabel>("coins");
        coins.text = "0";
        coins.gameObject.AddComponent<coinLookup>().myLabel = coins;

        var tooltipBackground = new GameObject("tooltipBackground");
        // The shared background starts hidden. Both the tooltips manager and the "Replay" tooltip
        // hold it.
        tooltipBackground.SetActive(false);
        var tips = Make<tooltipmanagerMS>("tooltips");
        tips.myBackground = tooltipBackground;
        tooltip = new GameObject("Replay");
        tooltip.AddComponent<tooltip>().myBackground = tooltipBackground;
        tooltip.SetActive(false);
        tips.tooltips = new[] { tooltip };

        summary = Make<whackSummaryManager>("endScreen");
        (summary.scoreLabel, summary.highscoreLabel, summary.totalScoreLabel) = (Make<UILabel>("score", summary.gameObject), Make<UILabel>("best", summary.gameObject), Make<UILabel>("total", summary.gameObject));
        summary.scoreLabel.text = summary.highscoreLabel.text = summary.totalScoreLabel.text = "0";
        summary.newHighscoreGO = new GameObject("newHighscore");
        summary.myToolTipPanel = tips.gameObject;
        // The end screen starts inactive. State adds its score part only once the game activates
        // it.
        summary.gameObject.SetActive(false);

        pause = Make<whackPauseManager>("pauseScreen");
        pause.gameObject.AddComponent<sceneBlendScript>().autoBlendOut = false;
        pauseButton = new GameObject("pauseButton");
        pauseButton.transform.position = new Vector3(6, 3.5f, 0);
        // The box keeps the default size of 1 at (6, 3.5, 0), which lands near pixel (813, 514) on
        // screen.
        pauseButton.AddComponent<BoxCollider>();
        var pauseTap = pauseButton.AddComponent<actionBtn>();
        (pauseTap.GUI_CAM, pauseTap.myInterface, pauseTap.myAction, pauseTap.activateFirst) = (camera, pause.gameObject, "switchPause", true);

        gameOver = new GameObject("gameOver");
        gameOver.SetActive(false);
        newBestBadge = new GameObject("newBest");
        newBestBadge.SetActive(false);
        var trigger = Make<onNewHighscoreTrigger>("highscoreTrigger");
        (trigger.myActivateObjects, trigger.mySpawnPosition) = (new[] { newBestBadge }, camera.gameObject);

        playground = Make<playgroundManager>("playground");
        (playground.mainCamera, playground.myHoles, playground.myMainMonster, playground.myCamAnimObject) = (camera, holes.Select(h => h.gameObject).ToArray(), mainMonster.gameObject, camRig.gameObject);
        // Camera speeds run 1 to 10 by level index, and every level lasts 20 s.
        playground.myCamSpeeds = Enumerable.Range(1, 10).Select(l => (float)l).ToArray();
        playground.levelTimes = Enumerable.Repeat(20f, 10).ToArray();
        (playground.myEndScreen, playground.myPauseScreen, playground.myMissesPanel, playground.myMaxMissesPanel, playground.gameOverObject) = (summary.gameObject, pause.gameObject, misses, maxMisses, gameOver);
        (pause.playground, summary.playground) = (playground.gameObject, playground.gameObject);
    }

    /// <summary>Presses and releases the pointer over an object, through the camera.</summary>
    public void Tap(GameObject target) => Host.Tap(camera.WorldToScreenPoint(target.transform.position));

    /// <summary>One line of state read from the game's own objects and labels.</summary>
    public string State()
    {
        // "." covers both no content and destroyed content, because the Object-to-bool conversion
        // is false for both. Content with neither a monster nor a coin script counts as "B".
        string Holds(whackHole h) => !h.currentContent ? "." : h.currentContent.GetComponent<whackMonster>() ? "M" : h.currentContent.GetComponent<whackCoin>() ? "C" : "B";
        // Points and coins come from the label text, not from counters. So they show whatever the
        // lookup scripts last wrote there, starting at "0".
        var line = $"holes [{string.Join(" ", holes.Select(Holds))}] points {points.text} coins {coins.text} misses {publicVars.misses}/{publicVars.myMaxMisses} level {playground.actLevel} {(publicVars.isPaused ? "paused" : "running")}";
        if (summary.gameObject.activeSelf)
            line += $" | end score {summary.scoreLabel.text} best {summary.highscoreLabel.text} total {summary.totalScoreLabel.text}";
        return line;
    }
}
