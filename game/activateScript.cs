/*
 * Shows myInterface when this object is tapped, then sends it activateMe. A tap is a release
 * within 30 pixels of the press whose GUI_CAM raycast hits this object.
 */
using UnityEngine;

[System.Serializable]
public class activateScript : MonoBehaviour 
{
	
	private bool mouseDown=false;
	public Camera GUI_CAM;
	public GameObject myInterface;
	private Vector2 startMousePos;
	public string myAction=string.Empty;
	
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
	                	// Activation comes before the message so the interface is already active
	                	// when activateMe arrives. A missing receiver is not an error because of
	                	// DontRequireReceiver.
	                	if (hit.transform.gameObject == gameObject)
						{
							// activate
							if (myInterface) myInterface.SetActive(true); 
							
							// send message
							if (myInterface) myInterface.SendMessage("activateMe",null,SendMessageOptions.DontRequireReceiver); 
						}
					}
				}
			}
		}
	}
}
