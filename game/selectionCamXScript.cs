/*
 * Drives a horizontally scrolling selection camera that the player drags with the mouse, flicks
 * with a physics impulse on release, and then snaps to a 1.3-unit slot in the direction it was
 * drifting. Update handles input, edge bounce and snapping each frame, and setTargetPos clamps the
 * chosen slot into the slide range. Everything pauses while publicVars.monsterSelectEnabled is
 * false or a tooltip is shown. When a snap finishes while publicVars.selectionCamActive is false,
 * myZCam is sent startZDrive.
 */
using UnityEngine;

[System.Serializable]
public class selectionCamXScript : MonoBehaviour
{
	private Vector2 oldPos;
	
	private bool isPressed;
	
	private float oldDist = 100;
	
	public float myTargetPos;
	
	public float myMaxSpeed = 10;
	public float myMinSpeed = 1;
	public float mySpeedRange = 1;
	
	private float internSpeed;
	
	private bool hasTarget;
	
	public float minSlideX = -78;
	
	public float maxSlideX;
	
	public virtual void  Start()
	{

	}
	
	public GameObject myZCam;
	
	private float myOldPos;
	
	private float startButton;
	
	public virtual void  Update()
	{
		// Clearing the drag and target here means a drag interrupted by a tooltip restarts as a
		// fresh press.
		if (!publicVars.monsterSelectEnabled || publicVars.tooltipShown) {
			isPressed = false;
			hasTarget = false;
			return;
		}
		// Going more than 3 units past a limit puts the camera back on the limit and reverses the
		// rigidbody velocity at half strength, which gives a small bounce.
		if (transform.position.x < minSlideX - 3) {
			var v1 = transform.position;
			v1.x = minSlideX;
			transform.position = v1;
			transform.rigidbody.velocity = -0.5f * transform.rigidbody.velocity;
		}
		if (transform.position.x > maxSlideX + 3) {
			var v2 = transform.position;
			v2.x = maxSlideX;
			transform.position = v2;
			transform.rigidbody.velocity = -0.5f * transform.rigidbody.velocity;
		}
		if (publicVars.selectionCamActive) {
			if (Input.GetMouseButton(0)) {
				if (isPressed) {
					var v1 = transform.position;
					// Moves by 0.4 times the pointer's pixel change since the last frame, scaled
					// by deltaTime.
					v1.x = transform.position.x - (Time.deltaTime * 0.4f * (myOldPos - Input.mousePosition.x));
					transform.position = v1;
					myOldPos = Input.mousePosition.x;
				}
				else {
					myOldPos = Input.mousePosition.x;
					oldPos = Input.mousePosition;
					isPressed = true;
				}
			}
			else {
				if (isPressed) {
					// The release impulse uses only the last frame's pointer motion, so a quick
					// final flick throws further than a slow, long drag.
					gameObject.rigidbody.AddForce(new Vector3(0.4f * (Input.mousePosition.x - myOldPos), 0, 0), ForceMode.VelocityChange);
					oldPos = Input.mousePosition;
					isPressed = false;
					oldDist = 100;
					hasTarget = false;
				}
			}
		}
		if (!hasTarget) {
			// Snapping starts only once the drift slows below 0.5, and a velocity of exactly zero
			// never sets a target. For example, at x = -3.0 moving positive, -3.0 / -1.3 = 2.31
			// floors to 2, giving target -2.6; moving negative, it rounds up to 3, giving target
			// -3.9.
			if (Mathf.Abs(rigidbody.velocity.x) < 0.5f) {
				if (Mathf.Abs(rigidbody.velocity.x) > 0.001f) {
					if (rigidbody.velocity.x > 0) {
						setTargetPos(Mathf.Floor(transform.position.x / -1.3f) * -1.3f);
					}
					else {
						setTargetPos(Mathf.Ceil(transform.position.x / -1.3f) * -1.3f);
					}
					hasTarget = true;
				}
			}
		}
		else {
			// With the defaults 10, 1 and 1, a distance of 0.5 gives speed 5, a distance of 2 is
			// capped at 10, and a distance of 0.05 is raised to the minimum of 1.
			internSpeed = Mathf.Max(Mathf.Min(myMaxSpeed, myMaxSpeed * (mySpeedRange * Mathf.Abs(transform.position.x - myTargetPos))), myMinSpeed);
			if (Mathf.Abs(transform.position.x - myTargetPos) >= 0.025f) {
				var v = rigidbody.velocity;
				v.x = 0;
				rigidbody.velocity = v;
				if (transform.position.x > myTargetPos) {
					var v1 = transform.position;
					v1.x = transform.position.x - (Time.deltaTime * internSpeed);
					transform.position = v1;
				}
				else {
					var v2 = transform.position;
					v2.x = transform.position.x + (Time.deltaTime * internSpeed);
					transform.position = v2;
				}
			}
			else {
				// Within 0.025 the camera is placed exactly on the target and stopped.
				hasTarget = false;
				var v = rigidbody.velocity;
				v.x = 0;
				rigidbody.velocity = v;
				var v2 = transform.position;
				v2.x = myTargetPos;
				transform.position = v2;
				if (!publicVars.selectionCamActive) {
					myZCam.SendMessage("startZDrive", null, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	public virtual void  setTargetPos(float newX)
	{
		oldDist = Mathf.Abs(transform.position.x - myTargetPos);
		hasTarget = true;
		myTargetPos = Mathf.Max(Mathf.Min(newX, maxSlideX), minSlideX);
	}
}
