/*
 * Shifts the object once at Start by myOffset, in parent space when isLocal is set and in world
 * space otherwise.
 */
using UnityEngine;

[System.Serializable]
public class localOffsetFromStart : MonoBehaviour
{
	public Vector3 myOffset = new Vector3(0f, 0f, 0f);
	
	public bool isLocal;
	
	public virtual void Start()
	{
		// For example, a position of (1,0,0) with offset (0,2,0) becomes (1,2,0).
		if (isLocal){ transform.localPosition = new Vector3(transform.localPosition.x + myOffset.x, transform.localPosition.y + myOffset.y, transform.localPosition.z + myOffset.z); }else{ transform.position = new Vector3(transform.position.x + myOffset.x, transform.position.y + myOffset.y, transform.position.z + myOffset.z); }
	}
	
	public virtual void Update()
	{
		
	}
}
