/*
 * Maps achievement names to numeric IDs and unlocks them through Swarm once a game counter passes
 * a threshold. initTable fills the static table lazily. Each check method tests a counter or
 * stored value and calls submitAchievement. submitAchievement skips names already marked unlocked
 * in PlayerPrefs, and records and reports new ones only while a Swarm user is logged in.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class achievementManager : MonoBehaviour 
{
	
	// achievement dictionary / hashtable
	[System.NonSerialized] // HashTables aren't serializable...
	public static Hashtable achievementTable=new Hashtable();
	[System.NonSerialized]
	public static bool tableInited=false;
	
	public void Start () {}
	public void Update () {}
	
	public static void initTable()
	{
		// The flag makes repeated calls cheap and keeps Hashtable.Add from throwing on duplicate
		// keys.
		if (tableInited) return;
		
		achievementTable = new Hashtable();
		
		// SPECIAL
		achievementTable.Add("monsterpurchase",10615);
		
		// WHACKS
		achievementTable.Add("whack1",10617);
		achievementTable.Add("whack20",10619);
		achievementTable.Add("whack50",10621);
		achievementTable.Add("whack100",10623);
		achievementTable.Add("whack150",10625);
		achievementTable.Add("whack200",10627);
		achievementTable.Add("whack300",10629);
		achievementTable.Add("whack500",10631);
		
		// MISSES
		achievementTable.Add("mrmiss",10633);
		achievementTable.Add("drmiss",10635);
		achievementTable.Add("mastermiss",10637);
		
		// MONEY
		achievementTable.Add("shoppingspree",10639);
		achievementTable.Add("suicider",10641);
		achievementTable.Add("coincollector",10643);
		achievementTable.Add("richguy",10645);
		achievementTable.Add("richerthanrich",10647);
		achievementTable.Add("millionaire",10649);
		
		// MONSTERS
		achievementTable.Add("monster5",10651);
		achievementTable.Add("monster20",10653);
		achievementTable.Add("monster50",10655);
		achievementTable.Add("allmonster",10657);
		
		// GAMES
		achievementTable.Add("games5",10659);
		achievementTable.Add("games50",10661);
		achievementTable.Add("games200",10663);
		achievementTable.Add("games1000",10665);
		
		tableInited=true;
	}
	
	public static void submitAchievement (string type)
	{
		if (!tableInited) initTable();
		
		// The achievement_<type>_unlocked key is the lasting record; once it is 1, this name is
		// never sent again.
		if (PlayerPrefs.GetInt("achievement_"+type+"_unlocked",0)==1) return;
		
		// assuming it is not done
		int id = (int) achievementTable[type];
		
		// When no user is logged in, nothing is stored, so a later call with the same name tries
		// again.
		if(Swarm.isLoggedIn())
		{
			// claim it
			PlayerPrefs.SetInt("achievement_"+type+"_unlocked",1);
			SwarmAchievement.unlockAchievement(id);
		}
	}
	
	public static void checkforTimesPlayed ()
	{
		// Each threshold is checked separately, so 60 plays submits games5 and games50 in one
		// call.
		if (PlayerPrefs.GetInt("timesPlayed",0)>=5 && PlayerPrefs.GetInt("games5",0)==0) submitAchievement("games5");
		if (PlayerPrefs.GetInt("timesPlayed",0)>=50 && PlayerPrefs.GetInt("games50",0)==0) submitAchievement("games50");
		if (PlayerPrefs.GetInt("timesPlayed",0)>=200 && PlayerPrefs.GetInt("games200",0)==0) submitAchievement("games200");
		if (PlayerPrefs.GetInt("timesPlayed",0)>=1000 && PlayerPrefs.GetInt("games1000",0)==0) submitAchievement("games1000");
	}
	
	public static void checkMonsterAchievements ()
	{
		int counter=0;
		bool allOk=true;
		// allOk stays true only if every index from 0 to the texture count minus one is unlocked.
		// With an empty array it stays true while counter stays 0.
		for (int i=0;i<publicVars.myTextureArray.Length;i++)
		{
			if (PlayerPrefs.GetInt("monster_"+i+"_unlocked",0)==1)
			{
				// monster unlocked
				counter++;
			} else
			{
				allOk=false;
			}
		}
		
		if (counter>=5 && PlayerPrefs.GetInt("monster5",0)==0) submitAchievement("monster5");
		if (counter>=20 && PlayerPrefs.GetInt("monster20",0)==0) submitAchievement("monster20");
		if (counter>=50 && PlayerPrefs.GetInt("monster50",0)==0) submitAchievement("monster50");
		if (allOk && PlayerPrefs.GetInt("allmonster",0)==0) submitAchievement("allmonster");
	}
	
	public static void checkCoinAchievements ()
	{
		// With 150000 coins, richguy and richerthanrich are submitted but not millionaire.
		if (publicVars.getCoins()>=10000 && PlayerPrefs.GetInt("richguy",0)==0) submitAchievement("richguy");
		if (publicVars.getCoins()>=100000 && PlayerPrefs.GetInt("richerthanrich",0)==0) submitAchievement("richerthanrich");
		if (publicVars.getCoins()>=1000000 && PlayerPrefs.GetInt("millionaire",0)==0) submitAchievement("millionaire");
	}
	
	public static void coinCollectAchievement ()
	{
		// This is a one-time achievement with no counter; submitAchievement still guards against
		// sending it twice.
		if (PlayerPrefs.GetInt("coincollector",0)==0) submitAchievement("coincollector");
	}
	
	public static void suicideAchievement ()
	{
		if (PlayerPrefs.GetInt("suicider",0)==0) submitAchievement("suicider");
	}
	
	public static void purchaseAchievement ()
	{
		if (PlayerPrefs.GetInt("shoppingspree",0)==0) submitAchievement("shoppingspree");
	}
	
	public static void checkforAchievements ()
	{
		// Whack thresholds are cumulative: 120 whacks submits whack1, whack20, whack50 and
		// whack100.
		if (publicVars.whacks>=1 && PlayerPrefs.GetInt("whack1",0)==0) submitAchievement("whack1");
		if (publicVars.whacks>=20 && PlayerPrefs.GetInt("whack20",0)==0) submitAchievement("whack20");
		if (publicVars.whacks>=50 && PlayerPrefs.GetInt("whack50",0)==0) submitAchievement("whack50");
		if (publicVars.whacks>=100 && PlayerPrefs.GetInt("whack100",0)==0) submitAchievement("whack100");
		if (publicVars.whacks>=150 && PlayerPrefs.GetInt("whack150",0)==0) submitAchievement("whack150");
		if (publicVars.whacks>=200 && PlayerPrefs.GetInt("whack200",0)==0) submitAchievement("whack200");
		if (publicVars.whacks>=300 && PlayerPrefs.GetInt("whack300",0)==0) submitAchievement("whack300");
		if (publicVars.whacks>=500 && PlayerPrefs.GetInt("whack500",0)==0) submitAchievement("whack500");
		
		// Miss achievements count only while misses is at most myMaxMisses. With a limit of 3 and
		// 2 misses, mrmiss and drmiss are submitted.
		if (publicVars.misses>=1 && publicVars.misses<=publicVars.myMaxMisses && PlayerPrefs.GetInt("mrmiss",0)==0) submitAchievement("mrmiss");
		if (publicVars.misses>=2 && publicVars.misses<=publicVars.myMaxMisses && PlayerPrefs.GetInt("drmiss",0)==0) submitAchievement("drmiss");
		if (publicVars.misses>=3 && publicVars.misses<=publicVars.myMaxMisses && PlayerPrefs.GetInt("mastermiss",0)==0) submitAchievement("mastermiss");
	}
}
