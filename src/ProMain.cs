/*
 * Runs the profile screen: it shows the main profile panel, hands off to the Twitter sign-in
 * scene, and drives Facebook sign-in through faceBookMode. goFaceBook starts authorization in mode
 * 1. On success faceBookDelegate moves to mode 2, and ten Update frames later the user's own
 * profile is requested. Its reply fills the nickname, icon address and SNS setting. Frame
 * countdowns in Update also delay the icon reload and extra memory cleanup.
 */
using UnityEngine;
using System.Collections;

public class ProMain : MonoBehaviour {

	private string _requestResult = string.Empty;

	public IconLoad userIcon;
	
	public inputKey inpkey;
	
	public PlayList ProfileMain;
	public PlayList ProfileTwit;
	public PlayList ProfileFbok;
	
	/// <summary>
	/// 0 is idle, 1 waits for the authorization result and 2 waits for the profile reply; in mode 0
	/// faceBookDelegate changes nothing.
	/// </summary>
	int faceBookMode = 0;
	
	/// <summary>
	/// Frame countdowns: a positive value counts down and fires once on reaching zero, then is set
	/// to -1 so it stays idle.
	/// </summary>
	int facebookmewait = 0;
	int iconloadwait = 0;
	
	int gc_wait = 0;
	
	void Start () {
		ProfileMain.isEnable = true;
		ProfileTwit.isEnable = false;
		ProfileFbok.isEnable = false;
		faceBookMode = 0;
	}

	public void goMain() {
		ProfileMain.isEnable = true;
		ProfileTwit.isEnable = false;
		ProfileFbok.isEnable = false;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public void goMainIconLoad() {
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		ProfileMain.isEnable = true;
		ProfileTwit.isEnable = false;
		ProfileFbok.isEnable = false;
		if (userIcon != null) {
			StartCoroutine(userIcon.LoadIcon());
		}
		inpkey.SetNickName();
	}

	public void goTwitter() {
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		TwitterControl.returnScene = "Profile";
		Application.LoadLevel("twitterOAuthScene");
	}

	public void goFaceBook() {
		bool online = AlertWin.netConnectCheck(true);
		if (online == false) return;
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();

		// A stored access token ends the call here without any new request.
		if (gw.FB_ACCESS_TOKEN.CompareTo(string.Empty) != 0) {
			return;
		}

		// The callback is registered with this object's name and the method name as a string, so
		// both must match faceBookDelegate.
		gw._facebook.SetResultDelegate(gameObject.name, "faceBookDelegate");
		string[] param = {"publish_stream", "read_stream", "offline_access"};
		StartCoroutine(gw._facebook.Authorize(param));
		faceBookMode = 1;
		
	}
	public void faceBookDelegate(string msg) {
		print("facebook return = " + msg);
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();

		switch (faceBookMode) {
			case 1:
				if (msg.CompareTo("completed") == 0) {
					faceBookMode = 2;
					gw.FB_ACCESS_TOKEN = gw._facebook.accessToken;
					gw.FB_ACCESS_EXPIRES = "" + gw._facebook.accessExpires;
					facebookmewait = 10;
				} else {
					print("facebook error");
					faceBookMode = 0;
					AlertWin.alertWin("Facebook", "Authorize Error");
					gc_wait = 20;
				}
				break;
			case 2:
				// Mode 2 expects the profile as JSON. A missing or non-string id counts as
				// failure, which clears the stored token and returns to mode 0.
				Hashtable myProfile = MiniJsonExtensions.hashtableFromJson(msg);
				gw.FB_USER_ID = myProfile["id"] as string ?? string.Empty;
				if (!string.IsNullOrEmpty(gw.FB_USER_ID)) {
					print("facebook id = " + gw.FB_USER_ID);
					gw.NICKNAME = myProfile["first_name"] as string;
					print("facebook nickname = " + gw.NICKNAME);
					inpkey.input_str = gw.NICKNAME;
					gw.ICON_URL = "https://graph.facebook.com/" + gw.FB_USER_ID + "/picture";
					gw.SNSSETTING = 2;
					// Choosing Facebook clears the Twitter data, just as LoadTwiterIcon clears the
					// Facebook token.
					TwitterControl.ClearTwitter();
					// The icon reload is deferred by ten frames through Update, which then calls
					// goMainIconLoad.
					iconloadwait = 10;
					gw.SaveDataSave();
					faceBookMode = 0;
				} else {
					print("facebook error");
					faceBookMode = 0;
					AlertWin.alertWin("Facebook", "Authorize Error");
					gw.FB_ACCESS_TOKEN = string.Empty;
					gc_wait = 20;
				}
				break;
		}

	}

	void Update () {
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
		if (iconloadwait > 0) {
			iconloadwait--;
			if (iconloadwait <= 0) {
				iconloadwait = -1;
				goMainIconLoad();
			}
		}
		
		if (facebookmewait > 0) {
			facebookmewait--;
			if (facebookmewait <= 0) {
				facebookmewait = -1;
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
				StartCoroutine(gw._facebook.Request("me", null, "GET"));
			}	
		}
		if (gc_wait > 0) {
			gc_wait--;
			if (gc_wait <= 0) {
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
		}
	}
}
