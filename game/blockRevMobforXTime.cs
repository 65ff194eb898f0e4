/*
 * On start it calls revmobStatic.destroyBanner, waits howLong seconds of scaled game time, then
 * calls revmobStatic.justShow.
 */
using UnityEngine;
using System.Collections;

public class blockRevMobforXTime : MonoBehaviour {
    public float howLong;
	
    public IEnumerator Start () {
        revmobStatic.destroyBanner();
        yield return new WaitForSeconds(howLong);
        revmobStatic.justShow();
	}
	
    public void Update () {
	}
}
