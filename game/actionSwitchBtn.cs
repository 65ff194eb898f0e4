/*
 * Alternates between two actions on successive taps of this object. The first tap sends myAction1
 * with myArgs1 to myInterface1, the next sends myAction2 with myArgs2 to myInterface2, and so on.
 * A tap is a release within 30 pixels of the press whose GUI_CAM raycast hits this object.
 */
using UnityEngine;

[System.Serializable]
public class actionSwitchBtn : MonoBehaviour 
{
	
	private bool mouseDown=false;
	public Camera GUI_CAM;
	public GameObject myInterface1;
	public GameObject myInterface2;
	private Vector2 startMousePos;
	public string myAction1=string.Empty;
	public string myArgs1;
	public string myAction2=string.Empty;
	public string myArgs2;
	/// <summary>
	/// False means the next tap runs the first action.
	/// </summary>
	private bool isActivated=false;
	public bool activateFirst=false;
	
	public void Start() 
	{
		
	}
	
	public void Update()
	{
		
		if (Input.GetMouseButton(0))
		{
			if (!mouseDown)
			{
				mouseDown=true;
				startMousePos = Input.mousePosition;
			}
		}
		else
		{
			
			if (mouseDown)
			{
				mouseDown = false;
				if (Vector2.Distance(startMousePos,Input.mousePosition)<=30.0f)
				{
					Ray ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit = new RaycastHit();
					if (Physics.Raycast(ray, out hit, 100.0f))
	            	{
	                	if (hit.transform.gameObject == gameObject)
						{
							if (!isActivated)
							{
								isActivated=true;
								// activateFirst turns the target on before the message, so it is
								// active when it receives myAction1.
								if (activateFirst)
								{
									if (myInterface1) myInterface1.SetActive(true);
								}
								if (myInterface1) myInterface1.SendMessage(myAction1,myArgs1,SendMessageOptions.DontRequireReceiver);
							} else
							{
								// The flag flips even when the matching interface is unassigned,
								// so the alternation keeps going.
								isActivated=false;
								if (activateFirst)
								{
									if (myInterface2) myInterface2.SetActive(true);
								}
								if (myInterface2) myInterface2.SendMessage(myAction2,myArgs2,SendMessageOptions.DontRequireReceiver);
							}
						}
					}
				}
			}
		}
	}
}
