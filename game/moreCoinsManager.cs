/*
 * Runs the buy-more-coins menu. activateMe blends it in and blocks monster selection, and
 * cancelBtn blends it out again. coinsPressed maps a pack name to one of the publicVars coin
 * amounts, closes the menu, reports a purchase achievement and turns ads off in PlayerPrefs. When
 * the description panel's background is already up (selectBGActive), the menu leaves myBG alone.
 */
using System;
using UnityEngine;

[Serializable]
public class moreCoinsManager : MonoBehaviour
{
	public GameObject myBG;

	/// <summary>
	/// Guards activateMe and cancelBtn, so each acts only once per open and close.
	/// </summary>
	public bool isActivated;

	public GameObject myOwnBG;

	public AudioClip myPurchaseSound;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void cancelBtn()
	{
		if (isActivated)
		{
			isActivated = false;
			gameObject.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
			// Returning here leaves monsterSelectEnabled false, because the description panel
			// still holds input; that panel's hideMe lifts the block.
			if (publicVars.selectBGActive)
			{
				return;
			}
			if (myBG)
			{
				myBG.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
			}
			publicVars.monsterSelectEnabled = true;
		}
	}

	public virtual void coinsPressed(string what)
	{
		string text = what;
		if (text == "small")
		{
			smallCoinsPressed();
		}
		else if (text == "medium")
		{
			mediumCoinsPressed();
		}
		else if (text == "big")
		{
			bigCoinsPressed();
		}
		else if (text == "massive")
		{
			awesomeCoinsPressed();
		}
		// Runs for any string, including one that matches no pack.
		achievementManager.purchaseAchievement();
		if (publicVars.adsEnabled)
		{
			publicVars.adsEnabled = false;
			// This is the key acceptChar reads to decide whether to load advertScene.
			PlayerPrefs.SetInt("adsEnabled", 0);
			PlayerPrefs.Save();
		}
	}

	public virtual void smallCoinsPressed()
	{
		publicVars.addCoins(publicVars.smallCoins);
		cancelBtn();
	}

	public virtual void mediumCoinsPressed()
	{
		publicVars.addCoins(publicVars.mediumCoins);
		cancelBtn();
	}

	public virtual void bigCoinsPressed()
	{
		publicVars.addCoins(publicVars.bigCoins);
		cancelBtn();
	}

	public virtual void awesomeCoinsPressed()
	{
		publicVars.addCoins(publicVars.massiveCoins);
		cancelBtn();
	}

	public virtual void fbPressed()
	{
	}

	public virtual void twitterPressed()
	{
	}

	public virtual void error(string whichError)
	{
	}

	public virtual void activateMe()
	{
		if (!isActivated)
		{
			PlayerPrefs.SetInt("tooltip_buymoreCoins_shown", 1);
			PlayerPrefs.Save();
			gameObject.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
			publicVars.monsterSelectEnabled = false;
			isActivated = true;
			if (publicVars.selectBGActive)
			{
				return;
			}
			if (myBG)
			{
				myBG.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
