/*
 * Shows a one-time tooltip and remembers its dismissal in PlayerPrefs under a key built from the
 * GameObject name, so tooltips with the same name share one flag. initMe hides the tooltip at once
 * if the flag is already set. hideMe stores the flag unless repeatShowing is true, while
 * acceptAndHide and onlyAccept always store it. All three clear publicVars.tooltipShown, but
 * onlyAccept leaves the tooltip visible.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class tooltip : MonoBehaviour
{
	public string tooltipName;
	
	public bool repeatShowing;
	
	public virtual void  Start()
	{

	}
	
	public virtual void  Update()
	{
		
	}
	public virtual void  initMe()
	{
		myBackground.SetActive(true);
		if (PlayerPrefs.GetInt("tooltip_" + gameObject.name + "_shown", 0) == 1) {
			myBackground.SetActive(false);
			gameObject.SetActive(false);
		}
	}
	
	public GameObject myBackground;
	
	public virtual void  hideMe()
	{
		if (!repeatShowing) {
			PlayerPrefs.SetInt("tooltip_" + gameObject.name + "_shown", 1);
			PlayerPrefs.Save();
		}
		publicVars.tooltipShown = false;
		myBackground.SetActive(false);
		gameObject.SetActive(false);
	}
	
	public virtual IEnumerator acceptAndHide()
	{
		yield return new WaitForSeconds(0.01f);
		PlayerPrefs.SetInt("tooltip_" + gameObject.name + "_shown", 1);
		PlayerPrefs.Save();
		yield return new WaitForSeconds(0.01f);
		publicVars.tooltipShown = false;
		myBackground.SetActive(false);
		gameObject.SetActive(false);
	}
	
	public virtual void  onlyAccept()
	{
		publicVars.tooltipShown = false;
		PlayerPrefs.SetInt("tooltip_" + gameObject.name + "_shown", 1);
		PlayerPrefs.Save();
	}
}
