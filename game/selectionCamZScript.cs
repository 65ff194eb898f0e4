/*
 * Eases a camera along z toward myEndZ or myStartZ, using the same clamped, distance-proportional
 * speed as the y camera, and tells myUI to show, hide or just display itself. isStart records
 * which drive is running. Only a drive back to myStartZ sets publicVars.selectionCamActive to true
 * on arrival, which lets selectionCamXScript take mouse input again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class selectionCamZScript : MonoBehaviour
{
	public float myTargetPos;
	
	public float myStartZ;
	
	public float myEndZ = 1;
	
	public float myMaxSpeed = 10;
	public float myMinSpeed = 1;
	public float mySpeedRange = 1;
	
	private float internSpeed;
	
	public GameObject myUI;
	
	private bool isDriving;
	
	private bool isStart = true;
	
	public virtual void  Start()
	{

	}
	
	public virtual void  Update()
	{
		if (!isDriving) {
			return;
		}
		if (Mathf.Abs(transform.position.z - myTargetPos) >= 0.025f) {
			internSpeed = Mathf.Max(Mathf.Min(myMaxSpeed, myMaxSpeed * (mySpeedRange * Mathf.Abs(transform.position.z - myTargetPos))), myMinSpeed);
			if (transform.position.z > myTargetPos) {
				var v1 = transform.position;
				v1.z = transform.position.z - (Time.deltaTime * internSpeed);
				transform.position = v1;
			}
			else {
				var v2 = transform.position;
				v2.z = transform.position.z + (Time.deltaTime * internSpeed);
				transform.position = v2;
			}
		}
		else {
			// Arriving after startZDrive leaves the flag alone; arriving after exitZDrive turns it
			// back on.
			if (!isStart) {
				publicVars.selectionCamActive = true;
			}
			isDriving = false;
		}
	}
	
	public virtual void  startZDrive()
	{
		isDriving = true;
		isStart = true;
		myTargetPos = myEndZ;
		if (myUI) {
			myUI.SendMessage("showMe", null, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void  exitZDrive()
	{
		if (myUI) {
			myUI.SendMessage("hideMe", null, SendMessageOptions.DontRequireReceiver);
		}
		isDriving = true;
		isStart = false;
		myTargetPos = myStartZ;
	}
	
	public virtual IEnumerator getBackFromZoom()
	{
		if (myUI) {
			myUI.SendMessage("justDisplayMe", null, SendMessageOptions.DontRequireReceiver);
		}
		var v1 = transform.position;
		v1.z = myEndZ;
		transform.position = v1;
		// The camera starts at myEndZ, waits one second, then runs exitZDrive back to the start.
		yield return new WaitForSeconds(1);
		exitZDrive();
	}
}
