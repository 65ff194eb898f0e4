/*
 * Runs whack rounds in the Whack_Scene that WhackScene registers, with hole 0 as the only spawner
 * and its content chosen by fixed weights. Play() loads the scene, silences every other hole,
 * gives hole 0 a spawn chance of 1 on all ten levels and then lets the round start. The tests then
 * tap holes and buttons and step Host time. They check publicVars counters, labels, animations,
 * prefs and achievement ids. EndRound() sets the final points and waits for the round and its
 * summary to finish.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 2 to 8: the whack round through the example's Whack_Scene.</summary>
public class WhackRoundTests : GameTest
{
    WhackScene scene;

    /// <summary>Loads Whack_Scene with hole 1 alone spawning, by the given weights, and starts play.</summary>
    void Play(float bomb = 0, float coin = 0, float monster = 1, int monsterId = 0)
    {
        // Marks the game as set up and saves 2000 coins, so coin assertions start from 2000.
        PlayerPrefs.SetInt("isInited", 1);
        PlayerPrefs.SetInt("lastMonsterID", monsterId);
        PlayerPrefs.SetInt("myCoins", 2000);
        WhackScene.Register();
        Host.LoadScene("Whack_Scene");
        scene = WhackScene.current;
        // Each array holds ten values, one per level, and zeros stop a hole from spawning.
        foreach (var h in scene.holes) h.lvlSpawnProbabilities = new float[10];
        var hole = scene.holes[0];
        hole.lvlSpawnProbabilities = Enumerable.Repeat(1f, 10).ToArray();
        (hole.lvlBombProbabilities, hole.lvlCoinProbabilities, hole.lvlMonsterProbabilities) = (Weights(bomb), Weights(coin), Weights(monster));
        // Play tolerates the pause tap after 1.1 s: the round must still be running afterwards.
        Host.Run(1.1f);
        scene.Tap(scene.pauseButton);
        Assert.False(publicVars.isPaused);
    }

    static float[] Weights(float w) => Enumerable.Repeat(w, 10).ToArray();
    whackHole Hole => scene.holes[0];
    void Whack() => scene.Tap(Hole.gameObject);
    static bool Played(GameObject go, string clip) => go.animation.played.Contains(clip);

    [Fact]
    public void WhackedMonsterPaysByThePlayersBandAndOwnership()
    {
        // pointMultiplier[80] is 10 in StartTests.
        Play(monsterId: 80);
        Host.Run(0.1f);
        var content = Hole.currentContent;
        Assert.NotNull(content.GetComponent<whackMonster>());
        Assert.Equal(Hole.transform, content.transform.parent);
        Assert.True(Played(content, "appear"));
        Whack();
        // The first whack gives 100 points (10 × 10) and 3 coins.
        Assert.Equal(("100", "2003", 1), (scene.points.text, scene.coins.text, publicVars.whacks));
        Assert.True(Played(scene.mainMonster.gameObject, "whack"));
        // The content's own "whack" clip only shows one frame later, while the main monster's
        // plays at once.
        Host.Frame();
        Assert.True(Played(content, "whack"));

        for (int i = 0; i < 100; i++) PlayerPrefs.SetInt("monster_" + i + "_unlocked", 1);
        publicVars.setOwnage();
        // The 3.1 s wait gives the hole time to spawn again.
        Host.Run(3.1f);
        Whack();
        // Once every monster is owned, the second whack adds 200 points and 6 coins, twice the
        // first.
        Assert.Equal(("300", "2009"), (scene.points.text, scene.coins.text));
    }

    [Fact]
    public void SpawnsFollowTheLevelWeightsOneAtATime()
    {
        Play(bomb: 1, monster: 0);
        Host.Frame();
        var bomb = Hole.currentContent;
        Assert.NotNull(bomb.GetComponent<whackBomb>());
        Hole.spawnContent(0);
        // A hole that is already filled ignores a new spawn.
        Assert.Same(bomb, Hole.currentContent);
        Hole.SendMessage("initMe");
        Host.Run(1.1f);
        // After the 1.1 s wait, the destroyed bomb compares as false through Unity's overloaded
        // equality.
        Assert.False(bomb);
        Assert.Null(scene.holes[1].currentContent);
    }

    [Fact]
    public void MultiHitMonsterNeedsSeveralTaps()
    {
        Play();
        Host.Frame();
        var monster = Hole.currentContent.GetComponent<whackMonster>();
        monster.myWhackHits = 2;
        monster.myHitAnim = new AnimationClip { name = "hit" };
        Whack();
        Assert.True(Played(monster.gameObject, "hit"));
        // The first of two required hits only plays the hit clip and scores nothing.
        Assert.Equal((0, 0), (publicVars.points, publicVars.whacks));
        // Waiting 0.6 s between the two taps lets the second tap register as the next hit.
        Host.Run(0.6f);
        Whack();
        Assert.Equal((10, 1), (publicVars.points, publicVars.whacks));
        Assert.Null(Hole.currentContent);
    }

    [Fact]
    public void MissesPastTheLimitEndTheRound()
    {
        Play(monsterId: 50);
        // Monster 50 allows three misses, so both labels show three x's.
        Assert.Equal(("xxx", "xxx"), (scene.misses.text, scene.maxMisses.text));
        Host.Run(3.1f);
        Assert.Equal(1, publicVars.misses);
        // The monster timed out after 3.1 s, so one miss leaves two x's.
        Assert.Equal("xx", scene.misses.text);
        publicVars.whacks = 50;
        Host.Run(0.04f);
        // The test expects reaching 50 whacks to clear the misses.
        Assert.Equal((0, "xxx"), (publicVars.misses, scene.misses.text));
        publicVars.misses = 3;
        Host.Frame();
        Assert.Equal("", scene.misses.text);
        // Three misses use up the limit without ending the round; the fourth miss ends it.
        Assert.False(publicVars.isPaused);
        publicVars.misses = 4;
        bannerAdManager.allowBanners = false;
        Host.Frame();
        Assert.True(publicVars.isPaused && bannerAdManager.allowBanners && scene.gameOver.activeSelf);
        Assert.True(Played(scene.mainMonster.gameObject, "missDie"));
        // The summary is still hidden at game over and appears about a second later.
        Assert.False(scene.summary.gameObject.activeSelf);
        Host.Run(1.1f);
        Assert.True(scene.summary.gameObject.activeSelf);
    }

    [Fact]
    public void TimedOutMonsterCountsAMissAndDisappears()
    {
        Play();
        Host.Frame();
        var monster = Hole.currentContent;
        Host.Run(3.1f);
        Assert.Equal(1, publicVars.misses);
        Assert.True(Played(monster, "disappear"));
        Host.Run(1.1f);
        // The monster is destroyed once its disappear animation has had 1.1 s.
        Assert.False(monster);
    }

    [Fact]
    public void CoinPaysTenAndFreesTheHole()
    {
        Swarm.SignInForTest(true);
        Play(coin: 1, monster: 0);
        Host.Frame();
        Whack();
        // A coin pays 2000 + 10.
        Assert.Equal(2010, publicVars.getCoins());
        Assert.Null(Hole.currentContent);
        Assert.Equal(new[] { 10643 }, SwarmAchievement.unlocked);
    }

    [Fact]
    public void BombEndsTheRoundWithTheBombDeath()
    {
        Swarm.SignInForTest(true);
        Play(bomb: 1, monster: 0);
        Host.Frame();
        Whack();
        Host.Frame();
        Assert.True(publicVars.isPaused && scene.gameOver.activeSelf);
        Assert.True(Played(scene.mainMonster.gameObject, "bombDie"));
        // A bomb death plays only bombDie, not the miss death.
        Assert.False(Played(scene.mainMonster.gameObject, "missDie"));
        Assert.Contains(10641, SwarmAchievement.unlocked);
    }

    [Fact]
    public void LevelsRiseByUnpausedTimeAndAPauseShiftsTheClocks()
    {
        Play();
        scene.playground.levelTimes = Weights(2);
        Host.Run(1.5f);
        var monster = Hole.currentContent;
        scene.Tap(scene.pauseButton);
        // Five paused seconds must not count toward the two-second level time, nor toward the
        // monster's timeout.
        Host.Run(5);
        scene.Tap(scene.pauseButton);
        Host.Run(0.2f);
        Assert.Equal(0, scene.playground.actLevel);
        Assert.Same(monster, Hole.currentContent);
        Host.Run(0.4f);
        // About 0.6 s of unpaused play after resuming moves both the playground and the hole to
        // level 1.
        Assert.Equal((1, 1), (scene.playground.actLevel, Hole.actLevel));
        Host.Run(1.1f);
        Assert.Equal(2f, scene.playground.myCamAnimObject.animation["cam_rotate"].speed);
        Assert.Equal(1.05f, scene.music.myAudioSource.pitch, 3);
    }

    [Fact]
    public void PauseStartsOnIsDebouncedAndReplayStartsANewRound()
    {
        Play();
        var zoom = GameObject.Find("zoom");
        // At the start the zoom-in has played, banners are off and the pause panel is hidden.
        Assert.True(Played(zoom, "zoomIn") && !bannerAdManager.allowBanners && !scene.pause.gameObject.activeSelf);
        scene.Tap(scene.pauseButton);
        // A second tap straight after the one in Play is ignored.
        Assert.False(publicVars.isPaused);
        Host.Run(1);
        scene.Tap(scene.pauseButton);
        Assert.True(publicVars.isPaused && bannerAdManager.allowBanners && scene.pause.gameObject.activeSelf);
        Host.ApplicationPause(true);
        Host.Run(1);
        scene.Tap(scene.pauseButton);
        // Tapping again after the app pause resumes the round with a zoom-out.
        Assert.True(Played(zoom, "zoomOut") && !publicVars.isPaused);
        Host.ApplicationPause(true);
        // An app pause during play pauses the round and shows the panel.
        Assert.True(publicVars.isPaused && scene.pause.gameObject.activeSelf);

        (publicVars.points, publicVars.misses) = (50, 1);
        scene.pause.SendMessage("replayScene");
        Assert.Equal((0, 0, false), (publicVars.points, publicVars.misses, publicVars.isPaused));
        // The round from Play and the replay bring the play count to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("timesPlayed", 0));
    }

    void EndRound(int points)
    {
        publicVars.points = points;
        publicVars.misses = 2;
        Host.Run(6);
    }

    [Fact]
    public void SummaryStoresTheRoundOnceAndCountsUpToIt()
    {
        PlayerPrefs.SetInt("myPoints", 40);
        PlayerPrefs.SetInt("totalPoints", 100);
        PlayerPrefs.SetInt("timesPlayed", 4);
        Play(monster: 0);
        EndRound(50);
        var summary = scene.summary;
        // 50 beats the stored 40 and becomes the high score, and the total becomes 100 + 50.
        Assert.Equal(("50", "50", "150"), (summary.scoreLabel.text, summary.highscoreLabel.text, summary.totalScoreLabel.text));
        Assert.Equal((50, 150), (PlayerPrefs.GetInt("myPoints", 0), PlayerPrefs.GetInt("totalPoints", 0)));
        Assert.Single(scene.mainMonster.animation.played, "highscore");
        Assert.True(summary.newHighscoreGO.activeSelf);
        Assert.Contains("I made 50 points", shareManager.mycaption);
        // Exactly one full-screen advert is shown across both networks.
        Assert.Equal(1, ChartBoostAndroid.interstitialsShown + RevMob.fullscreensShown);
        Assert.True(scene.tooltip.activeSelf && publicVars.tooltipShown);
    }

    [Fact]
    public void SummaryShowsNoAdvertWithAdsOffAndNoTooltipOffItsPlays()
    {
        PlayerPrefs.SetInt("myPoints", 40);
        PlayerPrefs.SetInt("timesPlayed", 5);
        Play(monster: 0);
        publicVars.adsEnabled = false;
        EndRound(30);
        // 30 does not beat 40, so the stored high score stays.
        Assert.Equal(("30", "40"), (scene.summary.scoreLabel.text, scene.summary.highscoreLabel.text));
        Assert.DoesNotContain("highscore", scene.mainMonster.animation.played);
        Assert.Equal(0, ChartBoostAndroid.interstitialsShown + RevMob.fullscreensShown);
        Assert.False(scene.tooltip.activeSelf);
    }

    [Fact]
    public void LabelsFollowPointsAndCoinsAndPayPassiveIncome()
    {
        Swarm.SignInForTest(true);
        Play(monster: 0);
        publicVars.points = 70;
        // 2000 + 8000 reaches 10000 coins, which records achievement 10645.
        publicVars.addCoins(8000);
        Host.Frame();
        Assert.Equal(("70", "10000"), (scene.points.text, scene.coins.text));
        Assert.Equal(new[] { 10645 }, SwarmAchievement.unlocked);
        Host.frameSeconds = 0.5f;
        // Large frames make the long wait cheap, and the passive coin arrives between 296 and 301
        // further seconds.
        Host.Run(296);
        Assert.Equal("10000", scene.coins.text);
        Host.Run(5);
        Assert.Equal("10001", scene.coins.text);
    }

    [Fact]
    public void NewBestDuringPlayFiresItsEffectsOnce()
    {
        PlayerPrefs.SetInt("myPoints", 20);
        Play(monster: 0);
        publicVars.points = 20;
        Host.Frame();
        // Equalling the best of 20 does not show the badge; beating it does.
        Assert.False(scene.newBestBadge.activeSelf);
        publicVars.points = 30;
        Host.Frame();
        Assert.True(scene.newBestBadge.activeSelf);
        scene.newBestBadge.SetActive(false);
        publicVars.points = 40;
        Host.Frame();
        // After the badge fires once, a higher score in the same round does not show it again.
        Assert.False(scene.newBestBadge.activeSelf);
    }
}
