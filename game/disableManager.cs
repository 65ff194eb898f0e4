/*
 * Starts and stops an alarm across several objects: playAlarm shows the disable button and
 * forwards playAlarm to each alarm object, and stopAlarm hides the button, shows a Chartboost
 * interstitial when ads are on and forwards stopAlarm.
 */
using UnityEngine;

public class disableManager : MonoBehaviour {
	public GameObject[] myAlarmGameObjects;
	public GameObject myDisableBtn;
	// Use this for initialization
    public void Start () {
	}
	
	// Update is called once per frame
    public void Update () {
	}

    public void playAlarm(){
        myDisableBtn.SetActive(true);
		foreach(GameObject alarmObject in myAlarmGameObjects)
			alarmObject.SendMessage("playAlarm",null,SendMessageOptions.DontRequireReceiver);
	}
    public void stopAlarm(){
		myDisableBtn.SetActive(false);
		if(publicVars.adsEnabled) chartBoostManager.showChartboostFullscreen();
		foreach(GameObject alarmObject in myAlarmGameObjects)
			alarmObject.SendMessage("stopAlarm",null,SendMessageOptions.DontRequireReceiver);
	}
}
