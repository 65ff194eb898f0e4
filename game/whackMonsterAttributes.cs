/*
 * Shows a monster's stats, looked up by monsterID: its point and coin multipliers as x plus the
 * value, and its allowed misses as one x each, so a maxMisses of 3 gives xxx.
 */
using UnityEngine;

[System.Serializable]
public class whackMonsterAttributes : MonoBehaviour {

	public UILabel myMissesLabel;
	public UILabel myPointsLabel;
	public UILabel myCoinsLabel;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}


	public void initMe (int monsterID)
	{
		myPointsLabel.text = "x" + publicVars.pointMultiplier[monsterID].ToString();
		myCoinsLabel.text = "x" + publicVars.coinMultiplier[monsterID].ToString();
		myMissesLabel.text = string.Empty;
		for (int ii = 0; ii < publicVars.maxMisses[monsterID]; ii++){
			myMissesLabel.text += "x";
		}

	}
}
