/*
 * Mirrors the sound setting saved in PlayerPrefs under soundEnabled (1 is on; missing counts as
 * off) into publicVars.soundEnabled and the on and off symbols. switchSound flips the setting and
 * saves it.
 */
using UnityEngine;

[System.Serializable]
public class soundSwitch : MonoBehaviour {

	public GameObject myOnSymbol;
	public GameObject myOffSymbol;
	private bool isOn;

	// Use this for initialization
	void Start ()
	{
		reloadSoundSettings();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// If publicVars.soundEnabled was changed elsewhere, the stored setting is read back and
		// replaces it.
		if (isOn != publicVars.soundEnabled){
			reloadSoundSettings();
		}
	}

	public void reloadSoundSettings ()
	{
		if (PlayerPrefs.GetInt("soundEnabled", 0) == 1){
			publicVars.soundEnabled = true;
			myOnSymbol.SetActive(true);
			myOffSymbol.SetActive(false);
			isOn = true;
		}else{
			publicVars.soundEnabled = false;
			myOnSymbol.SetActive(false);
			myOffSymbol.SetActive(true);
			isOn = false;
		}
	}

	public void switchSound ()
	{
		if (PlayerPrefs.GetInt("soundEnabled", 0) == 1){
			PlayerPrefs.SetInt("soundEnabled", 0);
			publicVars.soundEnabled = false;
			myOnSymbol.SetActive(false);
			myOffSymbol.SetActive(true);
			isOn = false;
		}else{
			PlayerPrefs.SetInt("soundEnabled", 1);
			publicVars.soundEnabled = true;
			myOnSymbol.SetActive(true);
			myOffSymbol.SetActive(false);
			isOn = true;
		}
	}
}
