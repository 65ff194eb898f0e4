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

    /// <summary>
    /// appear and disappear mirror each other: each enables one list and disables the other.
    /// </summary>
    public void appear(){
        foreach(MonoBehaviour ua in appearScript)
            ua.enabled = true;
        foreach(MonoBehaviour ub in disappearScript)
            ub.enabled = false;
    }

    public void disappear(){
        foreach(MonoBehaviour ua in appearScript)
            ua.enabled = false;
        foreach(MonoBehaviour ub in disappearScript)
            ub.enabled = true;
    }

}
