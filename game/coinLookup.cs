/*
 * Keeps a coin label in step with publicVars' coin count, can add coinAmountAfterSecs coins every
 * addCoinsAfterSecs seconds, and on each change checks coin achievements and spawns particles.
 */
using UnityEngine;

public class coinLookup : MonoBehaviour {
	public UILabel myLabel;
	
	float lastUpdate = 0;
	
	public float addCoinsAfterSecs = 300; //300 = 5 min
	public int coinAmountAfterSecs = 1;
	public GameObject myCoinParticle;
	public GameObject myStarsParticle;
	public bool addCoinsAfterSecsEnabled = true;
	
    public void Start () {
		lastUpdate = Time.time;
		publicVars.loadCoins();
		// The label text must parse as an integer; int.Parse throws otherwise.
		if(publicVars.getCoins() != int.Parse(myLabel.text))
		myLabel.text = publicVars.getCoins()+"";
	}
	
    public void Update () {
		if(addCoinsAfterSecsEnabled){
			if(Time.time > lastUpdate + addCoinsAfterSecs){ publicVars.addCoins(coinAmountAfterSecs); lastUpdate = Time.time; }
		}
		if(publicVars.getCoins() != int.Parse(myLabel.text)){
			achievementManager.checkCoinAchievements();
			// A change of more than 3 also spawns the coin particle: from 10 to 15 both effects
			// play, from 10 to 12 only the stars.
			if(Mathf.Abs(publicVars.getCoins() - int.Parse(myLabel.text)) > 3 && myCoinParticle)
				Instantiate(myCoinParticle,this.transform.position,this.transform.rotation);
			if(myStarsParticle)
				Instantiate(myStarsParticle,this.transform.position,this.transform.rotation);
			myLabel.text = publicVars.getCoins()+"";
		}
	}
}
