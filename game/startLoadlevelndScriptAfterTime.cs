/*
 * Waits delayTimeInSeconds and then sends functionCall with myArgs to myInterface. If whichLevel
 * is set, it then waits delayAfterBlend, stores myActLevel as publicVars.previousScene when that
 * is set, and loads whichLevel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class startLoadlevelndScriptAfterTime : MonoBehaviour
{
	public float delayTimeInSeconds;
	
	public float delayAfterBlend;
	
	public GameObject myInterface;
	
	public string functionCall;
	
	public string myArgs;
	
	public string whichLevel;
	
	public string myActLevel;
	
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(delayTimeInSeconds);
		// Without myInterface, neither the message nor the level load happens.
		if (myInterface) {
			myInterface.SendMessage(functionCall, myArgs, SendMessageOptions.DontRequireReceiver);
			if (!string.IsNullOrEmpty(whichLevel)) {
				yield return new WaitForSeconds(delayAfterBlend);
				if (!string.IsNullOrEmpty(myActLevel)) publicVars.previousScene = myActLevel;
				Application.LoadLevel(whichLevel);
			}
		}
	}
	
	public virtual void  Update()
	{

	}
}
