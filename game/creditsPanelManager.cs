/*
 * Runs the credits panel: it mirrors whether the panel is blended in through
 * publicVars.creditsScreen, shows a coin badge on the Facebook and Twitter buttons until each is
 * pressed once, and opens store or web pages from its buttons. The first press of each social
 * button, remembered in PlayerPrefs, pays 1000 coins.
 */
using UnityEngine;
using System.Collections;

public class creditsPanelManager : MonoBehaviour {
	public GameObject fbCoinImage;
	public GameObject fbImage;
	public GameObject twitterCoinImage;
	public GameObject twitterImage;
	
	public AudioClip coinUpSound;
	
	public bool wasBlended = false;
	
    public void Start () {
		publicVars.creditsScreen = false;

		// A missing key reads as 0, so a fresh install shows the coin images.
		if(PlayerPrefs.GetInt("fbConnected",0)==0){ fbCoinImage.SetActive(true); fbImage.SetActive(false); }
		else { fbCoinImage.SetActive(false); fbImage.SetActive(true); }
		
		if(PlayerPrefs.GetInt("twitterConnected",0)==0){ twitterCoinImage.SetActive(true); twitterImage.SetActive(false); }
		else { twitterCoinImage.SetActive(false); twitterImage.SetActive(true); }
	}
	
    public void Update () {
	}
	
	public void blendIn(){
		wasBlended = true;
		publicVars.creditsScreen = true;
	}
	
	public void blendOut(){
		wasBlended = false;
		publicVars.creditsScreen = false;
	}
	
	public void moreGamesPressed(){
	}
	
	/// <summary>
	/// Coroutine: on the first press it sets the connected and tooltip flags, pays 1000 coins,
	/// swaps to the plain image and plays the coin sound, then waits half a second before opening
	/// the page; later presses open the page at once.
	/// </summary>
	public IEnumerator fbPressed(){
		if(PlayerPrefs.GetInt("fbConnected",0)==0){
			PlayerPrefs.SetInt("fbConnected",1);
			PlayerPrefs.SetInt("tooltip_Facebook_shown",1);
			// Writing the flag to disk before the page opens means the check above pays the 1000
			// coins only once.
			PlayerPrefs.Save();
			publicVars.addCoins(1000);
				fbCoinImage.SetActive(false);
				fbImage.SetActive(true);
		if(coinUpSound && publicVars.soundEnabled) AudioSource.PlayClipAtPoint(coinUpSound, transform.position);
			yield return new WaitForSeconds(0.5f);
		}
		Application.OpenURL("http://www.facebook.com/examplestudio/");
	}
	
	public IEnumerator twitterPressed(){
		if(PlayerPrefs.GetInt("twitterConnected",0)==0){
			PlayerPrefs.SetInt("twitterConnected",1);
			PlayerPrefs.SetInt("tooltip_Twitter_shown",1);
			PlayerPrefs.Save();
			publicVars.addCoins(1000);
				twitterCoinImage.SetActive(false);
				twitterImage.SetActive(true);
		if(coinUpSound && publicVars.soundEnabled) AudioSource.PlayClipAtPoint(coinUpSound, transform.position);
			yield return new WaitForSeconds(0.5f);
		}
		Application.OpenURL("http://www.twitter.com/examplestudio/");
	}
	
	public void welnevoPressed(){
		Application.OpenURL("http://www.studio.example/");
	}
	
	/// <summary>
	/// Opens the app's store page and marks the rate tooltip as seen.
	/// </summary>
	public void rateBtnPressed(){
		Application.OpenURL("market://details?id=com.examplestudio.CrazyMonsterWhack");
		PlayerPrefs.SetInt("tooltip_RateApp_shown",1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Sends the message to the whole object, so this class's blendIn or blendOut runs and flips
	/// wasBlended, along with any other component's method of that name.
	/// </summary>
	public void switchBlend(){
		if(wasBlended) gameObject.SendMessage("blendOut",null,SendMessageOptions.DontRequireReceiver);
		else gameObject.SendMessage("blendIn",null,SendMessageOptions.DontRequireReceiver);
	}
}
