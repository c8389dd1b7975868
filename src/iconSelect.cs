/*
 * Handles the icon-source choices. Each Sel method writes an icon URL into GlobalWork.ICON_URL,
 * then calls SettingMain.goMainIconLoad, which returns to the main page and loads the icon.
 */
using UnityEngine;

public class iconSelect : MonoBehaviour {

	public SettingMain smain;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SelDefault()
	{
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();

		// An empty ICON_URL is the default choice, and each other handler falls back to it when
		// its id or URL is empty.
		g_work.ICON_URL = string.Empty;

		smain.goMainIconLoad();
	}
	
	public void SelTwitter()
	{
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();

		if(g_work.TW_USER_ID.CompareTo(string.Empty) != 0) {
			// Builds the URL from TW_USER_ID.
			g_work.ICON_URL = "http://img.tweetimag.es/i/" + g_work.TW_USER_ID + "_b";
		} else {
			g_work.ICON_URL = string.Empty;		
		}
		smain.goMainIconLoad();
	}
	
	public void SelFacebook() 
	{
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();
		if(g_work.FB_USER_ID.CompareTo(string.Empty) != 0) {
			// Same URL that faceBookDelegate stores after a successful login.
			g_work.ICON_URL = "https://graph.facebook.com/" + g_work.FB_USER_ID + "/picture";
		} else {
			g_work.ICON_URL = string.Empty;		
		}
		smain.goMainIconLoad();
	}

	public void SelRalroNo()
	{
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();
		if(g_work.CP_ICON_URL.CompareTo(string.Empty) != 0) {
			g_work.ICON_URL = g_work.CP_ICON_URL;
		} else {
			g_work.ICON_URL = string.Empty;		
		}
		smain.goMainIconLoad();
	}
	
}
