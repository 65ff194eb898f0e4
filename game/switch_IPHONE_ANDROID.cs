/*
 * At start, activates every object in myANDROID_CONTENT and deactivates every object in
 * myIPHONE_CONTENT, without checking the platform.
 */
using UnityEngine;

[System.Serializable]
public class switch_IPHONE_ANDROID : MonoBehaviour
{
	public GameObject[] myANDROID_CONTENT;
	
	public GameObject[] myIPHONE_CONTENT;
	
	public virtual void  Start()
	{
		foreach(GameObject content in myANDROID_CONTENT) {
			content.SetActive(true);
		}
		foreach(GameObject content in myIPHONE_CONTENT) {
			content.SetActive(false);
		}
	}
	
	public virtual void  Update()
	{
	
	}
}
