/*
 * Moves a camera along y between its start height and an upper or lower position. It eases toward
 * the target at a speed proportional to the remaining distance, clamped between myMinSpeed and
 * myMaxSpeed. setTargetPos and the two coroutines set a target and the isDriving flag, and Update
 * steps toward that target until it is within 0.025. myX2GO is hidden at start and whenever a
 * drive up or down begins, and it is shown again only on the way back to the start height.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class selectionCamYScript : MonoBehaviour
{
	public float myTargetPos;
	
	public float myStartY;
	
	public float upperPos;
	
	public float lowerPos;
	
	public float myMaxSpeed = 10;
	public float myMinSpeed = 1;
	public float mySpeedRange = 1;
	
	private float internSpeed;
	
	private bool isDriving;
	
	public virtual void  Start()
	{
		myStartY = transform.position.y;
		if (myX2GO) myX2GO.SetActive(false);
	}
	
	public GameObject myX2GO;
	
	public virtual void  Update()
	{
		if (!isDriving) {
			return;
		}
		if (Mathf.Abs(transform.position.y - myTargetPos) >= 0.025f) {
			internSpeed = Mathf.Max(Mathf.Min(myMaxSpeed, myMaxSpeed * (mySpeedRange * Mathf.Abs(transform.position.y - myTargetPos))), myMinSpeed);
			if (transform.position.y > myTargetPos) {
				var v1 = transform.position;
				v1.y = transform.position.y - (Time.deltaTime * internSpeed);
				transform.position = v1;
			}
			else {
				var v2 = transform.position;
				v2.y = transform.position.y + (Time.deltaTime * internSpeed);
				transform.position = v2;
			}
		}
		else {
			isDriving = false;
		}
	}
	
	public virtual void  setTargetPos(bool isUp)
	{
		if (myX2GO) {
			myX2GO.SetActive(false);
		}
		if (isUp) {
			myTargetPos = upperPos;
		}
		else {
			myTargetPos = lowerPos;
		}
		isDriving = true;
	}
	
	public virtual IEnumerator resetTargetPos()
	{
		myTargetPos = myStartY;
		isDriving = true;
		// myX2GO reappears 0.2 seconds after the return begins, not when the camera arrives.
		yield return new WaitForSeconds(0.2f);
		if (myX2GO) {
			myX2GO.SetActive(true);
		}
	}
	
	public virtual IEnumerator getBackFromZoom(bool isUp)
	{
		if (isUp) {
			var v1 = transform.position;
			v1.y = upperPos;
			transform.position = v1;
		}
		else {
			var v1 = transform.position;
			v1.y = lowerPos;
			transform.position = v1;
		}
		// The camera jumps instantly to the zoomed height, holds there for one second, then eases
		// back to myStartY.
		yield return new WaitForSeconds(1);
		myTargetPos = myStartY;
		isDriving = true;
		if (myX2GO) {
			myX2GO.SetActive(true);
		}
	}
}
