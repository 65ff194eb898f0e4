/*
 * Switches a set of objects between a landscape and a portrait layout each frame, based on
 * Screen.orientation. Landscape calls makeBig, and every other orientation, portrait included,
 * calls makeSmall. Scale is set to an absolute value, but positions shift relative to where they
 * are, so the isBig and isSmall guards keep offsets from stacking.
 */
using System;

[Serializable]
public class screenOrientationScript : UnityEngine.MonoBehaviour
{
    public bool isBig;

    public bool isSmall;

    /// <summary>
    /// An inspector toggle that flips the layout once and then clears itself. With neither flag
    /// set, it goes to the small layout.
    /// </summary>
    public bool forceSwitch;

    public UnityEngine.Vector3 smallScaleVector;

    public UnityEngine.Vector3 bigScaleVector;

    public UnityEngine.Vector3 offsetVector;

    public UnityEngine.GameObject[] myScaleGO;

    public UnityEngine.GameObject[] myOffsetGO;

    /// <summary>
    /// When false, only forceSwitch changes the layout.
    /// </summary>
    public bool isEnabled;

    public screenOrientationScript()
    {
        isEnabled = true;
    }

    public virtual void  Start ()
    {
    }

    public virtual void  Update ()
    {
        if (forceSwitch)
        {
            if (isSmall)
            {
                makeBig();
            }
            else
            {
                makeSmall();
            }
            forceSwitch = false;
        }
        if (isEnabled)
        {
            UnityEngine.ScreenOrientation orientation = UnityEngine.Screen.orientation;
            if (orientation == UnityEngine.ScreenOrientation.LandscapeRight || orientation == UnityEngine.ScreenOrientation.LandscapeLeft)
            {
                if (!isBig)
                {
                    makeBig();
                }
            }
            else
            {
                if (orientation == UnityEngine.ScreenOrientation.Portrait || orientation == UnityEngine.ScreenOrientation.PortraitUpsideDown)
                {
                    if (!isSmall)
                    {
                        makeSmall();
                    }
                }
                else
                {
                    if (!isSmall)
                    {
                        makeSmall();
                    }
                }
            }
        }
    }

    public virtual void  makeBig ()
    {
        if (isBig)
        {
            return;
        }
        isBig = true;
        isSmall = false;
        foreach (UnityEngine.GameObject scaleObject in myScaleGO)
        {
            scaleObject.transform.localScale = bigScaleVector;
        }
        foreach (UnityEngine.GameObject offsetObject in myOffsetGO)
        {
            // Example: with offsetVector (0,1,0) and an object placed at (0,0,0), a first portrait
            // frame moves it to (0,-1,0), and a later landscape switch returns it to (0,0,0).
            offsetObject.transform.localPosition = offsetObject.transform.localPosition + offsetVector;
        }
    }

    public virtual void  makeSmall ()
    {
        if (isSmall)
        {
            return;
        }
        isSmall = true;
        isBig = false;
        foreach (UnityEngine.GameObject scaleObject in myScaleGO)
        {
            scaleObject.transform.localScale = smallScaleVector;
        }
        foreach (UnityEngine.GameObject offsetObject in myOffsetGO)
        {
            offsetObject.transform.localPosition = offsetObject.transform.localPosition - offsetVector;
        }
    }
}
