/*
 * Shows or hides the objects in myRenderer depending on whether the object in myCollider is inside
 * this trigger: entering sends showMe to each of them, and leaving sends hideMe. Start first
 * applies the inspector value of isActive.
 */
using System;
using UnityEngine;

[Serializable]
public class monsterDisappearManager : MonoBehaviour
{
	public GameObject myCollider;

	public GameObject[] myRenderer;

	public bool isActive;
	
	public virtual void Start()
	{
		setMeActive(isActive);
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider coll)
	{
		// With no collider assigned, triggers are ignored and the last state stays.
		if (!myCollider)
		{
			return;
		}
		if (coll.gameObject == myCollider)
		{
			isActive = true;
			setMeActive(isActive);
		}
	}

	public virtual void OnTriggerExit(Collider coll)
	{
		if (!myCollider)
		{
			return;
		}
		if (coll.gameObject == myCollider)
		{
			isActive = false;
			setMeActive(isActive);
		}
	}

	public virtual void setNewMyCollider(GameObject what)
	{
		myCollider = what;
	}

	public virtual void setMeActive(bool act)
	{
		foreach (GameObject item in myRenderer)
		{
			if (act)
			{
				item.SendMessage("showMe", null, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				item.SendMessage("hideMe", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
