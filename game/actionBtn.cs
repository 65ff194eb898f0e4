using UnityEngine;

/// <summary>
/// General touch button: on press and/or release over this object it sends myAction with myArgs to
/// myInterface and plays myPlaySound.
/// </summary>
[System.Serializable]
public class actionBtn : MonoBehaviour 
{
	
	private bool mouseDown=false;
	public Camera GUI_CAM;
	public GameObject myInterface;
	private Vector2 startMousePos;
	public string myAction=string.Empty;
	public string myArgs;
	public bool activateFirst=false;
	public float blockFor=0.0f;
	private float mouseDownAt=0.0f;
	public bool RecognizeMouseUp=true;
	public bool RecognizeMouseDown=false;
	public bool RecognizeMouseMove=true;
	public float maxMouseMoveDistance=30.0f;
	public float ignoreTimeAfterPause=0.0f;
	private float myTime=0.0f;
	public bool pauseEnabled=false;
	
	public float ignoreInputInSeconds;
	private float isBlockingFor;
	
	public AudioClip myPlaySound;
	public object ray;
	public RaycastHit hit;
	
	public string globalInterfaceName;
	
	// only recognize the mouseup event, after mousedown for that game object
	public bool checkForDownFirst=false;
	private bool wasCheckedForDown=false;
	
	// call of gui stuff fails? add to script with "isGUI"
	// call of in game stuff fails? add to script with "isGAME"
	public bool isGUI=false;
	public bool isGAME=false;
	
	public void Start () 
	{
		// Looks the interface up by name only when none is assigned in the inspector.
		if (globalInterfaceName.Length>0 && !(myInterface) && GameObject.Find(globalInterfaceName)) myInterface = GameObject.Find(globalInterfaceName);
		// All input is ignored for ignoreInputInSeconds real-time seconds after Start.
		isBlockingFor = ignoreInputInSeconds+Time.realtimeSinceStartup;
	}
	
	public void Update()
	{
		// guicallback / inputCallback cloak
		if (isGUI && publicVars.guiDisabled) return;
		if (isGAME && publicVars.gameDisabled) return;
		
		// if paused... always set my timer ahead to avoid the need of unpausing with a button...
		if (pauseEnabled && publicVars.isPaused) 
		{
			// Pushing myTime ahead on every paused frame means input resumes only
			// ignoreTimeAfterPause seconds after unpausing; clearing mouseDown drops a press begun
			// during the pause.
			myTime = Time.realtimeSinceStartup+ignoreTimeAfterPause;
			mouseDown= false;
			return;
		}
		
		// ignore input for a few frames
		if (Time.realtimeSinceStartup<isBlockingFor) return;
		// after pausing, only after some seconds recognize input (allows a fast pause-resume scenario
		if (Time.realtimeSinceStartup<myTime) return;
		// After a trigger, further input is blocked for blockFor seconds.
		if (Time.realtimeSinceStartup<(mouseDownAt+blockFor)) return;
		
		if (Input.GetMouseButton(0))
		{
			if (!mouseDown)
			{
				mouseDown=true;
				startMousePos = Input.mousePosition;
				
				// check if we are pressing the button - so that we can make sure that the mouseup event is really from this game object as well
				if (checkForDownFirst)
				{
					// Records whether the press began on this object; with checkForDownFirst set,
					// the release acts only if it did.
					wasCheckedForDown = false;
					ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast((Ray)ray, out hit, 100.0f))
					{
						if (hit.transform.gameObject == gameObject)
						{
							wasCheckedForDown = true;
						}
					}
				}
				
				if (RecognizeMouseDown)
				{
					ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast((Ray)ray, out hit, 100.0f))
					{
						if (hit.transform.gameObject == gameObject)
						{
							if (activateFirst)
							{
								if (myInterface) myInterface.SetActive(true);
							}
							
							if (myInterface) myInterface.SendMessage(myAction,myArgs,SendMessageOptions.DontRequireReceiver);
							mouseDownAt = Time.realtimeSinceStartup;
							
							// play sound
							if (publicVars.soundEnabled && myPlaySound) AudioSource.PlayClipAtPoint(myPlaySound, gameObject.transform.position);
							
							// Clearing the flag stops the matching release from firing again when
							// checkForDownFirst is set; with it off, the release can trigger a
							// second time unless blockFor covers it.
							wasCheckedForDown=false;
						}
					}
				}
			}
		}
		else
		{
			
			if (mouseDown)
			{
				mouseDown = false;
				// A drag longer than maxMouseMoveDistance pixels cancels the release action.
				if (RecognizeMouseMove && Vector2.Distance(startMousePos,Input.mousePosition)>maxMouseMoveDistance) 
				{
					return;
				}
				
				if (RecognizeMouseUp)
				{
					ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast((Ray)ray, out hit, 100.0f))
					{
						if (hit.transform.gameObject == gameObject)
						{
							
							if (wasCheckedForDown || !checkForDownFirst)
							{
								if (activateFirst)
								{
									if (myInterface) myInterface.SetActive(true);
								}
								
								if (myInterface) myInterface.SendMessage(myAction,myArgs,SendMessageOptions.DontRequireReceiver);
								mouseDownAt = Time.realtimeSinceStartup;
								
								// play sound
								if (publicVars.soundEnabled && myPlaySound) AudioSource.PlayClipAtPoint(myPlaySound, gameObject.transform.position);
							}
							
							// Cleared on any release over this object, so an earlier press does
							// not carry over.
							wasCheckedForDown=false;
						}
					}
				}
			}
		}
	}
		
	public virtual void setCamera (Camera newCam)
	{
		// Only fills an unassigned camera; a camera set in the inspector is kept.
		if (!GUI_CAM) GUI_CAM = newCam;
	}
}
