/*
 * Each frame turns this object toward a target with LookAt, then for each lock flag copies that
 * raw quaternion component back from the rotation saved at Start. The target can be replaced at
 * any time through setLookAtObject.
 */
using UnityEngine;

[System.Serializable]
public class alwaysLookAt : MonoBehaviour
{
	public GameObject myRotationObject;
	
	public GameObject lookAtObject;
	
	public bool lockX;
	
	public bool lockY;
	
	public bool lockZ;
	
	private Quaternion myStartRotation;
	
	public virtual void Start()
	{
		myStartRotation = transform.rotation;
	}
	
	public virtual void Update()
	{
		if (!lookAtObject)
		{
			return;
		}
		
		transform.LookAt(lookAtObject.transform);
		if (lockX)
		{
			Quaternion rotationX = transform.rotation;
			// This overwrites the x component of the quaternion itself, not an Euler angle.
			rotationX.x = myStartRotation.x;
			transform.rotation = rotationX;
		}
		if (lockY)
		{
			Quaternion rotationY = transform.rotation;
			rotationY.y = myStartRotation.y;
			transform.rotation = rotationY;
		}
		if (lockZ)
		{
			Quaternion rotationZ = transform.rotation;
			rotationZ.z = myStartRotation.z;
			transform.rotation = rotationZ;
		}
	}
	
	public virtual void setLookAtObject(GameObject GO)
	{
		lookAtObject = GO;
	}
}
