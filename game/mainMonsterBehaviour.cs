/*
 * Drives the player's monster character. Its public methods start animations, play random clips
 * and sounds and stamp startTime. Update then uses that time to return to idle shortly after a
 * whack and, three seconds later, to make any setLookAtObject receiver on this object face the
 * camera. Texture and sound settings come from the shared publicVars state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainMonsterBehaviour : MonoBehaviour
{
	public AnimationClip myJumpAnim;
	
	public AnimationClip myIdleAnim;
	
	public AnimationClip myKOAnim;
	
	public AnimationClip[] myWhackAnim;
	
	public GameObject myCamera;
	
	public GameObject myTargetHole;
	
	public float jumpTime = 0.1f;
	
	private Vector3 startPoint;
	
	private float startTime;
	
	private bool newTargetHole;
	
	private float proceeding;
	
	private bool isJumping;
	
	private Vector3 resetPosition;
	
	private float maxJumpHeigt = 1f;
	
	private GameObject myTempTarget;
	
	private bool jump1;
	
	private bool jump2;
	
	private bool isIdling;
	
	public AnimationClip[] myBombDieAnim;
	
	public AudioClip[] myBombDieSound;
	
	public AnimationClip[] myMissDieAnim;
	
	public AudioClip[] myMissDieSound;
	
	public AnimationClip[] myNewHighscoreAnim;
	
	public AudioClip[] myNewHighscoreSound;
	
	public AudioSource myAudioSource;
	
	public bool missOver;
	
	public virtual void Start()
	{
		resetPosition = transform.position;
		// Picks the skin from the shared texture array by the selected monster ID; nothing fails
		// if no component handles changeTexture.
		gameObject.SendMessage("changeTexture", publicVars.myTextureArray[publicVars.myMonsterID], SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void Update()
	{
		// This runs before the pause check, so while paused a pending missOver keeps aiming at the
		// camera every frame; the first unpaused frame clears it.
		if (missOver)
		{
			if (myCamera){ gameObject.SendMessage("setLookAtObject", myCamera, SendMessageOptions.DontRequireReceiver); }
		}
		
		if (publicVars.isPaused)
		{
			return;
		}
		
		if (missOver){ missOver = false; }
		if (myTargetHole)
		{
			// realtimeSinceStartup ignores Time.timeScale, so these timers run in unscaled
			// seconds. The target is cleared 0.05 s after a whack, and CompleteOthers lets the
			// whack clip finish before idle starts.
			if (Time.realtimeSinceStartup > startTime + 0.05f)
			{
				myTargetHole = null;
				animation.CrossFadeQueued(myIdleAnim.name, 0.2f, QueueMode.CompleteOthers);
			}
		}
		if (!isIdling)
		{
			// Three seconds after the last whack or jump start, the monster turns to the camera
			// once; isIdling stops this from repeating.
			if (Time.realtimeSinceStartup > startTime + 3)
			{
				isIdling = true;
				if (myCamera){ gameObject.SendMessage("setLookAtObject", myCamera, SendMessageOptions.DontRequireReceiver); }
			}
		}
	}
	
	public virtual void whackAt(GameObject newTarget)
	{
		isIdling = false;
		startTime = Time.realtimeSinceStartup;
		myTargetHole = newTarget;
		// PlayNow interrupts whatever is playing, so each call shows a whack at once.
		if (myWhackAnim.Length > 0){ animation.CrossFadeQueued(myWhackAnim[UnityEngine.Random.Range(0, myWhackAnim.Length)].name, 0.01f, QueueMode.PlayNow); }
		gameObject.SendMessage("setLookAtObject", newTarget, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void jumpToObject(GameObject newTarget)
	{
		// A repeated request for the hole it is already headed to is ignored, so the jump is not
		// restarted.
		if (myTargetHole == newTarget)
		{
			return;
		}
		
		jump1 = false;
		jump2 = false;
		myTempTarget = null;
		newTargetHole = true;
		isJumping = true;
		myTargetHole = newTarget;
		startPoint = transform.position;
		startTime = Time.realtimeSinceStartup;
		proceeding = 0;
	}
	
	public virtual void JumpAndBack(GameObject tempTarget)
	{
		myTempTarget = tempTarget;
		// Marks the current hole as blocked for 0.3 seconds through whatever handles
		// setBlockedFor.
		myTargetHole.SendMessage("setBlockedFor", 0.3f, SendMessageOptions.DontRequireReceiver);
		jump1 = true;
		jump2 = false;
		startPoint = transform.position;
		startTime = Time.realtimeSinceStartup;
		proceeding = 0;
	}
	
	public virtual void setCamera(GameObject GO)
	{
		myCamera = GO;
	}
	
	public virtual void setDead()
	{
		animation.CrossFadeQueued(myKOAnim.name, 0.2f, QueueMode.PlayNow);
	}
	
	public virtual void dieAnimMisses()
	{
		if (myMissDieAnim.Length > 0){ animation.CrossFadeQueued(myMissDieAnim[UnityEngine.Random.Range(0, myMissDieAnim.Length)].name, 0.01f, QueueMode.PlayNow); }
		if (myMissDieSound.Length > 0)
		{
			// Each death sound gets a random pitch from 0.5 to 2.
			myAudioSource.pitch = UnityEngine.Random.Range(0.5f, 2f);
			if (publicVars.soundEnabled){ myAudioSource.PlayOneShot(myMissDieSound[UnityEngine.Random.Range(0, myMissDieSound.Length)], 1f); }
		}
		// missOver makes Update turn the monster to the camera.
		missOver = true;
	}
	
	public virtual void dieAnimBomb()
	{
		if (myBombDieAnim.Length > 0){ animation.CrossFadeQueued(myBombDieAnim[UnityEngine.Random.Range(0, myBombDieAnim.Length)].name, 0.01f, QueueMode.PlayNow); }
		if (myBombDieSound.Length > 0)
		{
			myAudioSource.pitch = UnityEngine.Random.Range(0.5f, 2f);
			if (publicVars.soundEnabled){ myAudioSource.PlayOneShot(myBombDieSound[UnityEngine.Random.Range(0, myBombDieSound.Length)], 1f); }
		}
	}
	
	public virtual IEnumerator newHighscore()
	{
		if (myNewHighscoreAnim.Length > 0){ animation.CrossFadeQueued(myNewHighscoreAnim[UnityEngine.Random.Range(0, myNewHighscoreAnim.Length)].name, 0.01f, QueueMode.PlayNow); }
		if (myNewHighscoreSound.Length > 0)
		{
			myAudioSource.pitch = UnityEngine.Random.Range(0.5f, 2f);
			if (publicVars.soundEnabled){ myAudioSource.PlayOneShot(myNewHighscoreSound[UnityEngine.Random.Range(0, myNewHighscoreSound.Length)], 1f); }
		}
		missOver = true;
		// WaitForSeconds uses scaled time, unlike the realtime timers in Update.
		yield return new WaitForSeconds(5);
		animation.CrossFadeQueued(myIdleAnim.name, 0.2f, QueueMode.PlayNow);
		missOver = false;
	}
}
