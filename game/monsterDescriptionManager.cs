/*
 * Drives the description panel for one chosen monster. initMonster loads its saved name, price and
 * unlock flag from PlayerPrefs. showMe then reveals either the naming and accept controls or the
 * price and buy controls, and hideMe takes the panel down again. buyChar spends coins to unlock
 * the monster, and acceptChar stores the choice and leaves for the next scene. Monster pickers
 * reach this panel through setTarget and initMonster, and it reports back to that target by
 * SendMessage, while the publicVars flags selectBGActive, monsterSelectEnabled and
 * selectionCamActive tell other scripts whether the panel holds input.
 */
using System;
using UnityEngine;

[Serializable]
public class monsterDescriptionManager : MonoBehaviour
{
	public GameObject myAcceptButton;

	public GameObject myBuyButton;

	public UILabel myNameLabel;

	public UILabel myPriceLabel;

	public GameObject myCancelButton;

	public GameObject myNameObject;

	public GameObject myEnterNameText;

	public GameObject standardName;

	/// <summary>
	/// Index into publicVars.myPrice and part of the PlayerPrefs keys "monster_&lt;id&gt;_name" and
	/// "monster_&lt;id&gt;_unlocked".
	/// </summary>
	public int myMonsterID;

	public GameObject myMoreCoinsMenu;

	/// <summary>
	/// The picked monster object; it receives wasAccepted, wasPurchased and setAvailable, so
	/// setTarget must have run before acceptChar or buyChar.
	/// </summary>
	public GameObject myTarget;

	public bool isAvailable;

	public GameObject myBackGround;

	public GameObject blendPanel;

	public GameObject myPurchaseDoneImage;

	public GameObject myAttributes;

	public GameObject myBuyMoreGO;

	/// <summary>
	/// Set on the first acceptChar call and never cleared here, so repeated taps cannot start the
	/// scene change a second time.
	/// </summary>
	private bool ignoreInput;
	
	public virtual void Start()
	{
		publicVars.selectionCamActive = true;
		// Restores the last accepted monster so hideMe and acceptChar have an ID before any
		// initMonster call; 0 when nothing was saved.
		myMonsterID = PlayerPrefs.GetInt("lastMonsterID", 0);
	}

	public virtual void Update()
	{
	}

	public virtual void setTarget(GameObject whichChar)
	{
		myTarget = whichChar;
	}

	/// <summary>
	/// A coroutine, so it only runs when started with StartCoroutine.
	/// </summary>
	public virtual System.Collections.IEnumerator acceptChar()
	{
		if (ignoreInput)
		{
			yield break;
		}
		ignoreInput = true;
		publicVars.myMonsterID = myMonsterID;
		PlayerPrefs.SetInt("lastMonsterID", myMonsterID);
		// Whatever text the label holds now is kept as this monster's name.
		PlayerPrefs.SetString("monster_" + myMonsterID + "_name", myNameLabel.text);
		PlayerPrefs.Save();
		myTarget.SendMessage("wasAccepted", null, SendMessageOptions.DontRequireReceiver);
		blendPanel.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
		// The 1.5 second wait lets the blend-in cover the screen before the level loads.
		yield return new WaitForSeconds(1.5f);
		publicVars.monsterSelectEnabled = true;
		publicVars.selectionCamActive = true;
		publicVars.selectBGActive = false;
		// previousScene takes the old target and myNextScene becomes Whack_Scene, so advertScene,
		// when loaded in between, finds Whack_Scene in myNextScene.
		publicVars.previousScene = publicVars.myNextScene;
		publicVars.myNextScene = "Whack_Scene";
		// The key defaults to 1, so the advert scene is shown until moreCoinsManager writes 0
		// after a coin purchase.
		if (PlayerPrefs.GetInt("adsEnabled", 1) == 1)
		{
			Application.LoadLevel("advertScene");
		}
		else
		{
			Application.LoadLevel("Whack_Scene");
		}
	}

