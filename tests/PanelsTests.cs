/*
 * Checks the menu-side scripts through the test host: the sound and music switches, music playback
 * across scene loads and its pitch glide, the paid follow buttons and links, the share URLs,
 * tooltip order, and the banner, interstitial and start-advert managers against the adsEnabled
 * flag. Each test builds objects with Make and wires their public fields. It then advances time
 * with Host.Frame or Host.Run and reads PlayerPrefs, publicVars and the advert plugin counters.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 to 16: sound and music, credits and sharing, tooltips, adverts.</summary>
public class PanelsTests : GameTest
{
    /// <summary>
    /// Gives each switch or button a fresh pair of on and off objects, so a test can read which one
    /// the script left active.
    /// </summary>
    static (GameObject on, GameObject off) Symbols() => (new GameObject("on"), new GameObject("off"));

    [Fact]
    public void SwitchesFlipTheStoredSettingAndResyncToIt()
    {
        // Sound is stored as on and music has no stored value; the assert after the frame shows
        // music reads as off, so the first frame loads both flags from PlayerPrefs.
        PlayerPrefs.SetInt("soundEnabled", 1);
        var sound = Make<soundSwitch>();
        (sound.myOnSymbol, sound.myOffSymbol) = Symbols();
        var music = Make<musicSwitch>();
        (music.myOnSymbol, music.myOffSymbol) = Symbols();
        Host.Frame();
        Assert.True(publicVars.soundEnabled && sound.myOnSymbol.activeSelf && !sound.myOffSymbol.activeSelf);
        Assert.True(!publicVars.musicEnabled && music.myOffSymbol.activeSelf);

        // Each switch flips its stored setting and the matching publicVars flag together: sound
        // goes from 1 to 0 and music from 0 to 1.
        sound.SendMessage("switchSound");
        music.SendMessage("switchMusic");
        Assert.Equal((0, false, true), (PlayerPrefs.GetInt("soundEnabled", 1), publicVars.soundEnabled, sound.myOffSymbol.activeSelf));
        Assert.Equal((1, true, true), (PlayerPrefs.GetInt("musicEnabled", 0), publicVars.musicEnabled, music.myOnSymbol.activeSelf));

        (publicVars.soundEnabled, publicVars.musicEnabled) = (true, false);
        // Flags changed behind the switches' backs are undone on the next frame, which brings them
        // back in line with the values just stored.
        Host.Frame();
        Assert.Equal((false, true), (publicVars.soundEnabled, publicVars.musicEnabled));
    }

    [Fact]
    public void MusicPlaysWithTheSettingAndKeepsItsTimeAcrossSceneLoads()
    {
        Music music = null;
        // The menu scene builds the music object, and the same reference is checked after the next
        // load, so the object must survive the scene change.
        Host.RegisterScene("menu", 0, () =>
        {
            music = Make<Music>("gameMusic");
            music.myAudioSource = music.gameObject.AddComponent<AudioSource>();
            (music.myAudioSource.clip, music.myAudioSource.loop) = (new AudioClip { length = 60 }, true);
        });
        Host.RegisterScene("next", 1, () => { });
        publicVars.musicEnabled = true;
        Host.LoadScene("menu");
        Host.Run(2);
        Assert.True(music.audio.isPlaying);
        Application.LoadLevel("next");
        Host.Run(1);
        Assert.True(music && music.audio.isPlaying);
        // Two seconds in the menu plus one second in the next scene give the expected play time of
        // 3, and myLevel reports the new scene's index, 1.
        Assert.Equal((1, 3f), (music.myLevel, music.audio.time), new TimeTolerance());
        publicVars.musicEnabled = false;
        Host.Frame();
        Assert.False(music.audio.isPlaying);
    }

    /// <summary>Compares the level exactly and the time to a frame.</summary>
    class TimeTolerance : System.Collections.Generic.IEqualityComparer<(int, float)>
    {
        public bool Equals((int, float) a, (int, float) b) => a.Item1 == b.Item1 && System.Math.Abs(a.Item2 - b.Item2) < 0.05f;
        /// <summary>
        /// Hashing only the level keeps the hash consistent with Equals, since two times within the
        /// tolerance can still differ.
        /// </summary>
        public int GetHashCode((int, float) v) => v.Item1;
    }

    [Fact]
    public void PlaygroundSmoothPitchGlidesTheMusicOverOneSecond()
    {
        PlayerPrefs.SetInt("isInited", 1);
        WhackScene.Register();
        Host.LoadScene("Whack_Scene");
        Host.Frame();
        var scene = WhackScene.current;
        // Starting at pitch 1.2 and gliding to 2 over one second, half a second in gives 1.2 + 0.8
        // × 0.5 = 1.6, checked to one decimal place.
        scene.music.SendMessage("pitchMusic", 1.2f);
        scene.playground.SendMessage("smoothPitch", "2");
        Host.Run(0.5f);
        Assert.Equal(1.6f, scene.music.myAudioSource.pitch, 1);
        Host.Run(0.6f);
        Assert.Equal(2f, scene.music.myAudioSource.pitch);
        // A second glide, from 2 down to 1.5, must also settle exactly on its target after a
        // little over a second.
        scene.playground.SendMessage("smoothPitch", "1.5");
        Host.Run(1.1f);
        Assert.Equal(1.5f, scene.music.myAudioSource.pitch);
    }

    [Fact]
    public void FollowButtonsPayOnceAndOpenThePageOnEveryPress()
    {
        // Coins start at 0, so each paid follow shows as exactly 1000.
        publicVars.setCoins(0);
        var credits = Make<creditsPanelManager>();
        (credits.fbCoinImage, credits.fbImage) = Symbols();
        (credits.twitterCoinImage, credits.twitterImage) = Symbols();
        Host.Frame();
        credits.SendMessage("fbPressed");
        // The first fb press pays at once and swaps the coin image for the plain one, but the page
        // opens only after a delay, since no URL is recorded until time passes.
        Assert.Equal((1000, false, true), (publicVars.getCoins(), credits.fbCoinImage.activeSelf, credits.fbImage.activeSelf));
        Assert.Empty(Application.openedURLs);
        Host.Run(0.6f);
        credits.SendMessage("fbPressed");
        credits.SendMessage("twitterPressed");
        Host.Run(0.6f);
        // A second fb press opens the page again without paying, and the first twitter press pays,
        // so 0 + 1000 + 1000 = 2000 with three pages opened.
        Assert.Equal(2000, publicVars.getCoins());
        Assert.Equal(new[] { "http://www.facebook.com/examplestudio/", "http://www.facebook.com/examplestudio/", "http://www.twitter.com/examplestudio/" }, Application.openedURLs);

        credits.SendMessage("rateBtnPressed");
        credits.SendMessage("welnevoPressed");
        // The rate button marks the rate tooltip as shown and opens a store page, and switchBlend
        // toggles publicVars.creditsScreen on each call.
        Assert.Equal(1, PlayerPrefs.GetInt("tooltip_RateApp_shown", 0));
        Assert.Matches(@"^market://details\?id=com\.examplestudio\.\w+$", Application.openedURLs[3]);
        Assert.Equal("http://www.studio.example/", Application.openedURLs[4]);
        credits.SendMessage("switchBlend");
        Assert.True(publicVars.creditsScreen);
        credits.SendMessage("switchBlend");
        Assert.False(publicVars.creditsScreen);
    }

    [Fact]
    public void ShareOpensTheDialogsWithTheCaptionEscaped()
    {
        var share = Make<shareManager>();
        (share.fb_messenger_id, share.fb_app_name, share.fb_app_link, share.tw_app_link) = ("42", "Whack & Co", "http://a.example/x?y=1", "http://t.example");
        // The caption is set through the static, so both share buttons read the same text.
        shareManager.setNewCaption("I made 5 points!");
        share.SendMessage("shareFBPressed");
        share.SendMessage("shareTWPressed");
        Host.Run(0.3f);
        // Name and link are form-encoded with lower-case escapes: '&' becomes %26, ':' %3a, '/'
        // %2f and a space '+'. Empty fields stay in the query with nothing after '='.
        Assert.Equal("http://www.facebook.com/dialog/feed?app_id=42&picture=&name=Whack+%26+Co&link=http%3a%2f%2fa.example%2fx%3fy%3d1&caption=I+made+5+points!&description=&redirect_uri=", Application.openedURLs[0]);
        // The tweet text is a prefix with no spaces or ampersands ending in '!', then the encoded
        // caption, then the encoded link.
        Assert.Matches(@"^http://twitter\.com/intent/tweet\?text=[^ &]+!\+I\+made\+5\+points!&url=http%3a%2f%2ft\.example&related=&lang=en$", Application.openedURLs[1]);
    }

    /// <summary>
    /// Makes an inactive tooltip that shares the given background, with repeat setting
    /// repeatShowing.
    /// </summary>
    static GameObject Tip(string name, GameObject background, bool repeat = false)
    {
        var tip = Make<tooltip>(name);
        (tip.myBackground, tip.repeatShowing) = (background, repeat);
        tip.gameObject.SetActive(false);
        return tip.gameObject;
    }

    [Fact]
    public void TooltipsShowTheFirstUntilSeenThenAnUnseenOne()
    {
        var manager = Make<tooltipmanagerMS>();
        manager.myBackground = new GameObject("background");
        manager.firstTooltip = Tip("first", manager.myBackground);
        var (a, b) = (Tip("a", manager.myBackground), Tip("b", manager.myBackground, repeat: true));
        manager.tooltips = new[] { a, b };
        Host.Frame();
        manager.SendMessage("showToolTip");
        Host.Run(0.1f);
        // The first tooltip is shown before the others, and hiding it also hides the background
        // and clears tooltipShown.
        Assert.True(manager.firstTooltip.activeSelf && manager.myBackground.activeSelf && publicVars.tooltipShown);
        manager.firstTooltip.SendMessage("hideMe");
        Assert.True(!manager.myBackground.activeSelf && !publicVars.tooltipShown);

        manager.SendMessage("showToolTip");
        Host.Run(0.1f);
        Assert.False(manager.firstTooltip.activeSelf);
        // On the next request exactly one of the two unseen tooltips is picked, which one
        // depending on the random seed set in the base class.
        Assert.True(a.activeSelf ^ b.activeSelf);
        b.SetActive(true);
        b.SendMessage("hideMe");
        a.SetActive(true);
        a.SendMessage("onlyAccept");
        Assert.True(a.activeSelf && !publicVars.tooltipShown);
        // hideMe did not mark b as seen, while onlyAccept marked a and left it on screen with
        // tooltipShown cleared.
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("tooltip_a_shown", 0), PlayerPrefs.GetInt("tooltip_b_shown", 0)));
        b.SetActive(true);
        b.SendMessage("acceptAndHide");
        Host.Run(0.1f);
        // acceptAndHide marks b as seen even though its repeatShowing is set.
        Assert.Equal(1, PlayerPrefs.GetInt("tooltip_b_shown", 0));
        a.SetActive(false);
        manager.SendMessage("showToolTip");
        Host.Run(0.1f);
        // With the first tooltip, a and b all marked seen, showToolTip shows nothing, so
        // repeatShowing did not bring b back.
        Assert.False(a.activeSelf || b.activeSelf || publicVars.tooltipShown);
    }

    [Fact]
    public void BannerFollowsAllowBannersAndGoesForGoodWithAdsOff()
    {
        Make<bannerAdManager>();
        Host.Frame();
        // One frame is enough to request and show the banner, and later changes to allowBanners
        // take effect within 0.6 seconds.
        Assert.True(AdMobPlugin.bannerRequested && AdMobPlugin.bannerVisible);
        bannerAdManager.allowBanners = false;
        Host.Run(0.6f);
        Assert.False(AdMobPlugin.bannerVisible);
        bannerAdManager.allowBanners = true;
        Host.Run(0.6f);
        Assert.True(AdMobPlugin.bannerVisible);
        // Once adsEnabled goes false, the banner stays hidden even after allowBanners is cycled
        // back to true.
        publicVars.adsEnabled = false;
        Host.Run(0.6f);
        bannerAdManager.allowBanners = false;
        Host.Run(0.6f);
        bannerAdManager.allowBanners = true;
        Host.Run(0.6f);
        Assert.False(AdMobPlugin.bannerVisible);
    }

    [Fact]
    public void NoBannerIsMadeWithAdsOffAtStart()
    {
        // With ads stored as off before the manager starts, no banner unit id ever reaches the
        // plugin.
        PlayerPrefs.SetInt("adsEnabled", 0);
        Make<bannerAdManager>();
        Host.Run(1);
        Assert.Null(AdMobPlugin.bannerUnitId);
    }

    [Fact]
    public void ChartboostInitsOnceAndShowsOnStartAndOnItsLoop()
    {
        var cb = Make<chartBoostManager>();
        (cb.showOnStart, cb.waitSecondsBeforeStart, cb.isLooping, cb.waitSecondsOnLoop) = (true, 2, true, 3);
        // A second manager must not init again, since chartboostInited is a static shared by both
        // instances.
        Make<chartBoostManager>();
        Host.Frame();
        Assert.Equal(1, ChartBoostAndroid.inits);
        // Interstitials follow the waits: one at 2 seconds and another 3 seconds later on the
        // loop.
        Host.Run(2.1f);
        Assert.Equal(1, ChartBoostAndroid.interstitialsShown);
        Host.Run(3);
        Assert.Equal(2, ChartBoostAndroid.interstitialsShown);
        cb.SendMessage("showMOREAPPS");
        Assert.Equal((1, 1), (ChartBoostAndroid.moreAppsShown, PlayerPrefs.GetInt("tooltip_MoreGames_shown", 0)));
        // After adsEnabled goes off, neither the loop nor the direct static call shows another
        // interstitial, so the count stays at 2.
        publicVars.adsEnabled = false;
        Host.Run(10);
        chartBoostManager.showChartboostFullscreen();
        Assert.Equal(2, ChartBoostAndroid.interstitialsShown);
    }

    [Fact]
    public void StartAdvertsShowOneUnlessFromTheIntroOrWithAdsOff()
    {
        // When the previous scene is the intro, no start advert is shown.
        publicVars.previousScene = "Intro_Whack";
        Make<show_rev_or_cb_at_start>();
        Host.Frame();
        Assert.Equal(0, ChartBoostAndroid.interstitialsShown + RevMob.fullscreensShown);
        publicVars.previousScene = "Main_Menu";
        // Six instances show one advert each, spread across both networks, yet RevMob opens only
        // one session.
        for (int i = 0; i < 6; i++) Make<show_rev_or_cb_at_start>();
        Host.Frame();
        Assert.True(ChartBoostAndroid.interstitialsShown > 0 && RevMob.fullscreensShown > 0);
        Assert.Equal(6, ChartBoostAndroid.interstitialsShown + RevMob.fullscreensShown);
        Assert.Equal(1, RevMob.sessions);

        // A revmob caller waiting one second and a new start-advert script both stay quiet while
        // adsEnabled is false; turning it back on lets exactly one more advert show on the next
        // frame.
        var revmob = Make<revmobCallShowFullScreen>();
        (revmob.showOnStart, revmob.waitSecondsBeforeStart) = (true, 1);
        publicVars.adsEnabled = false;
        Make<show_rev_or_cb_at_start>();
        Host.Run(2);
        Assert.Equal(6, ChartBoostAndroid.interstitialsShown + RevMob.fullscreensShown);
        publicVars.adsEnabled = true;
        Host.Frame();
        Assert.Equal(7, ChartBoostAndroid.interstitialsShown + RevMob.fullscreensShown);
    }

    [Fact]
    public void AdvertOnlyObjectsGoWhenAdsAreOff()
    {
        var kept = Make<kill_me_if_adsEnabled>();
        Host.Frame();
        PlayerPrefs.SetInt("adsEnabled", 0);
        var killed = Make<kill_me_if_adsEnabled>();
        Host.Frame();
        // The first instance starts with ads on and stays. The second starts after ads are stored
        // off and destroys itself, which Unity's null check on a destroyed component shows.
        Assert.True(kept && !killed);
    }
}
