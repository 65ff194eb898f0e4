/*
 * Makes one monster on the selection screen tappable and animated. Update counts a press and
 * release of the left button that moved no more than 30 pixels as a tap and raycasts through
 * GUI_CAM. If this object was hit, it tells myInterface, calling the method named by myAction, and
 * the description panel (setTarget, then initMonster), then plays its own select reaction. The
 * panel later sends back setAvailable, wasPurchased or wasAccepted, and showMe and hideMe match
 * the messages monsterDisappearManager sends. Taps are ignored while selectionCamActive or
 * monsterSelectEnabled is false, or while a tooltip is shown.
 */
using System;
using UnityEngine;

[Serializable]
public class monsterSelectScript : MonoBehaviour
{
	private bool mouseDown;

	private Vector2 startMousePos;

	public Camera GUI_CAM;

	public GameObject myInterface;

	public string myAction = string.Empty;

	public int myID;

	public GameObject myAvailableGO;

	public GameObject myMonsterDescription;

	public GameObject myAnimObject;

	public AnimationClip[] acceptAnim;

	public AudioClip[] acceptSound;

	public AnimationClip[] purchaseAnim;

	public AudioClip[] purchaseSound;

	public AnimationClip[] selectAnim;

	public AudioClip[] selectSound;

	public AnimationClip[] cancelAnim;

	public AudioClip[] cancelSound;

	public AnimationClip idleAnim;

	public AnimationClip[] specialIdleAnims;

	public AudioSource dumAud;

	public bool isAvailable;

	public GameObject[] myShowObjects;
	
	public virtual void setAvailable(bool newAvailable)
	{
		// buyChar sends this with true after a purchase; myAvailableGO is optional here.
		isAvailable = newAvailable;
		if (myAvailableGO)
		{
			myAvailableGO.SetActive(newAvailable);
		}
	}

	public virtual void initMonster(int newID)
	{
		myID = newID;
		// newID must be a valid index into publicVars.myTextureArray; changeTexture goes to this
		// object's own components.
		gameObject.SendMessage("changeTexture", publicVars.myTextureArray[newID], SendMessageOptions.DontRequireReceiver);
		myAvailableGO.SetActive(PlayerPrefs.GetInt("monster_" + myID + "_unlocked", 0) == 1);
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Runs before the input checks, so special idles still play while input is blocked. At a
		// chance of 0.0025 per frame and 60 frames per second, one plays about every 6.7 seconds
		// on average.
		if (UnityEngine.Random.Range(0f, 1f) < 0.0025f)
		{
			if (specialIdleAnims.Length > 0)
			{
				myAnimObject.animation.CrossFadeQueued(specialIdleAnims[UnityEngine.Random.Range(0, specialIdleAnims.Length)].name, 0.5f, QueueMode.PlayNow);
			}
			// PlayNow interrupts the current clip, and CompleteOthers queues the idle to start
			// after it, returning the monster to rest.
			myAnimObject.animation.CrossFadeQueued(idleAnim.name, 0.1f, QueueMode.CompleteOthers);
		}
		if (!publicVars.selectionCamActive)
		{
			return;
		}
		if (!publicVars.monsterSelectEnabled || publicVars.tooltipShown)
		{
			return;
		}
		if (Input.GetMouseButton(0))
		{
			// The press position is recorded only on the first frame of a hold.
			if (!mouseDown)
			{
				mouseDown = true;
				startMousePos = Input.mousePosition;
			}
		}
		else
		{
			if (!mouseDown)
			{
				return;
			}
			mouseDown = false;
			// A release more than 30 pixels from the press counts as a drag and is dropped. For
			// example, a press at (100,100) and a release at (120,120) are 28.3 apart, so that is
			// still a tap.
			if (Vector2.Distance(startMousePos, Input.mousePosition) > 30f)
			{
				return;
			}
			Ray ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Only a hit on this object's own collider within 100 units counts, so a monster in
			// front takes the tap.
			if (Physics.Raycast(ray, out hit, 100f) && hit.transform.gameObject == gameObject)
			{
				if (myInterface)
				{
					// myAction names the method called on myInterface, with this object as the
					// argument.
					myInterface.SendMessage(myAction, gameObject, SendMessageOptions.DontRequireReceiver);
				}
				if (myMonsterDescription)
				{
					myMonsterDescription.SendMessage("setTarget", gameObject, SendMessageOptions.DontRequireReceiver);
				}
				if (myMonsterDescription)
				{
					myMonsterDescription.SendMessage("initMonster", myID, SendMessageOptions.DontRequireReceiver);
				}
				wasSelected();
			}
		}
	}

	public virtual void showMe()
	{
		// Re-reads the unlock flag, so a purchase made since initMonster shows up.
		myAvailableGO.SetActive(PlayerPrefs.GetInt("monster_" + myID + "_unlocked", 0) == 1);
		foreach (GameObject item in myShowObjects)
		{
			item.SetActive(true);
		}
	}

