/*
 * Runs one whack round. Start calls startGame, which resets the shared publicVars state, hands
 * every hole the camera, main monster and level through SendMessage, and starts the camera
 * rotation. Update then raises the level over time, ramps the cam_rotate speed and the music pitch
 * toward their targets, redraws the misses labels from publicVars.misses, and starts endGame once
 * misses pass the maximum. All timing uses Time.realtimeSinceStartup, so the length of each pause
 * is measured and added to startTime on resume.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playgroundManager : MonoBehaviour {

	public Camera mainCamera;
	public GameObject[] myHoles;
	public GameObject myMainMonster;
	public GameObject myCamAnimObject;
	public float[] myCamSpeeds;
	public float[] levelTimes;
	public int actLevel;
	private float startTime;
	/// <summary>
	/// Each ramp keeps a start value, a target, a start time and a duration, and Update
	/// interpolates between them while its flag is set.
	/// </summary>
	private float targetSpeed;
	private float startSpeed;
	private float startSpeedTime;
	private float speedDuration;
	private bool isSpeeding;
	/// <summary>
	/// Each level multiplies this by 1.05, so it is also the starting pitch of the next ramp.
	/// </summary>
	private float targetPitch = 1;
	private float startPitch = 1;
	private bool isPitching;
	private float startPitchTime;
	private float pitchDuration;
	private float rampProgress;
	public GameObject myEndScreen;
	public GameObject myPauseScreen;
	public UILabel myMissesPanel;
	public UILabel myMaxMissesPanel;
	public GameObject missesParticle;
	private GameObject myMusicObject;
	/// <summary>
	/// Real time at which the current pause began; 0 means not paused.
	/// </summary>
	private float pauseDiff;
	private int mymisses;
	private int mymaxmisses;
	/// <summary>
	/// Whack count at which a miss was last forgiven, so each multiple of 50 forgives only once.
	/// </summary>
	private int lastMissesRemove;
	private bool blinking;
	public GameObject gameOverObject;
	public AudioClip gameOverSound;
	private float nextAchievement;

	// Use this for initialization
	void Start ()
	{
		myMusicObject = GameObject.Find("gameMusic");
		startGame(publicVars.actStartLevel);
		pauseDiff = 0;
	}

	// Update is called once per frame
	void Update () 
	{
		if (!publicVars.isPaused) {
			if (Time.realtimeSinceStartup > nextAchievement) {
				achievementManager.checkforAchievements ();
				nextAchievement = Time.realtimeSinceStartup + 1.0f;
			}
		}

		//update camera speed
		if (isSpeeding) {
			// Fraction of the ramp that has elapsed. For example, 0.25 s into a 0.5 s ramp gives
			// 0.5, a speed halfway to the target; past 1 the exact target is set and the ramp
			// ends.
			rampProgress = (Time.realtimeSinceStartup - startSpeedTime) / speedDuration;
			if (rampProgress > 1){
				myCamAnimObject.animation["cam_rotate"].speed = targetSpeed;
				isSpeeding = false;
			}else{
				myCamAnimObject.animation["cam_rotate"].speed = Mathf.Lerp(startSpeed, targetSpeed, rampProgress);
			}
		}

		//update music pitch
		if (isPitching) {
			// The ramps run even while paused, so the drop back to pitch 1 that endGame starts
			// still finishes.
			rampProgress = (Time.realtimeSinceStartup - startPitchTime) / pitchDuration;
			if (rampProgress > 1){
				if (myMusicObject){
					myMusicObject.SendMessage("pitchMusic", targetPitch, SendMessageOptions.DontRequireReceiver);
				}
				isPitching = false;
			}else{
				if (myMusicObject){
					myMusicObject.SendMessage("pitchMusic", Mathf.Lerp(startPitch, targetPitch, rampProgress), SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		//update game content
		if (publicVars.isPaused) {
			// Only the first paused frame records the time, so the whole pause is measured.
			if (pauseDiff == 0) {
				pauseDiff = Time.realtimeSinceStartup;
			}
		} else {

			//calculate paused time
			if (pauseDiff != 0) {
				// A 4 s pause moves startTime 4 s later, so the level timer does not count the
				// pause.
				startTime += (Time.realtimeSinceStartup - pauseDiff);
				pauseDiff = 0;
			}

			//update max misses panel
			if ((mymisses != publicVars.misses) && (publicVars.misses <= publicVars.myMaxMisses)){
				myMissesPanel.text = string.Empty;
				mymisses = publicVars.misses;
				while (myMissesPanel.text.Length < (publicVars.myMaxMisses - publicVars.misses)){
					myMissesPanel.text += "x";
				}
				if (missesParticle){
					Instantiate(missesParticle, myMissesPanel.transform.position, missesParticle.transform.rotation);
				}
			}
			if (mymaxmisses != publicVars.myMaxMisses){
				mymaxmisses = 0;
				myMaxMissesPanel.text = string.Empty;
				mymaxmisses = 0;
				while (mymaxmisses < publicVars.myMaxMisses){
					myMaxMissesPanel.text += "x";
					mymaxmisses++;
				}
			}

			//remove misses every x points
			if ((publicVars.whacks % 50 == 0) && (lastMissesRemove != publicVars.whacks)){
				lastMissesRemove = publicVars.whacks;
				publicVars.misses--;
				if (publicVars.misses < 0){
					publicVars.misses = 0;
				}
				blinking = false;
			}

			//blink max misses panel
			if ((publicVars.misses == publicVars.myMaxMisses) && (!blinking)){
				blinking = true;
				StartCoroutine(blink());
			}

			//end the game if player has no more misses
			if (publicVars.misses > publicVars.myMaxMisses){
				// endGame sets isPaused before its first yield, so this block is skipped on later
				// paused frames.
				StartCoroutine(endGame());
			}

			//level based spawns
			if (actLevel < 9){
				if (Time.realtimeSinceStartup > (startTime + levelTimes[actLevel])){
					actLevel++;
					foreach(GameObject aHole in myHoles){
						aHole.SendMessage("setLevel", actLevel, SendMessageOptions.DontRequireReceiver);
					}
					isSpeeding = true;
					startSpeed = myCamAnimObject.animation["cam_rotate"].speed;
					targetSpeed = myCamSpeeds[actLevel];
					// Speed and pitch ramp over half the new level's time; for example, 15 s when
					// its levelTimes entry is 30.
					speedDuration = 0.5f * levelTimes[actLevel];
					startSpeedTime = Time.realtimeSinceStartup;
					isPitching = true;
					startPitch = targetPitch;
					targetPitch = startPitch * 1.05f;
					pitchDuration =  0.5f * levelTimes[actLevel];
					startPitchTime = Time.realtimeSinceStartup;
					startTime = Time.realtimeSinceStartup;
					pauseDiff = 0;
				}
			}else{
				// After level 9 the level rises every 5 s; pauseDiff is already back to 0 here,
				// since resuming resets it earlier in this frame.
				if (Time.realtimeSinceStartup > (startTime + 5 + pauseDiff)){
					actLevel++;
					startTime = Time.realtimeSinceStartup;
					isSpeeding = true;
					startSpeed = myCamAnimObject.animation["cam_rotate"].speed;
					// Each bound is scaled by its own random fraction, so the target lies between
					// -actLevel and actLevel and can reverse the rotation.
					targetSpeed = Random.Range(Random.Range(0.0f, 1.0f) * -actLevel, Random.Range(0.0f, 1.0f) * actLevel);
					speedDuration =  2.5f;
					startSpeedTime = Time.realtimeSinceStartup;
					isPitching = true;
					startPitch = targetPitch;
					targetPitch = startPitch * 1.05f;
					pitchDuration =  2.5f;
					startPitchTime = Time.realtimeSinceStartup;
					pauseDiff = 0;
				}
			}
		}
	}

	public IEnumerator endGame ()
	{
		publicVars.endGame();
		bannerAdManager.allowBanners = true;
		if (publicVars.soundEnabled && gameOverSound){ 
			AudioSource.PlayClipAtPoint(gameOverSound, transform.position);
		}
		if (gameOverObject){
			gameOverObject.SetActive(true);
			gameOverObject.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
		}
		// whackHole.whackExplosion sets misses to myMaxMisses + 10 and plays its own death
		// animation, so this animation plays only for a loss by misses.
		if (publicVars.misses < (publicVars.myMaxMisses + 10)){
			myMainMonster.SendMessage("dieAnimMisses", null, SendMessageOptions.DontRequireReceiver);
		}
		publicVars.isPaused = true;
		isPitching = true;
		startPitch = targetPitch;
		targetPitch = 1;
		// Pitch returns to 1 over 3 s.
		pitchDuration = 3.0f;
		startPitchTime = Time.realtimeSinceStartup;
		yield return new WaitForSeconds (1);
		if (myEndScreen){
			myEndScreen.SetActive(true);
			myEndScreen.SendMessage("playerLost", null, SendMessageOptions.DontRequireReceiver);
		}
		myMaxMissesPanel.text = string.Empty;
		myMissesPanel.text = string.Empty;
	}

	/// <summary>
	/// Hides the max-misses label for 0.25 s, restores it, and waits another 0.25 s before allowing
	/// the next blink.
	/// </summary>
	public IEnumerator blink ()
	{
		string oldText = myMaxMissesPanel.text;
		myMaxMissesPanel.text = string.Empty;
		yield return new WaitForSeconds (0.25f);
		myMaxMissesPanel.text = oldText;
		yield return new WaitForSeconds (0.25f);
		blinking = false;
	}

	public void setNewHighscore ()
	{
		if (myMainMonster){
			myMainMonster.SendMessage("newHighscore", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void setLevel (int newLevel)
	{
		actLevel = newLevel;
	}

	public void startGame (int theLevel)
	{
		publicVars.newGame();
		bannerAdManager.allowBanners = false;
		lastMissesRemove = 0;
		mymisses = 0;
		mymaxmisses = 0;
		blinking = false;
		myMissesPanel.text = string.Empty;
		myMaxMissesPanel.text = string.Empty;
		// No miss has happened yet, so both labels get one x per allowed miss.
		while (myMaxMissesPanel.text.Length < publicVars.myMaxMisses){
			myMissesPanel.text += "x";
			myMaxMissesPanel.text += "x";
		}
		startTime = Time.realtimeSinceStartup;
		actLevel = theLevel;
		if (myMainMonster){
			myMainMonster.SendMessage("setCamera", mainCamera.gameObject, SendMessageOptions.DontRequireReceiver);
		}
		// The holes get the camera, monster and level before initMe, so they start clean at the
		// start level.
		foreach(GameObject aHole in myHoles){
			aHole.SendMessage("setCamera", mainCamera, SendMessageOptions.DontRequireReceiver);
			aHole.SendMessage("setMainMonster", myMainMonster, SendMessageOptions.DontRequireReceiver);			
			aHole.SendMessage("setLevel", actLevel, SendMessageOptions.DontRequireReceiver);
			aHole.SendMessage("initMe", null, SendMessageOptions.DontRequireReceiver);
		}
		// The start level's speed is set directly, without a ramp.
		myCamAnimObject.animation["cam_rotate"].speed = myCamSpeeds[actLevel];
		myCamAnimObject.animation.Play();
		PlayerPrefs.SetInt("timesPlayed", (PlayerPrefs.GetInt("timesPlayed", 0) + 1));
		achievementManager.checkforTimesPlayed();
		pauseDiff = 0;
		if (myMusicObject){
			myMusicObject.SendMessage("pitchMusic", 1.0f, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void smoothPitch (string newVal)
	{
		if (myMusicObject){
			// Music.smoothPitch takes a float, so the value is parsed as one; a non-number throws.
			myMusicObject.SendMessage("smoothPitch", float.Parse(newVal, System.Globalization.CultureInfo.InvariantCulture), SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Shows the pause screen when the app is paused, unless the game is already paused, as it is
	/// after endGame.
	/// </summary>
	public void OnApplicationPause(bool isPaused)
	{
		if (isPaused){
			if (myPauseScreen && !publicVars.isPaused){
				myPauseScreen.SetActive(true);
				myPauseScreen.SendMessage("activateMe", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
