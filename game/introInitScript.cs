/*
 * Stops the device screen from dimming or sleeping once this object starts.
 */
using UnityEngine;

public class introInitScript : MonoBehaviour {
    public void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public void Update () {
	}
}
