/*
 * Keeps the game's global state in static fields shared by every scene and saves the player's
 * progress in PlayerPrefs. On a first run, initGame wipes PlayerPrefs, writes defaults and a
 * balance of 2000 coins. On both paths it calls loadPrefs, which restores the saved values and
 * fills the per-monster tables. Until then the tables hold zeros. They cover monster IDs 0 to 99
 * in four tiers of 25 that set price, allowed misses, and point and coin multipliers. During a
 * round, newGame resets the counters, and the addWhack methods add points and coins from the
 * selected monster's tier, doubled when the whacked monster is owned.
 */
using System;

[Serializable]
public class publicVars : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    public static int myMonsterID;

    [NonSerialized]
    public static bool selectBGActive;

    [NonSerialized]
    public static bool adsEnabled = true;

    [NonSerialized]
    public static bool selectionCamActive = true;

    [NonSerialized]
    public static string[] myTextureArray = new string[100];

    [NonSerialized]
    public static int[] myPrice = new int[100];

    /// <summary>
    /// Cached copy of the saved myCoins key that only loadCoins refreshes. Changes must go through
    /// setCoins or addCoins so the cache and the saved value stay in step.
    /// </summary>
    [NonSerialized]
    public static int myCoins;

    [NonSerialized]
    public static bool creditsScreen;

    [NonSerialized]
    public static bool tooltipShown;

    [NonSerialized]
    public static bool gameDisabled;

    [NonSerialized]
    public static bool guiDisabled;

    [NonSerialized]
    public static bool monsterSelectEnabled = true;

    [NonSerialized]
    public static int smallCoins = 10000;

    [NonSerialized]
    public static int mediumCoins = 25000;

    [NonSerialized]
    public static int bigCoins = 100000;

    [NonSerialized]
    public static int massiveCoins = 1000000;

    /// <summary>
    /// Round counters that newGame resets to zero. addWhackPoints raises points, and none of the
    /// three is saved to PlayerPrefs here.
    /// </summary>
    [NonSerialized]
    public static int misses;

    [NonSerialized]
    public static int whacks;

    [NonSerialized]
    public static int points;

    [NonSerialized]
    public static bool isPaused;

    [NonSerialized]
    public static int actStartLevel;

    [NonSerialized]
    public static string myNextScene;

    [NonSerialized]
    public static string previousScene;

    /// <summary>
    /// Per-monster tier tables. They stay all zero until loadPrefs runs the set methods that fill
    /// them.
    /// </summary>
    [NonSerialized]
    public static int[] maxMisses = new int[100];

    [NonSerialized]
    public static int[] pointMultiplier = new int[100];

    [NonSerialized]
    public static int[] coinMultiplier = new int[100];

    /// <summary>
    /// Mirrors the saved monster_i_unlocked keys for indices 0 to 99 and is rebuilt by setOwnage.
    /// </summary>
    [NonSerialized]
    public static bool[] ownership = new bool[100];

    /// <summary>
    /// Holds 3 until newGame copies the selected monster's entry from maxMisses.
    /// </summary>
    [NonSerialized]
    public static int myMaxMisses = 3;

    [NonSerialized]
    public static int myPointMulti = 1;

    [NonSerialized]
    public static int myCoinMulti = 1;

    [NonSerialized]
    public static bool soundEnabled = true;

    [NonSerialized]
    public static bool musicEnabled = true;

    public virtual void  Start ()
    {
    }

    public virtual void  Update ()
    {
    }

    public static void  initGame ()
    {
        // A saved isInited of exactly 1 marks an install that is already set up. Any other value,
        // including a missing key, takes the first-run path.
        if (UnityEngine.PlayerPrefs.GetInt("isInited", 0) == 1)
        {
            loadPrefs();
        }
        else
        {
            // DeleteAll removes every saved key, not only the ones written below, so any earlier
            // progress is gone on this path.
            UnityEngine.PlayerPrefs.DeleteAll();
            UnityEngine.PlayerPrefs.SetInt("isInited", 1);
            int i = 0;
            // Writes a locked flag for every monster key from 0 to 104.
            for (i = 0; i < 105; i++)
            {
                UnityEngine.PlayerPrefs.SetInt("monster_" + i + "_unlocked", 0);
            }
            UnityEngine.PlayerPrefs.SetInt("myPoints", 0);
            UnityEngine.PlayerPrefs.SetInt("totalPoints", 0);
            UnityEngine.PlayerPrefs.SetInt("adsEnabled", 1);
            UnityEngine.PlayerPrefs.SetInt("soundEnabled", 1);
            soundEnabled = true;
            UnityEngine.PlayerPrefs.SetInt("musicEnabled", 1);
            musicEnabled = true;
            UnityEngine.PlayerPrefs.Save();
            // setCoins saves and reloads the balance before loadPrefs reads it again, so the
            // starting 2000 coins are in place when the tables are built.
            setCoins(2000);
            loadPrefs();
        }
        // Runs on both paths, after the saved balance has been loaded.
        checkForRipOff();
    }

    public static void  checkForRipOff ()
    {
        // Zeroes the saved balance only when it is above 3,000,000 while adsEnabled is still 1,
        // and a missing adsEnabled key counts as 1. With ads off, any balance is kept. Example:
        // 3,000,001 coins with ads on becomes 0.
        if (UnityEngine.PlayerPrefs.GetInt("myCoins", 0) > 3000000 && UnityEngine.PlayerPrefs.GetInt("adsEnabled", 1) == 1)
        {
            UnityEngine.PlayerPrefs.SetInt("myCoins", 0);
            UnityEngine.PlayerPrefs.Save();
            loadCoins();
        }
    }

    public static void  checkForUpdates ()
    {
        // The flag is set and saved before the grant, so the 10000 coins are added once per
        // install and later calls skip the block.
        if (UnityEngine.PlayerPrefs.GetInt("v_1.7", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("v_1.7", 1);
            UnityEngine.PlayerPrefs.Save();
            addCoins(10000);
        }
    }

    public static void  loadPrefs ()
    {
        // The saved values are restored first, then the tables are filled. The monster achievement
        // check runs after textures and prices are set and before misses, multipliers and
        // ownership are filled.
        loadCoins();
        myMonsterID = UnityEngine.PlayerPrefs.GetInt("lastMonsterID", 0);
        adsEnabled = UnityEngine.PlayerPrefs.GetInt("adsEnabled", 1) == 1;
        // Here a missing sound or music key reads as off, whereas a missing adsEnabled reads as
        // on.
        soundEnabled = UnityEngine.PlayerPrefs.GetInt("soundEnabled", 0) == 1;
        musicEnabled = UnityEngine.PlayerPrefs.GetInt("musicEnabled", 0) == 1;
        setTextures();
        setPrice();
        achievementManager.checkMonsterAchievements();
        setMaxMisses();
        setPointMultiplier();
        setCoinMultiplier();
        setOwnage();
    }

    public static void  newGame ()
    {
        // Depends on loadPrefs having run, because every maxMisses entry is 0 until setMaxMisses
        // fills it. Example: selected monster 30 gets 2 allowed misses.
        myMaxMisses = maxMisses[myMonsterID];
        misses = 0;
        points = 0;
        whacks = 0;
    }

    public static int  getCoins ()
    {
        return myCoins;
    }

    /// <summary>
    /// Overwrites the saved balance outright, then refreshes the myCoins cache.
    /// </summary>
    public static void  setCoins (int amount)
    {
        UnityEngine.PlayerPrefs.SetInt("myCoins", amount);
        UnityEngine.PlayerPrefs.Save();
        loadCoins();
    }

    public static void  loadCoins ()
    {
        myCoins = UnityEngine.PlayerPrefs.GetInt("myCoins", 0);
    }

    /// <summary>
    /// Adds to the saved value rather than to myCoins, then refreshes the cache. A negative howMany
    /// subtracts, and the int sum has no range check.
    /// </summary>
    public static void  addCoins (int howMany)
    {
        UnityEngine.PlayerPrefs.SetInt("myCoins", UnityEngine.PlayerPrefs.GetInt("myCoins", 0) + howMany);
        UnityEngine.PlayerPrefs.Save();
        loadCoins();
    }

    public static void  endGame ()
    {
    }

    /// <summary>
    /// whackMonsterID only decides the doubling through ownership, while the base amount comes from
    /// the selected monster's coinMultiplier. Example: with selected monster 80 (multiplier 3), an
    /// owned whacked monster earns 6 coins and an unowned one earns 3.
    /// </summary>
    public static void  addWhackCoins (int whackMonsterID)
    {
        if (ownership[whackMonsterID])
        {
            addCoins(coinMultiplier[myMonsterID] * 2);
        }
        else
        {
            addCoins(coinMultiplier[myMonsterID]);
        }
    }

    /// <summary>
    /// Same split as addWhackCoins. Example: with selected monster 60 (pointMultiplier 4), an owned
    /// whacked monster adds 10*4*2 = 80 points and an unowned one adds 40.
    /// </summary>
    public static void  addWhackPoints (int whackMonsterID)
    {
        if (ownership[whackMonsterID])
        {
            points += 10 * pointMultiplier[myMonsterID] * 2;
        }
        else
        {
            points += 10 * pointMultiplier[myMonsterID];
        }
    }

    /// <summary>
    /// Assigns a fixed string to every index from 0 to 99. It reads no state, so rerunning it gives
    /// the same table.
    /// </summary>
    public static void  setTextures ()
    {
        myTextureArray[0] = "048";
        myTextureArray[1] = "051";
        myTextureArray[2] = "005";
        myTextureArray[3] = "003";
        myTextureArray[4] = "073";
        myTextureArray[5] = "035";
        myTextureArray[6] = "068";
        myTextureArray[7] = "071";
        myTextureArray[8] = "050";
        myTextureArray[9] = "049";
        myTextureArray[10] = "034";
        myTextureArray[11] = "074";
        myTextureArray[12] = "084";
        myTextureArray[13] = "083";
        myTextureArray[14] = "058";
        myTextureArray[15] = "072";
        myTextureArray[16] = "067";
        myTextureArray[17] = "053";
        myTextureArray[18] = "085";
        myTextureArray[19] = "057";
        myTextureArray[20] = "029";
        myTextureArray[21] = "028";
        myTextureArray[22] = "027";
        myTextureArray[23] = "030";
        myTextureArray[24] = "078";
        myTextureArray[25] = "080";
        myTextureArray[26] = "079";
        myTextureArray[27] = "089";
        myTextureArray[28] = "091";
        myTextureArray[29] = "090";
        myTextureArray[30] = "097";
        myTextureArray[31] = "002";
        myTextureArray[32] = "011";
        myTextureArray[33] = "042";
        myTextureArray[34] = "043";
        myTextureArray[35] = "039";
        myTextureArray[36] = "041";
        myTextureArray[37] = "059";
        myTextureArray[38] = "087";
        myTextureArray[39] = "098";
        myTextureArray[40] = "001";
        myTextureArray[41] = "012";
        myTextureArray[42] = "017";
        myTextureArray[43] = "018";
        myTextureArray[44] = "026";
        myTextureArray[45] = "082";
        myTextureArray[46] = "081";
        myTextureArray[47] = "100";
        myTextureArray[48] = "093";
        myTextureArray[49] = "094";
        myTextureArray[50] = "032";
        myTextureArray[51] = "036";
        myTextureArray[52] = "038";
        myTextureArray[53] = "055";
        myTextureArray[54] = "056";
        myTextureArray[55] = "064";
        myTextureArray[56] = "066";
        myTextureArray[57] = "076";
        myTextureArray[58] = "075";
        myTextureArray[59] = "015";
        myTextureArray[60] = "022";
        myTextureArray[61] = "025";
        myTextureArray[62] = "040";
        myTextureArray[63] = "045";
        myTextureArray[64] = "044";
        myTextureArray[65] = "021";
        myTextureArray[66] = "047";
        myTextureArray[67] = "054";
        myTextureArray[68] = "086";
        myTextureArray[69] = "008";
        myTextureArray[70] = "013";
        myTextureArray[71] = "046";
        myTextureArray[72] = "023";
        myTextureArray[73] = "063";
        myTextureArray[74] = "065";
        myTextureArray[75] = "061";
        myTextureArray[76] = "060";
        myTextureArray[77] = "062";
        myTextureArray[78] = "077";
        myTextureArray[79] = "107";
        myTextureArray[80] = "070";
        myTextureArray[81] = "069";
        myTextureArray[82] = "096";
        myTextureArray[83] = "095";
        myTextureArray[84] = "006";
        myTextureArray[85] = "007";
        myTextureArray[86] = "016";
        myTextureArray[87] = "024";
        myTextureArray[88] = "033";
        myTextureArray[89] = "052";
        myTextureArray[90] = "121";
        myTextureArray[91] = "135";
        myTextureArray[92] = "139";
        myTextureArray[93] = "014";
        myTextureArray[94] = "020";
        myTextureArray[95] = "031";
        myTextureArray[96] = "037";
        myTextureArray[97] = "092";
        myTextureArray[98] = "004";
        myTextureArray[99] = "009";
    }

    /// <summary>
    /// Four price tiers of 25 indices each. Example: monster 49 costs 5000, while monster 50 costs
    /// 12000.
    /// </summary>
    public static void  setPrice ()
    {
        int i = 0;
        for (i = 0; i < 25; i++)
        {
            myPrice[i] = 2000;
        }
        for (i = 25; i < 50; i++)
        {
            myPrice[i] = 5000;
        }
        for (i = 50; i < 75; i++)
        {
            myPrice[i] = 12000;
        }
        for (i = 75; i < 100; i++)
        {
            myPrice[i] = 25000;
        }
    }

    /// <summary>
    /// The last two tiers both allow 3 misses, so only indices below 50 allow fewer.
    /// </summary>
    public static void  setMaxMisses ()
    {
        int i = 0;
        for (i = 0; i < 25; i++)
        {
            maxMisses[i] = 1;
        }
        for (i = 25; i < 50; i++)
        {
            maxMisses[i] = 2;
        }
        for (i = 50; i < 75; i++)
        {
            maxMisses[i] = 3;
        }
        for (i = 75; i < 100; i++)
        {
            maxMisses[i] = 3;
        }
    }

    public static void  setPointMultiplier ()
    {
        int i = 0;
        for (i = 0; i < 25; i++)
        {
            pointMultiplier[i] = 1;
        }
        for (i = 25; i < 50; i++)
        {
            pointMultiplier[i] = 2;
        }
        for (i = 50; i < 75; i++)
        {
            pointMultiplier[i] = 4;
        }
        for (i = 75; i < 100; i++)
        {
            pointMultiplier[i] = 10;
        }
    }

    /// <summary>
    /// The first two tiers share a coin multiplier of 1, so only indices 50 and up earn more coins
    /// per whack.
    /// </summary>
    public static void  setCoinMultiplier ()
    {
        int i = 0;
        for (i = 0; i < 25; i++)
        {
            coinMultiplier[i] = 1;
        }
        for (i = 25; i < 50; i++)
        {
            coinMultiplier[i] = 1;
        }
        for (i = 50; i < 75; i++)
        {
            coinMultiplier[i] = 2;
        }
        for (i = 75; i < 100; i++)
        {
            coinMultiplier[i] = 3;
        }
    }

    /// <summary>
    /// Only a saved value of exactly 1 counts as owned. A missing key reads as 0 and counts as not
    /// owned.
    /// </summary>
    public static void  setOwnage ()
    {
        int i = 0;
        for (i = 0; i < 100; i++)
        {
            ownership[i] = UnityEngine.PlayerPrefs.GetInt("monster_" + i + "_unlocked", 0) == 1;
        }
    }
}
