/*
 * Switches groups of scripts and GameObjects set in the inspector between two states. makeActive
 * enables activeScript and activates activeGameObject while turning off the two inactive lists.
 * makeInactive does the exact reverse.
 */
using UnityEngine;

[System.Serializable]
public class activeManager : MonoBehaviour 
{
	public MonoBehaviour[] activeScript;
	public MonoBehaviour[] inactiveScript;
	
	public GameObject[] activeGameObject;
	public GameObject[] inactiveGameObject;
	
	public void Start () 
	{
	}
	
	public void Update () 
	{
	}
	
	/// <summary>
	/// Scripts are toggled before GameObjects, and an empty array is simply skipped.
	/// </summary>
	public virtual void makeActive () 
	{
		foreach (MonoBehaviour script in activeScript)
		{
			script.enabled = true;
		}
		foreach (MonoBehaviour script in inactiveScript)
		{
			script.enabled = false;
		}
		
		foreach (GameObject game in activeGameObject)
		{
			game.SetActive(true);
		}
		foreach (GameObject game in inactiveGameObject)
		{
			game.SetActive(false);
		}
	}
	
	/// <summary>
	/// Mirror of makeActive, so calling both in turn restores the first state.
	/// </summary>
	public virtual void makeInactive () 
	{
		foreach (MonoBehaviour script in activeScript)
		{
			script.enabled = false;
		}
		foreach (MonoBehaviour script in inactiveScript)
		{
			script.enabled = true;
		}
		
		foreach (GameObject game in activeGameObject)
		{
			game.SetActive(false);
		}
		foreach (GameObject game in inactiveGameObject)
		{
			game.SetActive(true);
		}
	}
}
