/*
 * Makes this object a tap button that loads a scene: a press and release within 30 pixels whose
 * raycast from GUI_CAM hits this object starts loadLevel. That coroutine plays a sound, blends in
 * myBlend, waits myDelay seconds, records the previous scene and loads myScene or the advert
 * scene. Taps are ignored for inactiveTillSecond real seconds after start and while loading.
 */
using UnityEngine;
using System.Collections;

public class loadScene : MonoBehaviour {
	private bool mouseDown;
	private Vector2 startMousePos;
	public Camera GUI_CAM;
	public float myDelay;
	public float inactiveTillSecond;
	public string myScene = string.Empty;
	public GameObject myBlend;
	bool isLoading = false;
	float inActiveTill;
	public AudioClip myPlaySound;
    public bool gostraight = false;
    public string force_scene = string.Empty;

	public void Awake () {
		isLoading = false;
		// inActiveTill is an absolute real time, inactiveTillSecond seconds from now.
		inActiveTill = inactiveTillSecond + Time.realtimeSinceStartup;
	}

    public void Start () {
		isLoading = false;
		inActiveTill = inactiveTillSecond + Time.realtimeSinceStartup;
	}
	
	public void Update () {
		if(isLoading) return;
		if(Time.realtimeSinceStartup < inActiveTill) return;
		if(Input.GetMouseButton(0)){
			if(!mouseDown){
				mouseDown = true;
				startMousePos = Input.mousePosition;
			}
		}	
		else{
			if(!mouseDown) return;
			mouseDown = false;
			
			// A release more than 30 pixels from the press counts as a drag and is ignored.
			if(Vector2.Distance(startMousePos,Input.mousePosition) > 30) return;
			
			Ray mouseRay = GUI_CAM.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if(Physics.Raycast(mouseRay,out hit,100) && hit.transform.gameObject == this.gameObject)
				StartCoroutine("loadLevel");
		}
	}
	
	public IEnumerator loadLevel(){
		// The guards repeat here so a direct call to loadLevel keeps the same lock.
		if(isLoading) yield break;
		if(Time.realtimeSinceStartup < inActiveTill) yield break;
		if(publicVars.soundEnabled && myPlaySound) AudioSource.PlayClipAtPoint(myPlaySound, this.gameObject.transform.position);
		isLoading = true;
		if(myBlend) myBlend.SendMessage("blendIn",null,SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(myDelay);
        // A set force_scene is recorded as the previous scene; otherwise the value already in
        // publicVars.myNextScene is.
        if(!string.IsNullOrEmpty(force_scene)) publicVars.previousScene = force_scene;
        else publicVars.previousScene = publicVars.myNextScene;
        // Without gostraight the target waits in publicVars.myNextScene and "advertScene" loads
        // first; e.g. myScene "Game" leaves "Game" there.
        if(gostraight) Application.LoadLevel(myScene);
        else{
            publicVars.myNextScene = myScene;
            Application.LoadLevel("advertScene");
        }
        isLoading = false;
    }
}
