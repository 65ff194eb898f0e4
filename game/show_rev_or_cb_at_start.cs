/*
 * On start, when ads are on and the previous scene is not "Intro_Whack", shows one interstitial,
 * picked with even odds from Chartboost or RevMob.
 */
using UnityEngine;

public class show_rev_or_cb_at_start : MonoBehaviour {
    
	public void Start () {
        if(publicVars.adsEnabled == true && publicVars.previousScene != "Intro_Whack"){
            // Integer Random.Range excludes 100, so 0 to 49 of 0 to 99 picks Chartboost: exactly
            // half.
            if(Random.Range(0,100) < 50) chartBoostManager.showChartboostFullscreen();
            else revmobStatic.showFullScreen();
        }
	}

    public void Update () {
    }
}
