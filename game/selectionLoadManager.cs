/*
 * After a 0.01-second delay, builds a selection grid of 100 entries from myCopyObject. Each entry
 * is linked by message to the shared collider, camera and description. It then moves the camera
 * collider to the column of the last chosen monster and tells the camera to zoom out to it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class selectionLoadManager : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.01f);
		GameObject entry = null;
		int i = 0;
		// Each pass creates two entries in one column, so i = 0, 2, ..., 98 gives 50 columns and
		// ids 0 to 99. Even ids sit at y 1.2 and odd ids at y -0.1. For example, i = 4 gives
		// column x = 0.5 * 4 * -1.3 = -2.6, the same 1.3 spacing the x camera snaps to.
		for (i = 0; i < 99; i += 2) {
			entry = (GameObject)Instantiate(myCopyObject, new Vector3(0.5f * i * -1.3f, 1.2f, 0), gameObject.transform.rotation);
			entry.SendMessage("initMonster", i, SendMessageOptions.DontRequireReceiver);
			entry.transform.parent = transform;
			entry.SendMessage("setNewMyCollider", myCameraCollider, SendMessageOptions.DontRequireReceiver);
			entry.SendMessage("setCamera", myCamera, SendMessageOptions.DontRequireReceiver);
			entry.SendMessage("setInterface", myCamera.gameObject, SendMessageOptions.DontRequireReceiver);
			entry.SendMessage("setMonsterDescription", myMonsterDescription, SendMessageOptions.DontRequireReceiver);
			entry = (GameObject)Instantiate(myCopyObject, new Vector3(0.5f * i * -1.3f, -0.1f, 0), gameObject.transform.rotation);
			entry.SendMessage("initMonster", i + 1, SendMessageOptions.DontRequireReceiver);
			entry.transform.parent = transform;
			entry.SendMessage("setNewMyCollider", myCameraCollider, SendMessageOptions.DontRequireReceiver);
			entry.SendMessage("setCamera", myCamera, SendMessageOptions.DontRequireReceiver);
			entry.SendMessage("setInterface", myCamera.gameObject, SendMessageOptions.DontRequireReceiver);
			entry.SendMessage("setMonsterDescription", myMonsterDescription, SendMessageOptions.DontRequireReceiver);
		}
		var v1 = myCameraCollider.transform.position;
		// For example, lastMonsterID 7 gives floor(3.5) = 3, so x = -0.5 + 3 * -1.3 = -4.4. With
		// no saved id the collider goes to -0.5.
		v1.x = -0.5f + Mathf.Floor(PlayerPrefs.GetInt("lastMonsterID", 0) * 0.5f) * -1.3f;
		myCameraCollider.transform.position = v1;
		myCamera.SendMessage("zoomOut", PlayerPrefs.GetInt("lastMonsterID", 0));
	}
	
	public GameObject myCopyObject;
	
	public GameObject myCameraCollider;
	
	public Camera myCamera;
	
	public GameObject myMonsterDescription;
	
	public virtual void  Update()
	{
	
	}
}
