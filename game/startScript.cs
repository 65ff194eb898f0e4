/*
 * Calls publicVars.initGame on Awake and each time the app resumes from pause, and quits the app
 * when Escape is released twice within one second of real time.
 */
using UnityEngine;

[System.Serializable]
public class startScript : MonoBehaviour
{
	public virtual void  Awake()
	{
		reInit();
	}
	
	public virtual void  reInit()
	{
		publicVars.initGame();
	}
	
	public virtual void  OnApplicationQuit()
	{

	}
	
	public virtual void  OnApplicationPause(bool isPaused)
	{
		if (!isPaused) {
			reInit();
		}
	}
	
	private float lastQuitPress;
	
	public virtual void  Start()
	{

	}
	
	public virtual void  Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (Time.realtimeSinceStartup < lastQuitPress + 1) {
				Application.Quit();
			}
			lastQuitPress = Time.realtimeSinceStartup;
		}
	}
}
