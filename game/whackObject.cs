/*
 * Drives the whack game's pop-up objects and its pause, end-of-round summary and zoom overlays,
 * all coordinated through the shared static publicVars.isPaused flag. A whackObject plays randomly
 * chosen appear effects, then ends through clearMe, objectDisappear or objectWhack; only the first
 * of these takes effect, and each destroys the object a second later. The pause and summary
 * managers show themselves by sending blendIn, and hide by sending blendOut, to their own object
 * and an optional background. They restart play by sending startGame to the playground. The
 * summary manager stores best and total points in PlayerPrefs and counts its labels up frame by
 * frame while paused, and the zoom behaviour animates whenever isPaused changes.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class whackObject : MonoBehaviour
{
	/// <summary>
	/// Local position the object is snapped to when objectAppear starts.
	/// </summary>
	public Vector3 startOffset;

	public MonoBehaviour[] objectAppearScript;

	public AnimationClip[] objectAppearAnim;

	public AudioClip[] objectAppearSound;

	public GameObject[] objectAppearParticles;

	public MonoBehaviour[] objectDisappearScript;

	public AnimationClip[] objectDisappearAnim;

	public AudioClip[] objectDisappearSound;

	public GameObject[] objectDisappearParticles;

	public MonoBehaviour[] whackScript;

	public AnimationClip[] whackAnim;

	public AudioClip[] whackSound;

	public GameObject[] whackParticles;

	public GameObject[] whackParticles2;

	public AnimationClip[] idleAnim;

	public AudioSource myAudioSource;

	/// <summary>
	/// Set by whichever of clearMe, objectDisappear or objectWhack runs first; later calls to any
	/// of them return at once, so effects and the delayed Destroy happen only once.
	/// </summary>
	private bool isWhacked;

	/// <summary>
	/// Holds the most recently picked particle index; each spawn overwrites it between the pick and
	/// the Instantiate.
	/// </summary>
	private int particleIndex;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Coroutine, so it must be started with StartCoroutine. Every effect array is optional, and
	/// for each non-empty one a single element is picked at random; Random.Range with int arguments
	/// excludes the upper bound, so the index stays in range.
	/// </summary>
	public virtual IEnumerator objectAppear()
	{
		this.transform.localPosition = this.startOffset;
		// Scripts, animation, sound and particles all begin only after this short wait that
		// follows the position reset.
		yield return new WaitForSeconds(0.01f);
		for (int i = 0; i < this.objectAppearScript.Length; i++)
		{
			this.objectAppearScript[i].enabled = true;
		}
		if (this.objectAppearAnim.Length > 0)
		{
			// PlayNow starts the appear clip immediately; the idle clip below uses CompleteOthers,
			// so it is queued to start after the appear clip finishes.
			this.animation.CrossFadeQueued(this.objectAppearAnim[UnityEngine.Random.Range(0, this.objectAppearAnim.Length)].name, 0.1f, QueueMode.PlayNow);
		}
		if (this.idleAnim.Length > 0)
		{
			this.animation.CrossFadeQueued(this.idleAnim[UnityEngine.Random.Range(0, this.idleAnim.Length)].name, 0.1f, QueueMode.CompleteOthers);
		}
		if (this.objectAppearSound.Length > 0)
		{
			// Appear sounds get a pitch between 0.9 and 2, while the disappear and whack sounds
			// use 0.5 to 2; the pitch is set even when sound is disabled.
			this.myAudioSource.pitch = UnityEngine.Random.Range(0.9f, 2f);
			if (publicVars.soundEnabled)
			{
				this.myAudioSource.PlayOneShot(this.objectAppearSound[UnityEngine.Random.Range(0, this.objectAppearSound.Length)], 1f);
			}
		}
		if (this.objectAppearParticles.Length > 0)
		{
			this.particleIndex = UnityEngine.Random.Range(0, this.objectAppearParticles.Length);
			// Appear particles take this object's rotation, whereas the disappear and whack
			// particles below keep the prefab's own rotation.
			UnityEngine.Object.Instantiate(this.objectAppearParticles[this.particleIndex], this.transform.position, this.transform.rotation);
		}
	}

	/// <summary>
	/// Quiet removal: it plays a disappear animation and enables the disappear scripts but, unlike
	/// objectDisappear, plays no sound and spawns no particles.
	/// </summary>
	public virtual void clearMe()
	{
		if (this.isWhacked)
		{
			return;
		}
		this.isWhacked = true;
		if (this.objectDisappearAnim.Length > 0)
		{
			this.animation.Play(this.objectDisappearAnim[UnityEngine.Random.Range(0, this.objectDisappearAnim.Length)].name);
		}
		for (int i = 0; i < this.objectDisappearScript.Length; i++)
		{
			this.objectDisappearScript[i].enabled = true;
		}
		// The one-second delay lets the animation and the enabled scripts run before the object is
		// removed.
		UnityEngine.Object.Destroy(this.gameObject, 1f);
	}

	public virtual void objectDisappear()
	{
		if (this.isWhacked)
		{
			return;
		}
		this.isWhacked = true;
		for (int i = 0; i < this.objectDisappearScript.Length; i++)
		{
			this.objectDisappearScript[i].enabled = true;
		}
		if (this.objectDisappearAnim.Length > 0)
		{
			this.animation.CrossFadeQueued(this.objectDisappearAnim[UnityEngine.Random.Range(0, this.objectDisappearAnim.Length)].name, 0.1f, QueueMode.PlayNow);
		}
		if (this.objectDisappearSound.Length > 0)
		{
			this.myAudioSource.pitch = UnityEngine.Random.Range(0.5f, 2f);
			if (publicVars.soundEnabled)
			{
				this.myAudioSource.PlayOneShot(this.objectDisappearSound[UnityEngine.Random.Range(0, this.objectDisappearSound.Length)], 1f);
			}
		}
		if (this.objectDisappearParticles.Length > 0)
		{
			this.particleIndex = UnityEngine.Random.Range(0, this.objectDisappearParticles.Length);
			UnityEngine.Object.Instantiate(this.objectDisappearParticles[this.particleIndex], this.transform.position, this.objectDisappearParticles[this.particleIndex].transform.rotation);
		}
		UnityEngine.Object.Destroy(this.gameObject, 1f);
	}

	/// <summary>
	/// Like objectDisappear but uses the whack arrays, and it can spawn two particle effects, one
	/// each from whackParticles and whackParticles2, picked independently.
	/// </summary>
	public virtual void objectWhack()
	{
		if (this.isWhacked)
		{
			return;
		}
		this.isWhacked = true;
		for (int i = 0; i < this.whackScript.Length; i++)
		{
			this.whackScript[i].enabled = true;
		}
		if (this.whackAnim.Length > 0)
		{
			this.animation.CrossFadeQueued(this.whackAnim[UnityEngine.Random.Range(0, this.whackAnim.Length)].name, 0.1f, QueueMode.PlayNow);
		}
		if (this.whackSound.Length > 0)
		{
			this.myAudioSource.pitch = UnityEngine.Random.Range(0.5f, 2f);
			if (publicVars.soundEnabled)
			{
				this.myAudioSource.PlayOneShot(this.whackSound[UnityEngine.Random.Range(0, this.whackSound.Length)], 1f);
			}
		}
		if (this.whackParticles.Length > 0)
		{
			this.particleIndex = UnityEngine.Random.Range(0, this.whackParticles.Length);
			UnityEngine.Object.Instantiate(this.whackParticles[this.particleIndex], this.transform.position, this.whackParticles[this.particleIndex].transform.rotation);
		}
		if (this.whackParticles2.Length > 0)
		{
			this.particleIndex = UnityEngine.Random.Range(0, this.whackParticles2.Length);
			UnityEngine.Object.Instantiate(this.whackParticles2[this.particleIndex], this.transform.position, this.whackParticles2[this.particleIndex].transform.rotation);
		}
		UnityEngine.Object.Destroy(this.gameObject, 1f);
	}
}

/// <summary>
/// Pause overlay whose shown state is publicVars.isPaused; banner ads are allowed while it is shown
/// and disallowed when it hides.
/// </summary>
[Serializable]
public class whackPauseManager : MonoBehaviour
{
	public GameObject myBG;

	/// <summary>
	/// Seconds during which switchPause ignores calls, counted from Start and from each accepted
	/// toggle; defaults to 1.
	/// </summary>
	public float myIgnoreDelay;

	public GameObject playground;

	private float ignoreTime;

	public whackPauseManager()
	{
		this.myIgnoreDelay = 1f;
	}

	public virtual void Start()
	{
		publicVars.isPaused = true;
		// realtimeSinceStartup ignores Time.timeScale, so this window still elapses when scaled
		// time is stopped.
		this.ignoreTime = Time.realtimeSinceStartup + this.myIgnoreDelay;
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Debounced toggle: with myIgnoreDelay 1, a second call 0.4 seconds after an accepted one
	/// returns without effect. When not paused it shows the overlay through activateMe, and when
	/// paused it hides it through disableMe.
	/// </summary>
	public virtual void switchPause()
	{
		if (Time.realtimeSinceStartup < this.ignoreTime)
		{
			return;
		}
		if (!publicVars.isPaused)
		{
			bannerAdManager.allowBanners = true;
			this.activateMe();
		}
		else
		{
			bannerAdManager.allowBanners = false;
			this.disableMe();
		}
		this.ignoreTime = Time.realtimeSinceStartup + this.myIgnoreDelay;
	}

	public virtual void activateMe()
	{
		if (publicVars.isPaused)
		{
			return;
		}
		bannerAdManager.allowBanners = true;
		// DontRequireReceiver means no error is raised if nothing on the object handles blendIn.
		this.gameObject.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
		if (this.myBG)
		{
			this.myBG.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
		}
		publicVars.isPaused = true;
	}

	public virtual void disableMe()
	{
		if (!publicVars.isPaused)
		{
			return;
		}
		bannerAdManager.allowBanners = false;
		this.gameObject.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
		if (this.myBG)
		{
			this.myBG.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
		}
		// The object is deactivated right after blendOut is sent, and isPaused is cleared last.
		this.gameObject.SetActive(false);
		publicVars.isPaused = false;
	}

	/// <summary>
	/// Forces isPaused false even when disableMe returned early, then resets the start level to 0
	/// and passes it to startGame on the playground.
	/// </summary>
	public virtual void replayScene()
	{
		this.disableMe();
		publicVars.isPaused = false;
		publicVars.actStartLevel = 0;
		this.playground.SendMessage("startGame", publicVars.actStartLevel, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// End-of-round screen: playerLost shows it through activateMe, Update counts its labels up, and
/// disableMe or replayScene hides it.
/// </summary>
[Serializable]
public class whackSummaryManager : MonoBehaviour
{
	public GameObject myBG;

	public GameObject playground;

	public GameObject gamecenterBtn;

	public GameObject swarmBtn;

	public GameObject gamecenterAchievementBtn;

	public GameObject swarmAchievementBtn;

	public UILabel highscoreLabel;

	public UILabel totalScoreLabel;

	public UILabel scoreLabel;

	public GameObject newHighscoreGO;

	public GameObject highscoreStarsParticles;

	public AudioClip highscoreSound;

	public GameObject myBlender;

	private int targetHighScore;

	private int targetScore;

	private int targetTotalScore;

	/// <summary>
	/// False while the round score counts up and true once it has finished, which lets the total
	/// score start counting.
	/// </summary>
	private bool downCounting;

	/// <summary>
	/// Real-time moment after which the total may count, set half a second after the round score
	/// finishes.
	/// </summary>
	private float totalCountStart;

	/// <summary>
	/// Set by activateMe after its final one-second wait; it enables the round-score count-up.
	/// </summary>
	private bool counting;

	private bool newHighscoreShown;

	private bool willAdvert;

	public GameObject myToolTipPanel;

	public virtual void Start()
	{
		// Hides all four leaderboard and achievement buttons, then shows swarmBtn and
		// swarmAchievementBtn again, leaving only those two active.
		if (this.gamecenterBtn)
		{
			this.gamecenterBtn.SetActive(false);
		}
		if (this.swarmBtn)
		{
			this.swarmBtn.SetActive(false);
		}
		if (this.gamecenterAchievementBtn)
		{
			this.gamecenterAchievementBtn.SetActive(false);
		}
		if (this.swarmAchievementBtn)
		{
			this.swarmAchievementBtn.SetActive(false);
		}
		if (this.swarmBtn)
		{
			this.swarmBtn.SetActive(true);
		}
		if (this.swarmAchievementBtn)
		{
			this.swarmAchievementBtn.SetActive(true);
		}
	}

	public virtual void Update()
	{
		// Counting runs only while paused, that is while the summary is shown; the labels hold
		// plain integers that are parsed every frame.
		if (!publicVars.isPaused)
		{
			return;
		}
		// The total starts counting only after the round score has finished and the half-second
		// delay has passed, stepping the same way as the round score.
		if (int.Parse(this.totalScoreLabel.text) < this.targetTotalScore && this.downCounting && Time.realtimeSinceStartup > this.totalCountStart)
		{
			this.totalScoreLabel.text = ((int)Mathf.Min(Mathf.Round(1 + int.Parse(this.totalScoreLabel.text) + 0.01f * this.targetTotalScore), this.targetTotalScore)).ToString();
		}
		if (int.Parse(this.scoreLabel.text) < this.targetScore && !this.downCounting && this.counting)
		{
			// Each frame adds 1 plus 1% of the target, rounded and capped at the target. For a
			// target of 250 starting from 0 it shows 0, 4, 8, 12 and so on, reaching 250 on the
			// 63rd frame.
			this.scoreLabel.text = Mathf.Min(Mathf.Round(1 + int.Parse(this.scoreLabel.text) + 0.01f * this.targetScore), this.targetScore).ToString();
			// Once the target is reached, the label is set exactly and the total score takes over
			// after half a second.
			if (int.Parse(this.scoreLabel.text) >= this.targetScore)
			{
				this.scoreLabel.text = this.targetScore.ToString();
				this.totalCountStart = Time.realtimeSinceStartup + 0.5f;
				this.downCounting = true;
				this.counting = false;
			}
		}
		// While the best label is below targetHighScore it mirrors the counting score, so after a
		// new best it climbs alongside the round score.
		if (int.Parse(this.highscoreLabel.text) < this.targetHighScore)
		{
			this.highscoreLabel.text = this.scoreLabel.text;
		}
		// Fires once per showing, when the counted score first passes the best shown; activateMe
		// has already raised the stored best, so reading it here gives the best label its new
		// target.
		if (int.Parse(this.scoreLabel.text) > int.Parse(this.highscoreLabel.text) && !this.newHighscoreShown)
		{
			this.newHighscoreShown = true;
			this.targetHighScore = PlayerPrefs.GetInt("myPoints", 0);
			if (this.playground)
			{
				this.playground.SendMessage("setNewHighscore", null, SendMessageOptions.DontRequireReceiver);
			}
			this.newHighscoreGO.SetActive(true);
			this.newHighscoreGO.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
			if (this.highscoreStarsParticles)
			{
				UnityEngine.Object.Instantiate(this.highscoreStarsParticles, this.newHighscoreGO.transform.position, this.highscoreStarsParticles.transform.rotation);
			}
			if (this.highscoreSound && publicVars.soundEnabled)
			{
				AudioSource.PlayClipAtPoint(this.highscoreSound, this.transform.position);
			}
		}
	}

	public virtual IEnumerator playerLost()
	{
		yield return new WaitForSeconds(0.02f);
		this.StartCoroutine(this.activateMe());
	}

	/// <summary>
	/// Order matters: the best label is filled before the stored best is raised, so Update can
	/// detect a new best later; the total is saved after a short wait, and counting starts only
	/// after the final one-second wait.
	/// </summary>
	public virtual IEnumerator activateMe()
	{
		// On every fifth play (timesPlayed 5, 10, 15 and so on) with ads enabled, one of two
		// fullscreen ads is picked with even odds, since Range(0, 100) returns 0 to 99.
		if (PlayerPrefs.GetInt("timesPlayed", 0) % 5 == 0 && PlayerPrefs.GetInt("timesPlayed", 0) > 0 && publicVars.adsEnabled)
		{
			if (UnityEngine.Random.Range(0, 100) < 50)
			{
				Debug.Log("TRY TO LOAD CHARTBOOST");
				chartBoostManager.showChartboostFullscreen();
			}
			else
			{
				Debug.Log("TRY TO LOAD REVMOB");
				revmobStatic.showFullScreen();
			}
		}
		// Shows the tooltip on plays 2, 5, 8 and so on, where timesPlayed leaves remainder 2 when
		// divided by 3.
		if (PlayerPrefs.GetInt("timesPlayed", 0) % 3 == 2 && PlayerPrefs.GetInt("timesPlayed", 0) > 1)
		{
			this.myToolTipPanel.SendMessage("showToolTip", null, SendMessageOptions.DontRequireReceiver);
		}
		this.scoreLabel.text = "0";
		this.highscoreLabel.text = PlayerPrefs.GetInt("myPoints", 0).ToString();
		this.totalScoreLabel.text = PlayerPrefs.GetInt("totalPoints", 0).ToString();
		this.downCounting = false;
		this.newHighscoreShown = false;
		this.newHighscoreGO.SetActive(false);
		this.gameObject.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
		if (this.myBG)
		{
			this.myBG.SendMessage("blendIn", null, SendMessageOptions.DontRequireReceiver);
		}
		if (PlayerPrefs.GetInt("myPoints", 0) < publicVars.points)
		{
			PlayerPrefs.SetInt("myPoints", publicVars.points);
		}
		yield return new WaitForSeconds(0.02f);
		// Adds this round's points to the stored total and writes PlayerPrefs to disk.
		PlayerPrefs.SetInt("totalPoints", PlayerPrefs.GetInt("totalPoints", 0) + publicVars.points);
		PlayerPrefs.Save();
		this.targetScore = publicVars.points;
		this.targetTotalScore = PlayerPrefs.GetInt("totalPoints", 0);
		shareManager.mycaption = "Yee haw! I made " + publicVars.points + " points in my latest game of Crazy Monster Whack! In total I have already collected " + PlayerPrefs.GetInt("totalPoints", 0) + " points! Be better!";
		// Sends the larger of the stored best and this round's points to the setHighScore
		// receivers on this object.
		if (PlayerPrefs.GetInt("myPoints", 0) < publicVars.points)
		{
			this.gameObject.SendMessage("setHighScore", publicVars.points, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			this.gameObject.SendMessage("setHighScore", PlayerPrefs.GetInt("myPoints", 0), SendMessageOptions.DontRequireReceiver);
		}
		yield return new WaitForSeconds(0.1f);
		this.gameObject.SendMessage("setTotalScore", PlayerPrefs.GetInt("totalPoints", 0), SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1f);
		this.counting = true;
	}

	public virtual void loadAdverts()
	{
		publicVars.myNextScene = "Whack_Scene";
		publicVars.previousScene = "Whack_Scene";
		Application.LoadLevel("advertScene");
	}

	/// <summary>
	/// Resends the stored best and total to this object's receivers, with 0.1-second gaps.
	/// </summary>
	public virtual IEnumerator resendPoints()
	{
		yield return new WaitForSeconds(0.1f);
		this.gameObject.SendMessage("setHighScore", PlayerPrefs.GetInt("myPoints", 0), SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		this.gameObject.SendMessage("setTotalScore", PlayerPrefs.GetInt("totalPoints", 0), SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Unlike the pause manager's version, it leaves isPaused unchanged; replayScene clears it.
	/// </summary>
	public virtual void disableMe()
	{
		if (!publicVars.isPaused)
		{
			return;
		}
		this.gameObject.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
		if (this.myBG)
		{
			this.myBG.SendMessage("blendOut", null, SendMessageOptions.DontRequireReceiver);
		}
		this.gameObject.SetActive(false);
	}

	public virtual void replayScene()
	{
		this.disableMe();
		publicVars.isPaused = false;
		publicVars.actStartLevel = 0;
		this.playground.SendMessage("startGame", publicVars.actStartLevel, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Polls isPaused every frame, playing the zoom-in clip once when the game pauses and the zoom-out
/// clip once when it resumes.
/// </summary>
[Serializable]
public class whackZoomInBehaviour : MonoBehaviour
{
	public AnimationClip zoomInAnim;

	public AnimationClip zoomOutAnim;

	private bool isZooming;

	private bool isOut;

	public whackZoomInBehaviour()
	{
		// Starting in the out state means the first paused frame triggers a zoom in.
		this.isOut = true;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (publicVars.isPaused)
		{
			if (this.isOut)
			{
				this.zoomIn();
			}
		}
		else if (!this.isOut)
		{
			this.zoomOut();
		}
	}

	public virtual void zoomIn()
	{
		this.isOut = false;
		this.animation.Play(this.zoomInAnim.name);
	}

	public virtual void zoomOut()
	{
		this.isOut = true;
		this.animation.Play(this.zoomOutAnim.name);
	}

	public virtual void zoomInstantIn()
	{
	}

	public virtual void zoomInstantOut()
	{
	}
}
