/*
 * Turns taps on this object into a switchTimer message for myTommy. A press and release of the
 * left button that moved no more than 30 pixels counts as a tap, and a raycast from GUI_CAM within
 * 100 units confirms that this object was hit.
 */
using System;
using UnityEngine;

[Serializable]
public class pauseBtn : MonoBehaviour
{
	private bool mouseDown;

	private Vector2 startMousePos;

	public Camera GUI_CAM;

	public GameObject myTommy;
	
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.GetMouseButton(0))
		{
			if (!mouseDown)
			{
				mouseDown = true;
				startMousePos = Input.mousePosition;
			}
		}
		else
		{
			if (!mouseDown)
			{
				return;
			}
			mouseDown = false;
			if (Vector2.Distance(startMousePos, Input.mousePosition) > 30f)
			{
				return;
			}
			Ray ray = GUI_CAM.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 100f) && hit.transform.gameObject == gameObject)
			{
				if (myTommy)
				{
					myTommy.SendMessage("switchTimer", null, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
