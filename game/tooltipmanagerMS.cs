using UnityEngine;
using System.Collections;
using UnityScript.Lang;

using Boo.Lang.Runtime;

[System.Serializable]
public class tooltipmanagerMS : MonoBehaviour
{
	public GameObject[] tooltips;
	
	public GameObject myBackground;
	
	private UnityScript.Lang.Array tooltipArray;
	
	public bool showOnStart;
	
	public GameObject firstTooltip;
	
	public float tooltipProbability = ((float)1);
	
	public bool showFirstOnStart;
	
	public bool isListedRandom = true;
	
	public virtual void Start()
	{
		tooltipArray = ((UnityScript.Lang.Array)(new UnityScript.Lang.Array()));
		if (showOnStart) { StartCoroutine(showToolTip()); }
		if (showFirstOnStart) { StartCoroutine(showFirstToolTip()); }
	}
	
	public virtual void Update()
	{
		
	}
	
	/// <summary>
	/// Activates every tooltip and sends it initMe. Any tooltip still active 0.01 s later becomes a
	/// candidate and is hidden again, so a tooltip can drop out by deactivating itself in initMe.
	/// </summary>
	public virtual IEnumerator initTooltips()
	{
		tooltipArray = ((UnityScript.Lang.Array)(new UnityScript.Lang.Array()));
		{
			int initIndex = 0;
			GameObject[] initList = tooltips;
			for (; initIndex < ((System.Array)initList).Length; ++initIndex)
			{
				GameObject tooltip = ((GameObject)initList[initIndex]);
				tooltip.SetActive(true);
				tooltip.SendMessage("initMe", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		yield return new WaitForSeconds(0.01f);
		{
			int checkIndex = 0;
			GameObject[] checkList = tooltips;
			for (; checkIndex < ((System.Array)checkList).Length; ++checkIndex)
			{
				GameObject tooltip = ((GameObject)checkList[checkIndex]);
				if (tooltip.activeSelf)
				{
					tooltipArray.Push(((GameObject)tooltip));
					tooltip.SetActive(false);
				}
			}
		}
		yield break;
	}
	
	public virtual IEnumerator showToolTip()
	{
		StartCoroutine(initTooltips());
		// The 0.05 s wait lets initTooltips, which waits 0.01 s itself, fill tooltipArray before
		// it is read.
		yield return new WaitForSeconds(0.05f);
		if (firstTooltip)
		{
			firstTooltip.SetActive(true);
			firstTooltip.SendMessage("initMe", null, SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.01f);
			// If firstTooltip deactivated itself in initMe, the random choice below runs instead.
			if (firstTooltip.activeInHierarchy)
			{
				myBackground.SetActive(true);
				publicVars.tooltipShown = true;
				firstTooltip.SetActive(true);
				yield break;
			}
		}
		// With the default tooltipProbability of 1 a tip shows whenever candidates exist; with
		// 0.3, about three runs in ten show one.
		if (UnityEngine.Random.Range(((float)0), 1f) <= tooltipProbability)
		{
			GameObject[] myTip = ((GameObject[])tooltipArray.ToBuiltin(typeof(GameObject)));
			if (tooltipArray.length > 0)
			{
				myBackground.SetActive(true);
				publicVars.tooltipShown = true;
				// The integer Range excludes its upper bound, so the index stays inside myTip.
				if (isListedRandom){ myTip[UnityEngine.Random.Range(0, tooltipArray.length)].SetActive(true); }else{ myTip[0].SetActive(true); }
			}
		}
		yield break;
	}
	
	/// <summary>
	/// Same as the first half of showToolTip, with no random fallback.
	/// </summary>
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
