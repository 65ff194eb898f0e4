/*
 * Fires a one-time celebration when the current points pass the stored best score: it activates
 * objects, spawns prefabs at a spawn point and plays clips there.
 */
using UnityEngine;

[System.Serializable]
public class onNewHighscoreTrigger : MonoBehaviour
{
	public GameObject[] myActivateObjects;
	
	public GameObject[] myInstObjects;
	
	public AudioClip[] mySounds;
	
	public GameObject mySpawnPosition;
	
	/// <summary>
	/// Starts true, so nothing can fire until a pause has been seen.
	/// </summary>
	private bool wasShot = true;
	
	private int scoreWhack;
	
	private bool newHigh;
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
		// A whack count below the snapshot, such as a reset from 12 to 0, re-arms the celebration.
		if (publicVars.whacks < scoreWhack) { newHigh = false; }
		if (publicVars.isPaused)
		{
			if (wasShot) { wasShot = false; }
		}
		if (publicVars.points > PlayerPrefs.GetInt("myPoints", 0) && !wasShot && !publicVars.isPaused && !newHigh)
		{
			wasShot = true;
			newHigh = true;
			scoreWhack = publicVars.whacks;
			foreach (GameObject actObj in myActivateObjects)
			{
				actObj.SetActive(true);
			}
			foreach (GameObject myInst in myInstObjects)
			{
				UnityEngine.Object.Instantiate(myInst, mySpawnPosition.transform.position, myInst.transform.rotation);
			}
			foreach (AudioClip newSound in mySounds)
			{
				if (publicVars.soundEnabled){ AudioSource.PlayClipAtPoint(newSound, mySpawnPosition.transform.position); }
			}
		}
	}
}
