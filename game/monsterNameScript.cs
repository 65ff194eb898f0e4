/*
 * Shows the saved name of the last chosen monster, e.g. key monster_2_name for ID 2.
 */
using UnityEngine;

[System.Serializable]
public class monsterNameScript : MonoBehaviour
{
	public UILabel myLabel;
	
	public virtual void Start()
	{
		myLabel.text = PlayerPrefs.GetString("monster_" + PlayerPrefs.GetInt("lastMonsterID", 0) + "_name", "CRAZY MONSTER");
	}
	
	public virtual void Update()
	{
		
	}
}