	public virtual void buyChar()
	{
		// The price is parsed from the label that initMonster filled from publicVars.myPrice. For
		// example, with a label of "500" and 620 coins, the purchase goes through and 120 coins
		// are left; with 400 coins the more-coins menu opens instead.
		if (publicVars.getCoins() >= int.Parse(myPriceLabel.text))
		{
			publicVars.addCoins(-int.Parse(myPriceLabel.text));
			myTarget.SendMessage("setAvailable", true, SendMessageOptions.DontRequireReceiver);
			PlayerPrefs.SetInt("monster_" + myMonsterID + "_unlocked", 1);
			PlayerPrefs.Save();
			// Re-reads the unlock flag just saved, so isAvailable is true before showMe chooses
			// the accept controls.
			initMonster(myMonsterID);
			StartCoroutine(showMe());
			myTarget.SendMessage("wasPurchased", null, SendMessageOptions.DontRequireReceiver);
			myPurchaseDoneImage.SetActive(true);
			myPurchaseDoneImage.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
			achievementManager.checkMonsterAchievements();
		}
		else
		{
			myMoreCoinsMenu.SetActive(true);
			myMoreCoinsMenu.SendMessage("activateMe", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void initMonster(int monsterID)
	{
		myMonsterID = monsterID;
		// The "CRAZY MONSTER" default also works as the marker that showMe and justDisplayMe check
		// to prompt for a name.
		myNameLabel.text = PlayerPrefs.GetString("monster_" + monsterID + "_name", "CRAZY MONSTER");
		myPriceLabel.text = publicVars.myPrice[monsterID].ToString();
		isAvailable = PlayerPrefs.GetInt("monster_" + monsterID + "_unlocked", 0) == 1;
		// The buy-more hint appears only for a locked monster the player cannot afford, and only
		// if myBuyMoreGO is assigned.
		if (!isAvailable && publicVars.myPrice[monsterID] > publicVars.getCoins() && myBuyMoreGO)
		{
			myBuyMoreGO.SetActive(true);
			myBuyMoreGO.SendMessage("initMe", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual System.Collections.IEnumerator showMe()
	{
		// The background blends in only while selectBGActive is false, so a second showMe call, as
		// after buyChar, skips the fade.
		if (!publicVars.selectBGActive)
		{
			if (myBackGround)
			{
				myBackGround.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
			}
			publicVars.selectBGActive = true;
		}
		yield return new WaitForSeconds(0.25f);
		// Blocks picking another monster while the panel is open; hideMe lifts the block.
		publicVars.monsterSelectEnabled = false;
		if (myAttributes)
		{
			myAttributes.SetActive(true);
		}
		if (myAttributes)
		{
			// Unlike the other messages, this one requires a receiver, so Unity logs an error if
			// myAttributes has no initMe handler.
			myAttributes.SendMessage("initMe", myMonsterID);
		}
		myCancelButton.SetActive(true);
		// isAvailable comes from the last initMonster call.
		if (isAvailable)
		{
			if (standardName)
			{
				standardName.SetActive(false);
			}
			if (myNameObject)
			{
				myNameObject.SetActive(true);
			}
			if (myNameLabel && myNameLabel.text == "CRAZY MONSTER")
			{
				myEnterNameText.SetActive(true);
			}
			myAcceptButton.SetActive(true);
			myBuyButton.SetActive(false);
		}
		else
		{
			if (standardName)
			{
				standardName.SetActive(true);
			}
			if (myNameObject)
			{
				myNameObject.SetActive(false);
			}
			myEnterNameText.SetActive(false);
			myPriceLabel.gameObject.SetActive(true);
			myAcceptButton.SetActive(false);
			myBuyButton.SetActive(true);
		}
	}

	public virtual void justDisplayMe()
	{
		if (!publicVars.selectBGActive)
		{
			if (myBackGround)
			{
				myBackGround.SendMessage("justShowMe", null, SendMessageOptions.DontRequireReceiver);
			}
			publicVars.selectBGActive = true;
		}
		publicVars.monsterSelectEnabled = false;
		// Reads the name by lastMonsterID rather than myMonsterID, so it shows the last accepted
		// monster without initMonster and without any buttons.
		myNameLabel.text = PlayerPrefs.GetString("monster_" + PlayerPrefs.GetInt("lastMonsterID", 0) + "_name", "CRAZY MONSTER");
		if (standardName)
		{
			standardName.SetActive(false);
		}
		if (myNameObject)
		{
			myNameObject.SetActive(true);
		}
		if (myNameLabel && myNameLabel.text == "CRAZY MONSTER")
		{
			myEnterNameText.SetActive(true);
		}
	}

	public virtual void hideMe()
	{
		// Undoes showMe and also saves the label as myMonsterID's name, so a typed name persists
		// even when the panel is only closed.
		publicVars.selectBGActive = false;
		publicVars.monsterSelectEnabled = true;
		PlayerPrefs.SetString("monster_" + myMonsterID + "_name", myNameLabel.text);
		PlayerPrefs.Save();
		publicVars.selectionCamActive = true;
		if (myBackGround)
		{
			myBackGround.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
		}
		if (myMoreCoinsMenu)
		{
			// Closes the more-coins menu as well; its cancelBtn does nothing when that menu is not
			// active.
			myMoreCoinsMenu.SendMessage("cancelBtn", null, SendMessageOptions.DontRequireReceiver);
		}
		if (myNameObject)
		{
			myNameObject.SetActive(false);
		}
		myPriceLabel.gameObject.SetActive(false);
		myCancelButton.SetActive(false);
		myAcceptButton.SetActive(false);
		myBuyButton.SetActive(false);
		if (myAttributes)
		{
			myAttributes.SetActive(false);
		}
		myEnterNameText.SetActive(false);
		if (standardName)
		{
			standardName.SetActive(false);
		}
	}
}
