/*
 * Runs one spawn point. Each frame Update rolls against lvlSpawnProbabilities[actLevel], and once
 * nextSpawn has passed it spawns a bomb, a coin or a monster of the level; that content lasts
 * lvlSpawnDuration[actLevel] seconds, and then removeContent sends it objectDisappear. Contents
 * call back through SendMessage: whackConfirm drops a content that was hit, and whackExplosion
 * ends the game. The level indexes every lvl array, so each array needs an entry for every level
 * used.
 */
using UnityEngine;

[System.Serializable]
public class whackHole : MonoBehaviour {

	public GameObject currentContent;
	public GameObject[] lvl0Contents;
	public GameObject[] lvl1Contents;
	public GameObject[] lvl2Contents;
	public GameObject[] lvl3Contents;
	public GameObject[] lvl4Contents;
	public GameObject[] lvl5Contents;
	public GameObject[] lvl6Contents;
	public GameObject[] lvl7Contents;
	public GameObject[] lvl8Contents;
	public GameObject[] lvl9Contents;
    public float[] lvlSpawnProbabilities;
	public float[] lvlBombProbabilities;
	public float[] lvlCoinProbabilities;
	public float[] lvlMonsterProbabilities;
	public float[] lvlSpawnDuration;
	public GameObject myCoinSymbol;
	public GameObject myBombSymbol;
	public int actLevel;
	public bool isBlocked;
	private float startBlock;
	private Camera myCamera;
	public GameObject myMainMonster;
	private float nextSpawn;
	/// <summary>
	/// -1 means no pause is being timed.
	/// </summary>
	private float pauseStart = -1;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (publicVars.isPaused) {
			if (pauseStart == -1){
				pauseStart = Time.realtimeSinceStartup;
			}
		}else{
			// Pushing nextSpawn back by the pause length keeps a pause from using up the content's
			// lifetime.
			if (pauseStart > 0){
				nextSpawn += (Time.realtimeSinceStartup - pauseStart);
				pauseStart = -1;
			}
			//remove monster
			if (currentContent){
				// An expired content is cleared first, so a new one can spawn in the same frame.
				if (Time.realtimeSinceStartup > nextSpawn){
					removeContent();
					currentContent = null;
				}
			}

			//spawn new entry
			if (Random.Range(0.0f, 1.0f) < lvlSpawnProbabilities[actLevel]){
				if (Time.realtimeSinceStartup > nextSpawn){
					spawnContent(actLevel);
					nextSpawn = Time.realtimeSinceStartup + lvlSpawnDuration[actLevel];
				}
			}
		}
	}


    public void initMe () 
    {
        clearContent();
    }


    public void clearContent()
    {
        if (currentContent)
        {
            // Sends clearMe rather than objectDisappear, so a whackMonster counts no miss when
            // holes are reset.
            currentContent.SendMessage("clearMe", null, SendMessageOptions.DontRequireReceiver);
        }
        currentContent = null;
    }


    public void removeContent ()
    {
        if (currentContent)
        {
            currentContent.SendMessage("objectDisappear",  null, SendMessageOptions.DontRequireReceiver);
        }
    }


    /// <summary>
    /// The main monster is always told to whack this hole; a whack on an empty hole sets the block
    /// state for 0.5 s.
    /// </summary>
    public void whackContent ()
    {
		if (myMainMonster){
			myMainMonster.SendMessage("whackAt", gameObject,  SendMessageOptions.DontRequireReceiver);
		}
        if (currentContent){
            currentContent.SendMessage("whackOnce", myMainMonster, SendMessageOptions.DontRequireReceiver);
        }else{
            isBlocked = true;
            startBlock = Time.realtimeSinceStartup + 0.5f;
        }
    }


    public void whackConfirm ()
    {
        isBlocked = true;
        startBlock = Time.realtimeSinceStartup + 0.5f;

        // The content is notified with objectWhack and dropped from the hole; it is not destroyed
        // here.
        if (currentContent){
            currentContent.SendMessage("objectWhack",  null, SendMessageOptions.DontRequireReceiver);
        }
        currentContent = null;
    }


    public void whackAgain ()
    {

	}


    public void whackExplosion ()
    {
		if (currentContent){
			currentContent.SendMessage("objectWhack",  null, SendMessageOptions.DontRequireReceiver);
		}
		if (myMainMonster){
			myMainMonster.SendMessage("dieAnimBomb",  null, SendMessageOptions.DontRequireReceiver);
		}
        currentContent = null;
		// This passes the maximum, so playgroundManager ends the game, and it marks the loss as a
		// bomb, so endGame skips dieAnimMisses.
		publicVars.misses = (publicVars.myMaxMisses + 10);
    }


    public void setBlockedFor (float newTime)
    {
        isBlocked = true;
        startBlock = Time.realtimeSinceStartup + newTime;
    }


    public void spawnContent (int myLevel)
    {
        if (currentContent)
        {
            return;
        }

		// A weighted roll. For example, weights of bomb 1, coin 2 and monster 7 give a roll from 0
		// to 10: below 1 is a bomb, below 3 a coin, otherwise a monster. If all weights are 0 the
		// roll is 0 and nothing spawns.
		float monsterProb = Random.Range (0, (lvlBombProbabilities[myLevel] + lvlCoinProbabilities[myLevel] + lvlMonsterProbabilities[myLevel]));

		if (monsterProb < lvlBombProbabilities[myLevel]) {
			currentContent = (GameObject)Instantiate (myBombSymbol, transform.position, myBombSymbol.transform.rotation);
		} else if (monsterProb < (lvlBombProbabilities[myLevel] + lvlCoinProbabilities[myLevel])) {
			currentContent = (GameObject)Instantiate (myCoinSymbol, transform.position, myCoinSymbol.transform.rotation);
		} else if (monsterProb < (lvlBombProbabilities [myLevel] + lvlCoinProbabilities [myLevel] + lvlMonsterProbabilities [myLevel])) {
			GameObject newTarget = null;
			// An empty list, or a level outside 0 to 9, leaves the hole empty.
			switch (myLevel){
				case 0: if (lvl0Contents.Length > 0){
					newTarget = lvl0Contents[Random.Range(0, lvl0Contents.Length)];               
					currentContent = (GameObject)Instantiate(newTarget, transform.position, newTarget.transform.rotation);
				}
				break;
				case 1: if (lvl1Contents.Length > 0){
					newTarget = lvl1Contents[Random.Range(0, lvl1Contents.Length)];               
					currentContent = (GameObject)Instantiate(newTarget, transform.position, newTarget.transform.rotation);
				}
				break;
				case 2: if (lvl2Contents.Length > 0){
					newTarget = lvl2Contents[Random.Range(0, lvl2Contents.Length)];               
					currentContent = (GameObject)Instantiate(newTarget, transform.position, newTarget.transform.rotation);
				}
				break;
				case 3: if (lvl3Contents.Length > 0){
					newTarget = lvl3Contents[Random.Range(0, lvl3Contents.Length)];               
					currentContent = (GameObject)Instantiate(newTarget, transform.position, newTarget.transform.rotation);
				}
				break;
				case 4: if (lvl4Contents.Length > 0){
					newTarget = lvl4Contents[Random.Range(0, lvl4Contents.Length)];               
					currentContent = (GameObject)Instantiate(newTarget, transform.position, newTarget.transform.rotation);
				}
				break;
				case 5: if (lvl5Contents.Length > 0){
					newTarget = lvl5Contents[Random.Range(0, lvl5Contents.Length)];               
					currentContent = (GameObject)Instantiate(newTarget, transform.position, newTarget.transform.rotation);
				}
				break;
				case 6: if (lvl6Contents.Length > 0){
					newTarget = lvl6Contents[Random.Range(0, lvl6Contents.Length)];               
					currentContent = (GameObject)Instantiate(newTarget, transform.position, newTarget.transform.rotation);
				}
				break;
				case 7: if (lvl7Contents.Length > 0){
					newTarget = lvl7Contents[Random.Range(0, lvl7Contents.Length)];               
					currentContent = (GameObject)Instantiate(newTarget, transform.position, newTarget.transform.rotation);
				}
				break;
				case 8: if (lvl8Contents.Length > 0){
					newTarget = lvl8Contents[Random.Range(0, lvl8Contents.Length)];               
					currentContent = (GameObject)Instantiate(newTarget, transform.position, newTarget.transform.rotation);
				}
				break;
				case 9: if (lvl9Contents.Length > 0){
					newTarget = lvl9Contents[Random.Range(0, lvl9Contents.Length)];               
					currentContent = (GameObject)Instantiate(newTarget, transform.position, newTarget.transform.rotation);
				}
				break;
			}
		}

		// The new content is parented to the hole and given the hole, the level and the camera to
		// face.
		if (currentContent) {
			currentContent.transform.parent = transform;
			currentContent.SendMessage ("initMe", gameObject, SendMessageOptions.DontRequireReceiver);
			currentContent.SendMessage ("setLevel", myLevel, SendMessageOptions.DontRequireReceiver);
			currentContent.SendMessage ("objectAppear", null, SendMessageOptions.DontRequireReceiver);
			if (myCamera){
				currentContent.SendMessage("setLookAtObject", myCamera.gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
    }

	public void setMainMonster (GameObject newMainMonster)
	{
		myMainMonster = newMainMonster;
	}

	public void setCamera (Camera newCamera)
	{
		myCamera = newCamera;
	}

	public void setLevel (int newLevel)
	{
		actLevel = newLevel;
	}

}
