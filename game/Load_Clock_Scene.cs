/*
 * Loads the scene at build index 2 when this object is tapped. A tap means the pointer moved at
 * most 30 pixels between press and release, and a GUI_CAM raycast of up to 100 units hits this
 * object.
 */
using UnityEngine;

[System.Serializable]
public class Load_Clock_Scene : MonoBehaviour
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
	                	if (hit.transform.gameObject == gameObject)
						{
							// The target is a build index, not a scene name, so changing the scene
							// order in the build changes which scene opens.
							Application.LoadLevel(2);
						}
					}
				}
			}
		}
	}
}
