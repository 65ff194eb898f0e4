using UnityEngine;

[System.Serializable]
public class whackBomb : MonoBehaviour {

	public GameObject myHole;
	public int myWhackHits = 1;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}


    public void initMe (GameObject newHole) 
    {
        myHole = newHole;
    }  

    /// <summary>
    /// Tapping a bomb always ends the round: whackExplosion pushes misses past the limit.
    /// </summary>
    public void whackOnce (GameObject myCharacter)
	{
		achievementManager.suicideAchievement();
        myHole.SendMessage("whackExplosion",  null, SendMessageOptions.DontRequireReceiver);
    }

}
