/*
 * Destroys its object destroyAfterSeconds after Start, or with onlyDeactivate deactivates it and
 * restarts the count once it is reactivated.
 */
using UnityEngine;

public class destroyAfterTime : MonoBehaviour {

    public float destroyAfterSeconds = 1f;
    private float startTime;
    public bool onlyDeactivate = false;
    public bool wasKilled = false;

	public void Start () {
        startTime = Time.time;
	}

    public void Update () {
        // Start runs only once, so this flag restarts the clock on reactivation: with a 1 second
        // delay, reactivated at 9 s it goes again after 10 s.
        if(wasKilled) { startTime = Time.time; wasKilled = false; }
        if(Time.time > startTime + destroyAfterSeconds)
            if(onlyDeactivate) { wasKilled = true; this.gameObject.SetActive(false); }
            else Destroy(this.gameObject);
    }
}
