/*
 * Drives three camera objects by message when an object is selected or released: setTarget and
 * releaseTarget move the X camera by camXOffset around the target's x, and zoomOut brings the Y
 * and Z cameras back. Every path clears publicVars.selectionCamActive, and a camera without the
 * named method is skipped silently.
 */
using UnityEngine;

public class cameraSelectBehaviour : MonoBehaviour {
	
	GameObject myTarget;
	public GameObject myCameraX;
	public GameObject myCameraY;
	public GameObject myCameraZ;
	public float camXOffset;
	
    public void Start () {
	}
	
    public void Update () {
	
	}
	
	public void setTarget(GameObject newGO){
		myTarget = newGO;
		myCameraX.SendMessage("setTargetPos",myTarget.transform.position.x+camXOffset,SendMessageOptions.DontRequireReceiver);
		// The Y camera gets only a bool, true when the target sits above this object.
		myCameraY.SendMessage("setTargetPos",(myTarget.transform.position.y > this.transform.position.y),SendMessageOptions.DontRequireReceiver);
		publicVars.selectionCamActive = false;
	}
	
	/// <summary>
	/// Needs setTarget to have run first, since it reads myTarget's position and then clears it.
	/// </summary>
	public void releaseTarget(){
		myCameraX.SendMessage("setTargetPos",myTarget.transform.position.x-camXOffset,SendMessageOptions.DontRequireReceiver);
		myCameraY.SendMessage("resetTargetPos",null,SendMessageOptions.DontRequireReceiver);
		myCameraZ.SendMessage("exitZDrive",null,SendMessageOptions.DontRequireReceiver);
		myTarget.SendMessage("wasCancelled",null,SendMessageOptions.DontRequireReceiver);
		publicVars.selectionCamActive = false;
		myTarget = null;
	}
	
	/// <summary>
	/// Even IDs send true to the Y camera and odd IDs false, e.g. 4 gives true and 7 gives false.
	/// </summary>
	public void zoomOut(int myID){
		if(myID%2==0) myCameraY.SendMessage("getBackFromZoom",true,SendMessageOptions.DontRequireReceiver);
		else myCameraY.SendMessage("getBackFromZoom",false,SendMessageOptions.DontRequireReceiver);
		myCameraZ.SendMessage("getBackFromZoom",null,SendMessageOptions.DontRequireReceiver);
		publicVars.selectionCamActive = false;
	}
}