	public virtual void hideMe()
	{
		myAvailableGO.SetActive(false);
		foreach (GameObject item in myShowObjects)
		{
			item.SetActive(false);
		}
	}

	public virtual void setCamera(Camera newCamera)
	{
		GUI_CAM = newCamera;
	}

	public virtual void setInterface(GameObject newInt)
	{
		myInterface = newInt;
	}

	public virtual void setMonsterDescription(GameObject newMonsterDescription)
	{
		myMonsterDescription = newMonsterDescription;
	}

	public virtual void wasSelected()
	{
		if (selectAnim.Length > 0 && myAnimObject)
		{
			myAnimObject.animation.CrossFadeQueued(selectAnim[UnityEngine.Random.Range(0, selectAnim.Length)].name, 0.5f, QueueMode.PlayNow);
		}
		myAnimObject.animation.CrossFadeQueued(idleAnim.name, 0.1f, QueueMode.CompleteOthers);
		if (selectSound.Length > 0)
		{
			// One time in ten, the pitch can drop as low as 0.5; otherwise it stays between 1.1
			// and 2. The other reaction methods below use the same pattern.
			if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
			{
				dumAud.pitch = UnityEngine.Random.Range(0.5f, 2f);
			}
			else
			{
				dumAud.pitch = UnityEngine.Random.Range(1.1f, 2f);
			}
			dumAud.loop = false;
			// The clip is assigned even with sound off; only Play is skipped.
			dumAud.clip = selectSound[UnityEngine.Random.Range(0, selectSound.Length)];
			if (publicVars.soundEnabled)
			{
				dumAud.Play();
			}
		}
	}

	/// <summary>
	/// Sent by the panel's acceptChar just before the scene change.
	/// </summary>
	public virtual void wasAccepted()
	{
		if (acceptAnim.Length > 0 && myAnimObject)
		{
			myAnimObject.animation.CrossFadeQueued(acceptAnim[UnityEngine.Random.Range(0, acceptAnim.Length)].name, 0.5f, QueueMode.PlayNow);
		}
		myAnimObject.animation.CrossFadeQueued(idleAnim.name, 0.1f, QueueMode.CompleteOthers);
		if (acceptSound.Length > 0)
		{
			if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
			{
				dumAud.pitch = UnityEngine.Random.Range(0.5f, 2f);
			}
			else
			{
				dumAud.pitch = UnityEngine.Random.Range(1.1f, 2f);
			}
			dumAud.loop = false;
			dumAud.clip = acceptSound[UnityEngine.Random.Range(0, acceptSound.Length)];
			if (publicVars.soundEnabled)
			{
				dumAud.Play();
			}
		}
	}

	/// <summary>
	/// Sent by buyChar after the coins are spent; besides the reaction, it submits the
	/// monsterpurchase achievement.
	/// </summary>
	public virtual void wasPurchased()
	{
		if (purchaseAnim.Length > 0 && myAnimObject)
		{
			myAnimObject.animation.CrossFadeQueued(purchaseAnim[UnityEngine.Random.Range(0, purchaseAnim.Length)].name, 0.5f, QueueMode.PlayNow);
		}
		myAnimObject.animation.CrossFadeQueued(idleAnim.name, 0.1f, QueueMode.CompleteOthers);
		if (purchaseSound.Length > 0)
		{
			if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
			{
				dumAud.pitch = UnityEngine.Random.Range(0.5f, 2f);
			}
			else
			{
				dumAud.pitch = UnityEngine.Random.Range(1.1f, 2f);
			}
			dumAud.loop = false;
			dumAud.clip = purchaseSound[UnityEngine.Random.Range(0, purchaseSound.Length)];
			if (publicVars.soundEnabled)
			{
				dumAud.Play();
			}
		}
		achievementManager.submitAchievement("monsterpurchase");
	}

	public virtual void wasCancelled()
	{
		if (cancelAnim.Length > 0 && myAnimObject)
		{
			myAnimObject.animation.CrossFadeQueued(cancelAnim[UnityEngine.Random.Range(0, cancelAnim.Length)].name, 0.5f, QueueMode.PlayNow);
		}
		myAnimObject.animation.CrossFadeQueued(idleAnim.name, 0.1f, QueueMode.CompleteOthers);
		if (cancelSound.Length > 0)
		{
			if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
			{
				dumAud.pitch = UnityEngine.Random.Range(0.5f, 2f);
			}
			else
			{
				dumAud.pitch = UnityEngine.Random.Range(1.1f, 2f);
			}
			dumAud.loop = false;
			dumAud.clip = cancelSound[UnityEngine.Random.Range(0, cancelSound.Length)];
			if (publicVars.soundEnabled)
			{
				dumAud.Play();
			}
		}
	}
}
