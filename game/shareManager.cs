/*
 * Opens the Facebook feed dialog or the Twitter tweet intent in the browser with a shared caption.
 * Other code stores the caption through the static setNewCaption. shareFBPressed and
 * shareTWPressed are coroutines, so they must be run with StartCoroutine. After a quarter-second
 * wait, each builds its query from the inspector fields and that caption.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class shareManager : MonoBehaviour 
{
	
	// fb variables
	public string fb_messenger_id;
	public string fb_app_name;
	public string fb_app_link;
	public string fb_app_caption;
	public string fb_app_description;
	public string fb_app_picture_url;
	public string fb_redirect_url;
	
	// twitter variables
	public string tw_app_link;
	public string tw_status;
	public string tw_redirect_url;
	
	[System.NonSerialized]
	public static string mycaption;
	
	public void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void Update (){}
	
	public virtual System.Collections.IEnumerator shareFBPressed ()
	{
		yield return new WaitForSeconds(0.25f);
		fb_app_caption = mycaption;
		// Every value is URL-escaped, so spaces or ampersands in the caption or names do not break
		// the query string.
		Application.OpenURL("http://www.facebook.com/dialog/feed?app_id=" + fb_messenger_id + 
		                     "&picture=" + WWW.EscapeURL(fb_app_picture_url) +
		                     "&name=" + WWW.EscapeURL(fb_app_name) +
		                     "&link=" + WWW.EscapeURL(fb_app_link) +
		                     "&caption=" + WWW.EscapeURL(fb_app_caption) +
		                     "&description=" + WWW.EscapeURL(fb_app_description) +
		                     "&redirect_uri=" + WWW.EscapeURL(fb_redirect_url));
	}
	
	public virtual System.Collections.IEnumerator shareTWPressed ()
	{
		yield return new WaitForSeconds(0.25f);
		// The caption gets fixed title text in front of it; a null caption leaves just that text.
		tw_status = "CRAZY MONSTER WHACK! "+mycaption;
		Application.OpenURL("http://twitter.com/intent/tweet" + 
		                     "?text=" + WWW.EscapeURL(tw_status) +
		                     "&url=" + WWW.EscapeURL(tw_app_link) +
		                     "&related=" + WWW.EscapeURL(tw_redirect_url) +
		                     "&lang=en");
	}
	
	public static void setNewCaption (string newCaption)
	{
		mycaption = newCaption;
	}
}
