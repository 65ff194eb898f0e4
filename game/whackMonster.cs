/*
 * Monster content that takes myWhackHits whacks. Start picks a random texture ID from 0 to 99,
 * which later also chooses the points and coins added. When whacks remain, whackOnce plays the hit
 * particle, sound and animation and sends whackAgain; the final whack sends whackConfirm and
 * counts the whack. If the hole removes the monster before it is beaten, objectDisappear counts a
 * miss.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class whackMonster : MonoBehaviour {

	public GameObject myWhackParticle;
	public int myLevel = 1;
	public int myWhackHits = 1;
	public int myPoints = 1;
	public int myTextureID;
	public GameObject[] myAddObject;
	public AnimationClip myHitAnim;
	public AnimationClip myIdleAnim;
	public GameObject myAnimationObject;
	public AudioClip[] myHitSound;
	public AudioClip[] myWhackSound;
	public GameObject myHole;
	public AudioSource myAudioSource;

	// Use this for initialization
	void Start ()
	{
		myTextureID = Random.Range(0, 100);
		gameObject.SendMessage("changeTexture", myTextureID, SendMessageOptions.DontRequireReceiver);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}


    public void initMe (GameObject newHole) 
    {
        myHole = newHole;
    }


	public IEnumerator whackOnce (GameObject myCharacter)
	{
        // For example, with 3 hits: the first whack leaves 2 and plays the hit effects, the second
        // leaves 1 and also hides myAddObject, and the third leaves 0 and confirms.
        myWhackHits --;

        if (myWhackHits > 0)
        {
            if (myAddObject.Length > 0)
            {
				if (myWhackParticle){
					// The particle appears at the first added object when there is one.
					Instantiate(myWhackParticle, myAddObject[0].transform.position, myWhackParticle.transform.rotation);
				}
            }
            else
            {
				if (myWhackParticle){
					Instantiate(myWhackParticle, transform.position, myWhackParticle.transform.rotation);
				}
            }
            if (myHitSound.Length > 0)
            {
                myAudioSource.pitch = Random.Range(0.5f, 2.0f);
				if (publicVars.soundEnabled){
	                myAudioSource.PlayOneShot(myHitSound[Random.Range(0, myHitSound.Length)], 1);
				}
            }
        }

        if (myWhackSound.Length > 0)
        {
            // The whack sound plays on every whack; the random pitch is set even when sound is
            // off.
            myAudioSource.pitch = Random.Range(0.5f, 2.0f);
			if (publicVars.soundEnabled){
                myAudioSource.PlayOneShot(myWhackSound[Random.Range(0, myWhackSound.Length)], 1);
			}
        }

        if (myWhackHits == 1){
            if (myAddObject.Length > 0)
            {
                foreach (GameObject aObject in myAddObject)
                {
                    aObject.SetActive(false);
                }
            }
        }

        if (myWhackHits > 0){
            myHole.SendMessage("whackAgain",  null, SendMessageOptions.DontRequireReceiver);
            if (myHitAnim){
            	myAnimationObject.animation.CrossFadeQueued(myHitAnim.name, 0.1f, QueueMode.PlayNow);
            }
			yield return new WaitForSeconds (0.2f);
			if (myIdleAnim){
            	myAnimationObject.animation.CrossFadeQueued(myIdleAnim.name, 0.1f, QueueMode.PlayNow);
			}
		}else{
            myHole.SendMessage("whackConfirm",  null, SendMessageOptions.DontRequireReceiver);
			// The random texture ID chooses how many points and coins are added.
			publicVars.addWhackPoints(myTextureID);
			publicVars.addWhackCoins(myTextureID);
			publicVars.whacks ++;
		}
    }


    public void objectDisappear ()
    {
        publicVars.misses++;
    }

}
