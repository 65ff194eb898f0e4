/*
 * Turns taps and drags on this object into hour, minute or second steps sent as hitButton messages
 * to myTimerObject, such as eggTimer's hitButton. Only a press that starts on this object, found
 * by a raycast from GUI_CAM, counts. While it is held each move of more than 10 pixels sends one
 * step, and a release with no step sent counts as a single add step.
 */
using UnityEngine;

public class changeClockScript : MonoBehaviour {
	public Camera GUI_CAM;
	public GameObject myTimerObject;
	public UILabel myValue;
	public string myUnit;
	public bool isActive = true;
	
	Vector2 mouseStartPos;
	
	bool isTapped = false;
	bool firstTap = false;
	
	bool isAm = true;
	
	bool wasChanged;
	
    public void Start () {
	}
	
    public void Update () {
		if(Input.GetMouseButton(0)){
			// The raycast runs only on the first frame of a press, so dragging onto this object
			// from elsewhere does nothing.
			if(!firstTap){ 
				firstTap = true;
				Ray mouseRay = GUI_CAM.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				if(isActive && Physics.Raycast(mouseRay,out hit,100) && hit.transform.gameObject == this.gameObject){
					isTapped = true;
					mouseStartPos = Input.mousePosition;
				}
			}
			if(isTapped){
				// Up or right adds and is tested first, so a drag up and to the left adds. The
				// start point resets after each step, so a frame sends at most one step: a 35
				// pixel jump in a single frame still gives just one.
				if(Input.mousePosition.y > mouseStartPos.y + 10 || Input.mousePosition.x > mouseStartPos.x + 10){
						switch(myUnit){
							case "h":
								myTimerObject.SendMessage("hitButton","addHour",SendMessageOptions.DontRequireReceiver);
								break;
							case "m":
								myTimerObject.SendMessage("hitButton","addMinute",SendMessageOptions.DontRequireReceiver);
								break;
							case "s":
								myTimerObject.SendMessage("hitButton","addSecond",SendMessageOptions.DontRequireReceiver);
								break;
							// A myUnit other than "h", "m" or "s" sends nothing but still counts
							// as a change, so the release sends nothing either.
							default:
								break;
						}
					wasChanged = true;
					mouseStartPos = Input.mousePosition;
				} else if(Input.mousePosition.y < mouseStartPos.y - 10 || Input.mousePosition.x < mouseStartPos.x - 10){
						switch(myUnit){
							case "h":
								myTimerObject.SendMessage("hitButton","subHour",SendMessageOptions.DontRequireReceiver);
								break;
							case "m":
								myTimerObject.SendMessage("hitButton","subMinute",SendMessageOptions.DontRequireReceiver);
								break;
							case "s":
								myTimerObject.SendMessage("hitButton","subSecond",SendMessageOptions.DontRequireReceiver);
								break;
							default:
								break;
						}
					wasChanged = true;
					mouseStartPos = Input.mousePosition;
				}
			}
		} else { firstTap = false;
			if(isTapped){
				// A tap that never passed the 10 pixel threshold adds one unit on release.
				if(!wasChanged){ 
					switch(myUnit){
						case "h":
							myTimerObject.SendMessage("hitButton","addHour",SendMessageOptions.DontRequireReceiver);
							break;
						case "m":
							myTimerObject.SendMessage("hitButton","addMinute",SendMessageOptions.DontRequireReceiver);
							break;
						case "s":
							myTimerObject.SendMessage("hitButton","addSecond",SendMessageOptions.DontRequireReceiver);
							break;
						default:
							break;
					}
				}
				isTapped = false;
				wasChanged = false;
			}
		}
	}
	public void changeActive(bool newActive) { isActive = newActive; }
}
