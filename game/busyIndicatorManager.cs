/*
 * Shows a success or failure panel for 1.5 seconds: each coroutine activates its panel and sends
 * it blendIn, waits, then sends blendOut to the panel and to this object itself.
 */
using UnityEngine;
using System.Collections;

public class busyIndicatorManager : MonoBehaviour {
	public GameObject mySuccessPanel;
	public GameObject myFailPanel;
	
    public void Start () {
	}
	
    public void Update () {
	}
	
	public IEnumerator Success(){
		mySuccessPanel.SetActive(true);
		mySuccessPanel.SendMessage("blendIn");
		yield return new WaitForSeconds(1.5f);
		mySuccessPanel.SendMessage("blendOut");
		// Sent without DontRequireReceiver, so Unity logs an error if nothing on this object has a
		// blendOut method.
		gameObject.SendMessage("blendOut");
	}
	
	public IEnumerator Fail(){
		myFailPanel.SetActive(true);
		myFailPanel.SendMessage("blendIn");
		yield return new WaitForSeconds(1.5f);
		myFailPanel.SendMessage("blendOut");
		gameObject.SendMessage("blendOut");
	}
}
