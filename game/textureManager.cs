/*
 * Replaces the main texture of theTextureObject's material with one loaded by name from the
 * Resources path lowPoly_Textures.
 */
using UnityEngine;

[System.Serializable]
public class textureManager : MonoBehaviour
{
	public GameObject theTextureObject;
	
	public virtual void  Start()
	{

	}
	
	public virtual void  Update()
	{
	
	}
	
	public virtual void  changeTexture(int which)
	{
		// The int overload looks the texture name up in publicVars.myTextureArray by index.
		changeTexture(publicVars.myTextureArray[which]);
	}
	
	public virtual void  changeTexture(string which)
	{
		theTextureObject.renderer.material.mainTexture = (Texture)Resources.Load("lowPoly_Textures/" + which);
	}
}
