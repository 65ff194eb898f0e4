/*
 * Each frame turns myCam to face myTarget.
 */
using UnityEngine;

public class lookAt : MonoBehaviour {
	public GameObject myCam;
	public Transform myTarget;
	
	public void Start () {
	}
	
	public void Update () {
		myCam.transform.LookAt(myTarget);
	}
}
