/*
 * Destroys its object on start when the saved adsEnabled preference is 0; a missing key counts as
 * 1 and keeps it.
 */
using UnityEngine;

public class kill_me_if_adsEnabled : MonoBehaviour {
	public void Start () {
        if(PlayerPrefs.GetInt("adsEnabled",1) == 0) Destroy(this.gameObject);
	}

    public void Update () {
    }
}
