/*
 * Toggles music on and off, storing the choice in PlayerPrefs and mirroring it into the shared
 * publicVars flag and an on or off symbol.
 */
using UnityEngine;

[System.Serializable]
public class musicSwitch : MonoBehaviour
{
	public GameObject myOnSymbol;
	
	public GameObject myOffSymbol;
	
	private bool isOn;
	
	public virtual void Start()
	{
		reloadMusicSettings();
	}
	
	public virtual void Update()
	{
		// Resyncs when other code changes the shared flag; the reload reads PlayerPrefs, not the
		// flag.
		if (isOn != publicVars.musicEnabled)
		{
			reloadMusicSettings();
		}
	}
	
	public virtual void reloadMusicSettings()
	{
		// A missing key reads as 0, so music starts off.
		if (PlayerPrefs.GetInt("musicEnabled", 0) == 1)
		{
			publicVars.musicEnabled = true;
			myOnSymbol.SetActive(true);
			myOffSymbol.SetActive(false);
			isOn = true;
		}
		else
		{
			publicVars.musicEnabled = false;
			myOnSymbol.SetActive(false);
			myOffSymbol.SetActive(true);
			isOn = false;
		}
	}
	
	public virtual void switchMusic()
	{
		if (PlayerPrefs.GetInt("musicEnabled", 0) == 1)
		{
			PlayerPrefs.SetInt("musicEnabled", 0);
			publicVars.musicEnabled = false;
			myOnSymbol.SetActive(false);
			myOffSymbol.SetActive(true);
			isOn = false;
		}
		else
		{
			PlayerPrefs.SetInt("musicEnabled", 1);
			publicVars.musicEnabled = true;
			myOnSymbol.SetActive(true);
			myOffSymbol.SetActive(false);
			isOn = true;
		}
	}
}
