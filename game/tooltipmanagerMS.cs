/*
 * Shows an optional tooltip over a background. A preferred first tooltip wins if it stays active;
 * otherwise, with tooltipProbability, a random or the first usable one is shown. Each display
 * first runs initTooltips, which lets every tooltip decide through initMe whether to stay active,
 * then keeps only those that did and hides them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class tooltipmanagerMS : MonoBehaviour
{
	public GameObject[] tooltips;
	
	public GameObject myBackground;
	
	private List<GameObject> tooltipArray;
	
	public bool showOnStart;
	
	public GameObject firstTooltip;
	
	public float tooltipProbability = 1f;
	
	public bool showFirstOnStart;
	
	public bool isListedRandom = true;
	
	public virtual void Start()
	{
		tooltipArray = new List<GameObject>();
		if (showOnStart) { StartCoroutine(showToolTip()); }
		if (showFirstOnStart) { StartCoroutine(showFirstToolTip()); }
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual IEnumerator initTooltips()
	{
		tooltipArray = new List<GameObject>();
		foreach (GameObject tooltip in tooltips)
		{
			tooltip.SetActive(true);
			tooltip.SendMessage("initMe", null, SendMessageOptions.DontRequireReceiver);
		}
		// Waits briefly so initMe receivers can deactivate themselves before the filtering pass.
		yield return new WaitForSeconds(0.01f);
		foreach (GameObject tooltip in tooltips)
		{
			if (tooltip.activeSelf)
			{
				tooltipArray.Add(tooltip);
				tooltip.SetActive(false);
			}
		}
	}
	
	public virtual IEnumerator showToolTip()
	{
		// initTooltips runs alongside this coroutine; the 0.05 second wait lets its filtering
		// finish before tooltipArray is read.
		StartCoroutine(initTooltips());
		yield return new WaitForSeconds(0.05f);
		if (firstTooltip)
		{
			firstTooltip.SetActive(true);
			firstTooltip.SendMessage("initMe", null, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.01f);
			// If the first tooltip is still active after its initMe, it wins and no random tooltip
			// is shown.
			if (firstTooltip.activeInHierarchy)
			{
				myBackground.SetActive(true);
				publicVars.tooltipShown = true;
				firstTooltip.SetActive(true);
				yield break;
			}
		}
		// Float Range includes both ends, so a probability of 1 always passes and 0 passes only on
		// an exact 0 roll.
		if (UnityEngine.Random.Range(0f, 1f) <= tooltipProbability)
		{
			if (tooltipArray.Count > 0)
			{
				myBackground.SetActive(true);
				publicVars.tooltipShown = true;
				// The integer Range excludes its upper bound, so the index stays inside tooltipArray.
				if (isListedRandom){ tooltipArray[UnityEngine.Random.Range(0, tooltipArray.Count)].SetActive(true); }else{ tooltipArray[0].SetActive(true); }
			}
		}
	}
	
	public virtual IEnumerator showFirstToolTip()
	{
		StartCoroutine(initTooltips());
		yield return new WaitForSeconds(0.05f);
		if (firstTooltip)
		{
			firstTooltip.SetActive(true);
			firstTooltip.SendMessage("initMe", null, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.01f);
			if (firstTooltip.activeInHierarchy)
			{
				myBackground.SetActive(true);
				publicVars.tooltipShown = true;
				firstTooltip.SetActive(true);
				yield break;
			}
		}
	}
}
