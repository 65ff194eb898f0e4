/*
 * Keeps myLabel showing publicVars.points: it parses the label each frame and rewrites it only
 * when the number differs.
 */
using System;
using UnityEngine;

[Serializable]
public class pointLookup : MonoBehaviour
{
	public UILabel myLabel;

	public virtual void Start()
	{
		if (publicVars.points != int.Parse(myLabel.text))
		{
			myLabel.text = publicVars.points.ToString();
		}
	}

	public virtual void Update()
	{
		if (publicVars.points != int.Parse(myLabel.text))
		{
			myLabel.text = publicVars.points.ToString();
		}
	}
}
