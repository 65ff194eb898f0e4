/*
 * Coin content of a hole: a whack adds 10 coins, checks the coin achievement, and sends
 * whackConfirm so the hole drops it.
 */
using UnityEngine;

[System.Serializable]
public class whackCoin : MonoBehaviour {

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


    public void whackOnce(GameObject myCharacter)
    {
		publicVars.addCoins(10);
		achievementManager.coinCollectAchievement();
		myHole.SendMessage("whackConfirm",  null, SendMessageOptions.DontRequireReceiver);   
    }

}
