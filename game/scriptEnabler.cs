/*
 * Enables every script in myScripts when enableMe is called. Nothing here disables them, and Start
 * and Update are empty.
 */
using System;

[Serializable]
public class scriptEnabler : UnityEngine.MonoBehaviour
{
    public UnityEngine.MonoBehaviour[] myScripts;

    public virtual void  Start ()
    {
    }

    public virtual void  Update ()
    {
    }

    public virtual void  enableMe ()
    {
        foreach (UnityEngine.MonoBehaviour script in myScripts)
        {
            script.enabled = true;
        }
    }
}
