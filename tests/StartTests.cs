/*
 * Starts startScript the way a scene would, and checks the saved state it loads or creates.
 * Host.Reset(prefsPath) stands between two launches, and saved keys survive it. The tests cover
 * the first-launch defaults, the reload on a later launch, the coin check on resume, the one-time
 * update bonus and the double Escape that quits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 1: game start and saved state, through startScript as a scene starts it.</summary>
public class StartTests : GameTest
{
    [Fact]
    public void FirstLaunchWipesAndFillsTheTablesAndALaterLaunchReloads()
    {
        PlayerPrefs.SetInt("leftover", 5);
        PlayerPrefs.Save();
        Host.Reset(prefsPath);
        Make<startScript>();
        // The first launch wipes keys left over from before it.
        Assert.Equal(0, PlayerPrefs.GetInt("leftover", 0));
        Assert.Equal(2000, publicVars.getCoins());
        Assert.True(publicVars.soundEnabled && publicVars.musicEnabled && publicVars.adsEnabled);
        Assert.All(Enumerable.Range(0, 100), i => Assert.False(publicVars.ownership[i]));
        // The tables are filled on the first launch, for example the price of monster 99 is 25000
        // and maxMisses[60] is 3.
        Assert.Equal(("048", 25000, 3, 10, 3), (publicVars.myTextureArray[0], publicVars.myPrice[99], publicVars.maxMisses[60], publicVars.pointMultiplier[80], publicVars.coinMultiplier[99]));

        publicVars.addCoins(500);
        PlayerPrefs.SetInt("monster_3_unlocked", 1);
        PlayerPrefs.SetInt("soundEnabled", 0);
        PlayerPrefs.Save();
        Host.Reset(prefsPath);
        Make<startScript>();
        // 2000 + 500 = 2500 after the relaunch.
        Assert.Equal(2500, publicVars.getCoins());
        Assert.True(publicVars.ownership[3]);
        Assert.False(publicVars.soundEnabled);
    }

    [Fact]
    public void ResumeResetsRippedOffCoinsOnlyWithAdsOn()
    {
        var start = Make<startScript>();
        publicVars.setCoins(3000001);
        Host.ApplicationPause(true);
        // Pausing leaves the coins alone; only resuming checks them.
        Assert.Equal(3000001, publicVars.getCoins());
        Host.ApplicationPause(false);
        Assert.Equal(0, publicVars.getCoins());

        PlayerPrefs.SetInt("adsEnabled", 0);
        publicVars.setCoins(3000001);
        // With adverts off, the same count survives a resume.
        Host.ApplicationPause(false);
        Assert.Equal(3000001, publicVars.getCoins());
    }

    [Fact]
    public void UpdateBonusPaysOnce()
    {
        Make<startScript>();
        publicVars.checkForUpdates();
        publicVars.checkForUpdates();
        // 2000 + 10000 = 12000; the second call pays nothing.
        Assert.Equal(12000, publicVars.getCoins());
    }

    [Fact]
    public void TwoEscapesWithinASecondQuit()
    {
        Make<startScript>();
        Host.Run(2);
        Host.ReleaseKey(KeyCode.Escape);
        Host.Frame();
        Host.Run(1.5f);
        Host.ReleaseKey(KeyCode.Escape);
        Host.Frame();
        // The second Escape came 1.5 s after the first, which is too late to quit.
        Assert.False(Application.quitRequested);
        Host.Run(0.5f);
        Host.ReleaseKey(KeyCode.Escape);
        Host.Frame();
        // This Escape came 0.5 s after the previous one, so the application quits.
        Assert.True(Application.quitRequested);
    }
}
