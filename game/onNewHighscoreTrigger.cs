using UnityEngine;

[System.Serializable]
public class onNewHighscoreTrigger : MonoBehaviour
{
	public GameObject[] myActivateObjects;
	
	public GameObject[] myInstObjects;
	
	public AudioClip[] mySounds;
	
	public GameObject mySpawnPosition;
	
	/// <summary>
	/// Because this starts true, nothing fires until a pause has been seen; each pause re-arms the
	/// trigger.
	/// </summary>
	private bool wasShot = true;
	
	private int scoreWhack;
	
	private bool newHigh;
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
		// A whack count below the one at the last trigger, as after a new round, clears newHigh so
		// the effect can fire again.
		if (publicVars.whacks < scoreWhack) { newHigh = false; }
		if (publicVars.isPaused)
		{
			if (wasShot) { wasShot = false; }
		}
		// Fires once per arming when points pass the stored "myPoints" best while unpaused.
		if (publicVars.points > PlayerPrefs.GetInt("myPoints", 0) && !wasShot && !publicVars.isPaused && !newHigh)
		{
			wasShot = true;
			newHigh = true;
			scoreWhack = publicVars.whacks;
			{
				int activateIndex = 0;
				GameObject[] activateList = myActivateObjects;
				for (; activateIndex < ((System.Array)activateList).Length; ++activateIndex)
				{
					GameObject actObj = ((GameObject)activateList[activateIndex]);
					actObj.SetActive(true);
				}
			}
			{
				int instIndex = 0;
				GameObject[] instList = myInstObjects;
				for (; instIndex < ((System.Array)instList).Length; ++instIndex)
				{
					GameObject myInst = ((GameObject)instList[instIndex]);
					// Copies keep the prefab's own rotation and spawn at mySpawnPosition.
					UnityEngine.Object.Instantiate(myInst, mySpawnPosition.transform.position, myInst.transform.rotation);
				}
			}
			{
				int soundIndex = 0;
				AudioClip[] soundList = mySounds;
				for (; soundIndex < ((System.Array)soundList).Length; ++soundIndex)
				{
					AudioClip newSound = ((AudioClip)soundList[soundIndex]);
					// All clips start together at the spawn position.
					if (publicVars.soundEnabled){ AudioSource.PlayClipAtPoint(newSound, mySpawnPosition.transform.position); }
				}
			}
		}
	}
}
