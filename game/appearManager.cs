/*
 * Switches two groups of components in opposite directions: appear enables every script in
 * appearScript and disables every one in disappearScript, and disappear does the reverse.
 */
using UnityEngine;

public class appearManager : MonoBehaviour {

    public MonoBehaviour[] appearScript;
    public MonoBehaviour[] disappearScript;

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

    public void appear(){
        foreach(MonoBehaviour script in appearScript)
            script.enabled = true;
        // The disable loop runs after the enable loop, so a script listed in both arrays ends up
        // disabled after appear.
        foreach(MonoBehaviour script in disappearScript)
            script.enabled = false;
    }

    public void disappear(){
        foreach(MonoBehaviour script in appearScript)
            script.enabled = false;
        foreach(MonoBehaviour script in disappearScript)
            script.enabled = true;
    }

}
