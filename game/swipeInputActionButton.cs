/*
 * While the primary button is held, sends myAction to myInterface at timed intervals. A send
 * happens only if the pointer has moved at least minSwipeDistance pixels since the press or the
 * last send, and a ray from GUI_CAM hits this object within 100 units.
 */
using UnityEngine;

[System.Serializable]
public class swipeInputActionButton : MonoBehaviour
{
	private bool mouseDown;
	
	private Vector2 startMousePos;
	
	public Camera GUI_CAM;
	
	public GameObject myInterface;
	
	public string myAction = string.Empty;
	
	private float startTime;
	
	public float shootDelayMin = 0.5f;
	
	public float shootDelayMax = 1;
	
	public bool randomShooting = true;
	
	public float minSwipeDistance = 15;
	
	public virtual void  Start()
	{

	}
	
	public virtual void  Update()
	{
		if (Input.GetMouseButton(0)) {
			// The first send can come no earlier than one delay after the press. With
			// randomShooting on, each delay is picked between shootDelayMin and shootDelayMax
			// instead of always being shootDelayMin.
			if (!mouseDown) {
				mouseDown = true;
				if (!randomShooting) {
					startTime = Time.time + shootDelayMin;
				}
				else {
					startTime = Time.time + Random.Range(shootDelayMin, shootDelayMax);
				}
				startMousePos = Input.mousePosition;
			}
			else {
				if (Time.time > startTime) {
					// The next deadline is set even when the swipe or hit test then fails, so a
					// failed check waits a full delay before trying again.
					if (!randomShooting) {
						startTime = Time.time + shootDelayMin;
					}
					else {
						startTime = Time.time + Random.Range(shootDelayMin, shootDelayMax);
					}
					if (Vector2.Distance(startMousePos, Input.mousePosition) >= minSwipeDistance) {
						startMousePos = Input.mousePosition;
						RaycastHit hitInfo = new RaycastHit();
						if (Physics.Raycast(GUI_CAM.ScreenPointToRay(Input.mousePosition), out hitInfo, 100)) {
							if (hitInfo.transform.gameObject == gameObject) {
								if (myInterface) {
									myInterface.SendMessage(myAction, null, SendMessageOptions.DontRequireReceiver);
								}
							}
						}
					}
				}
			}
		}
		else {
			if (mouseDown) {
				mouseDown = false;
			}
		}
	}
}
