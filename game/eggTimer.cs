/*
 * Countdown timer in real time: endTime is the realtimeSinceStartup moment it rings, and a
 * horizontal drag anywhere on screen or a hitButton step sets duration and recomputes endTime from
 * now. While active it shows the time left as h:mm:ss and, at endTime, plays the sound and
 * animation and stops. While inactive it keeps pushing endTime forward so the time left holds.
 */
using UnityEngine;

public class eggTimer : MonoBehaviour {
	public float endTime = 0; //startAfterEndTime
	
	public bool isActive = false;
	private Vector2 startPoint;
	private bool isPressed = false;
	bool firstPress = false;
	public AudioClip mySound;
	public UILabel myLabel;
	
	public AnimationClip myAnimation;
	/// <summary>
	/// Seconds set by drags or steps; it does not shrink as time passes.
	/// </summary>
	private float duration = 1;

	public int hours;
	public int minutes;
	public int seconds;
	public string niceTime;
	
    public void Start () {
	}
	
    public void Update () {
		if(isActive){
		
			// On finishing, duration drops to 0 and endTime to now, so the display reads 0:00:00.
			if(Time.realtimeSinceStartup >= endTime){ if(publicVars.soundEnabled) AudioSource.PlayClipAtPoint(mySound, Camera.main.transform.position);
				duration = 0;
				endTime = Time.realtimeSinceStartup;
				animation.CrossFadeQueued(myAnimation.name,0.5f,QueueMode.PlayNow);
				isActive = false;
			}
			
			// Example: 3725.4 seconds left rounds to 3725, giving 1 hour, 62 % 60 = 2 minutes and
			// 5 seconds, shown as "1:02:05".
			hours = Mathf.FloorToInt(Mathf.Round(endTime - Time.realtimeSinceStartup) / 3600);
			minutes = Mathf.FloorToInt(Mathf.Round(endTime - Time.realtimeSinceStartup) / 60) % 60;
			seconds = Mathf.FloorToInt(Mathf.Round(endTime - Time.realtimeSinceStartup) % 60);
			
			niceTime = string.Format ("{0:0}:{1:00}:{2:00}",hours,minutes,seconds);
		
			if(myLabel){
				myLabel.text = niceTime;
			}
			
		} else{
			// Adding each frame's deltaTime to endTime keeps the time left about constant while
			// paused.
			endTime+=Time.deltaTime;
			
			hours = Mathf.FloorToInt(Mathf.Round(endTime - Time.realtimeSinceStartup) / 3600);
			minutes = Mathf.FloorToInt(Mathf.Round(endTime - Time.realtimeSinceStartup) / 60) % 60;
			seconds = Mathf.FloorToInt(Mathf.Round(endTime - Time.realtimeSinceStartup) % 60);
			
			niceTime = string.Format ("{0:0}:{1:00}:{2:00}",hours,minutes,seconds);
			if(myLabel) myLabel.text = niceTime;
		}
		
		// Any press on the screen counts, with no raycast, whether or not the timer is running.
		if(Input.GetMouseButton(0))
			isPressed = true;
		else if(isPressed){ isPressed = false; firstPress = false; }
		
		if(isPressed){
			if(!firstPress){
				startPoint = Input.mousePosition;
				firstPress = true;
				// A new press lifts duration to at least 1 s, so after the timer finishes a drag
				// starts from 1 s.
				if(duration < 1)
				duration = 1;
			}
			
			// The further the pointer is from where the press began, the faster duration changes:
			// ×0.1 up to 50 pixels, then ×0.5, ×1, ×10, and ×100 past 200. Example: 120 pixels
			// right at 60 frames per second adds 1/60 × 1 × 120 = 2 seconds a frame.
			float mul = 0.1f;
			if(Vector2.Distance(startPoint,Input.mousePosition) > 50) 	mul = 0.5f;
			if(Vector2.Distance(startPoint,Input.mousePosition) > 100) 	mul = 1f;
			if(Vector2.Distance(startPoint,Input.mousePosition) > 150) 	mul = 10f;
			if(Vector2.Distance(startPoint,Input.mousePosition) > 200) 	mul = 100f;
			
			// Dragging right caps duration at 24 hours; dragging left floors it at 0.
			if(startPoint.x < Input.mousePosition.x){
				duration += Time.deltaTime * mul * (Input.mousePosition.x - startPoint.x);
				if(duration > 24*3600)
				duration = (24*3600);
			}
			else{ duration += Time.deltaTime * mul * (Input.mousePosition.x - startPoint.x); if(duration < 0) duration = 0; }
			
			endTime = Time.realtimeSinceStartup + duration;
			
			endTime = Mathf.Floor(endTime);
		}
	}
	
	public void startTimer() { isActive = true; }
	
	public void switchTimer() { isActive = !isActive;  }
	
	/// <summary>
	/// Adds to duration and counts the new length from now, with no clamp: a 30 second duration
	/// after subMinute becomes -30, which an active timer reaches on the next frame.
	/// </summary>
	public void addTime(float howMuch){
			duration += howMuch;
			endTime = Time.realtimeSinceStartup + duration;
			
			endTime = Mathf.Floor(endTime);
	}
	
	/// <summary>
	/// changeClockScript's steps: one hour, minute or second up or down.
	/// </summary>
	public void hitButton(string which){
		switch(which){
			case "addHour": addTime(3600); break;
			case "subHour": addTime(-3600); break;
			case "addMinute": addTime(60); break;
			case "subMinute": addTime(-60); break;
			case "addSecond": addTime(1); break;
			case "subSecond": addTime(-1); break;
		}
	}
}
