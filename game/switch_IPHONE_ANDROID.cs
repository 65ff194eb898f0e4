using UnityEngine;

[System.Serializable]
public class switch_IPHONE_ANDROID : MonoBehaviour
{
	public GameObject[] myANDROID_CONTENT;
	
	public GameObject[] myIPHONE_CONTENT;
	
	/// <summary>
	/// Android content is always enabled and iPhone content disabled. Nothing here checks the
	/// running platform.
	/// </summary>
	public virtual void  Start()
	{
		GameObject dum = null;
		foreach(GameObject dum_loopVar in myANDROID_CONTENT) {
			dum = dum_loopVar;
			dum.gameObject.SetActive(true);
		}
		foreach(GameObject dum_loopVar in myIPHONE_CONTENT) {
			dum = dum_loopVar;
			dum.gameObject.SetActive(false);
		}
	}
	
	public virtual void  Update()
	{
	
	}
}
