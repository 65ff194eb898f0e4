/*
 * Keeps one music track running across scene loads and lets other code change its pitch. Update
 * plays or stops the track to match publicVars.musicEnabled, using isPlaying to act only on a
 * change, and saves the playback time each frame. OnLevelWasLoaded restores that time after a
 * load. smoothPitch starts a one-second glide that Update advances.
 */
using UnityEngine;

[System.Serializable]
public class Music : MonoBehaviour 
{
	public float currentMusicTime=0.0f;
	
	public AudioSource myAudioSource;
	private bool isPlaying=false;
	public int myLevel=0;
	private bool smoothPitching = false;
	private float targetValue = 1.0f;
	private float startPitchAt;
	private float startPitchValue = 1.0f;
	
	public void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void Update ()
	{
		// set current music time
		currentMusicTime = audio.time;
		
		// start playing music
		if (publicVars.musicEnabled && !isPlaying)
		{
			playMusic();
		}
		
		if (!publicVars.musicEnabled && isPlaying)
		{
			stopMusic();
		}
		
		if (smoothPitching)
		{
			// Lerp clamps its fraction to 0..1, so a glide from 1.0 to 1.5 reads 1.25 half a
			// second in and stays at 1.5 after that. Real time keeps the glide moving while
			// Time.timeScale is changed.
			myAudioSource.pitch = Mathf.Lerp(startPitchValue,targetValue,Time.realtimeSinceStartup-startPitchAt);
			if (Time.realtimeSinceStartup-startPitchAt >1.0f) smoothPitching = false;
		}
	}
	
	public void OnLevelWasLoaded(int lvl)
	{
		myLevel=lvl;
		
		// resume music
		audio.time = currentMusicTime;
		
		// start playing music
		if (publicVars.musicEnabled && !isPlaying)
		{
			playMusic();
		}
		
	}
	
	public void playMusic()
	{
		isPlaying=true;
		if (publicVars.musicEnabled) myAudioSource.Play();
	}
	
	public void stopMusic()
	{
		isPlaying=false;
		myAudioSource.Stop();
	}
	
	public void pitchMusic(float factor)
	{
		myAudioSource.pitch = factor;
	}
	public void smoothPitch(float factor)
	{
		smoothPitching = true;
		targetValue = factor;
		startPitchAt = Time.realtimeSinceStartup;
		startPitchValue = myAudioSource.pitch;
	}
}
