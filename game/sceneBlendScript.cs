/*
 * Drives enter and exit transitions for a group of objects. blendIn and blendOut are coroutines
 * that switch two script lists in opposite directions, show helper sprites and play an optional
 * sound when publicVars.soundEnabled is set. They also play a clip on myAnimObject and forward the
 * matching message to each child. Each coroutine has its own active flag, so a repeat call during
 * the same transition returns at once, but blendIn and blendOut can overlap. Start disables both
 * script lists and, while autoBlendOut is on, begins a blend-out immediately.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class sceneBlendScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.MonoBehaviour[] blendInScripts;

    public UnityEngine.MonoBehaviour[] blendOutScripts;

    public UnityEngine.AnimationClip blendInAnimation;

    public UnityEngine.GameObject myAnimObject;

    public bool forceBlendIn;

    public UnityEngine.GameObject[] blendChildren;

    public UnityEngine.AnimationClip blendOutAnimation;

    public UnityEngine.GameObject[] blendSprites;

    public float blendDuration;

    /// <summary>
    /// True while the matching coroutine is running. Start resets it, and so does the end of each
    /// coroutine.
    /// </summary>
    public bool blendInActive;

    public bool blendOutActive;

    public float blendInDelay;

    public float blendOutDelay;

    public bool autoBlendOut;

    public bool disableAfterFinish;

    public UnityEngine.AudioClip blendInSound;

    public UnityEngine.AudioClip blendOutSound;

    public sceneBlendScript()
    {
        blendDuration = 1.5f;
        autoBlendOut = true;
    }

    public virtual void  Start ()
    {
        blendOutActive = false;
        blendInActive = false;
        foreach (UnityEngine.MonoBehaviour script in blendInScripts)
        {
            script.enabled = false;
        }
        foreach (UnityEngine.MonoBehaviour script in blendOutScripts)
        {
            script.enabled = false;
        }
        if (autoBlendOut)
        {
            this.StartCoroutine(blendOut());
        }
    }

    public virtual void  Update ()
    {
    }

    public virtual System.Collections.IEnumerator  blendIn ()
    {
        // Both coroutines clear forceBlendIn on entry, even when they return early.
        forceBlendIn = false;
        if (blendInActive)
        {
            yield break;
        }
        blendInActive = true;
        if (blendInDelay > 0)
        {
            yield return new UnityEngine.WaitForSeconds(blendInDelay);
        }
        if (blendSprites.Length > 0)
        {
            foreach (UnityEngine.GameObject sprite in blendSprites)
            {
                sprite.SetActive(true);
            }
        }
        if (publicVars.soundEnabled && blendInSound)
        {
            UnityEngine.AudioSource.PlayClipAtPoint(blendInSound, this.transform.position);
        }
        foreach (UnityEngine.MonoBehaviour script in blendInScripts)
        {
            script.enabled = true;
        }
        foreach (UnityEngine.MonoBehaviour script in blendOutScripts)
        {
            script.enabled = false;
        }
        // Each child is activated before the message because Unity does not deliver SendMessage to
        // inactive objects. The 0.01 s wait per child staggers them, so ten children take at least
        // a tenth of a second.
        foreach (UnityEngine.GameObject child in blendChildren)
        {
            if (!child.activeSelf)
            {
                child.SetActive(true);
            }
            yield return new UnityEngine.WaitForSeconds(0.01f);
            child.SendMessage("blendIn", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        if (myAnimObject)
        {
            myAnimObject.animation.Play(blendInAnimation.name);
        }
        blendInActive = false;
    }

    public virtual void  justShowMe ()
    {
        if (myAnimObject)
        {
            // Starts and at once stops the blend-out clip on myAnimObject. No flag or coroutine is
            // involved.
            myAnimObject.animation.Play(blendOutAnimation.name);
            myAnimObject.animation.Stop();
        }
    }

    public virtual System.Collections.IEnumerator  blendOut ()
    {
        forceBlendIn = false;
        if (blendOutActive)
        {
            yield break;
        }
        blendOutActive = true;
        if (blendOutDelay > 0)
        {
            yield return new UnityEngine.WaitForSeconds(blendOutDelay);
        }
        if (blendSprites.Length > 0)
        {
            foreach (UnityEngine.GameObject sprite in blendSprites)
            {
                sprite.SetActive(true);
            }
        }
        foreach (UnityEngine.MonoBehaviour script in blendInScripts)
        {
            script.enabled = false;
        }
        foreach (UnityEngine.MonoBehaviour script in blendOutScripts)
        {
            script.enabled = true;
        }
        if (publicVars.soundEnabled && blendOutSound)
        {
            UnityEngine.AudioSource.PlayClipAtPoint(blendOutSound, this.transform.position);
        }
        if (myAnimObject)
        {
            myAnimObject.animation.Play(blendOutAnimation.name);
        }
        // Unlike blendIn, children here get the message with no wait between them, and the
        // animation has already started.
        foreach (UnityEngine.GameObject child in blendChildren)
        {
            if (!child.activeSelf)
            {
                child.SetActive(true);
            }
            child.SendMessage("blendOut", null, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        // The sprites shown above stay visible for blendDuration seconds, 1.5 by default, before
        // they are hidden again.
        yield return new UnityEngine.WaitForSeconds(blendDuration);
        if (blendSprites.Length > 0)
        {
            foreach (UnityEngine.GameObject sprite in blendSprites)
            {
                sprite.SetActive(false);
            }
        }
        blendOutActive = false;
        // Deactivating the GameObject also stops any coroutine still running on this component.
        if (disableAfterFinish)
        {
            this.gameObject.SetActive(false);
        }
    }
}
