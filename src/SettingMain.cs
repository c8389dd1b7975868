/*
 * Runs the settings screen. Start copies notification flags, the SNS choice and the nickname from
 * GlobalWork into the toggles and the input field, and Update writes toggle changes back. Facebook
 * login is a state machine in faceBookMode, advanced by faceBookDelegate callbacks and by frame
 * countdowns in Update. The navigation methods store the nickname, start GetStatus.setProfiles and
 * arm a delayed scene load.
 */
using UnityEngine;
using System.Collections;

public class SettingMain : MonoBehaviour {
	/// <summary>
	/// Set by a navigation method; it blocks further navigation and starts the exitwait countdown
	/// in Update.
	/// </summary>
	private bool exitjump = false;
	private int exitwait = 10;
	public string HomeScene = "PlayListScene";
	public string PresentScene = "PresentScene";
	private string jumpScene = string.Empty;

	public IconLoad userIcon;
	public inputKey inpkey;

	public UIStateToggleBtn btn1h;
	public UIStateToggleBtn btn30m;
	public UIStateToggleBtn btn5m;
	public UIStateToggleBtn btn1m;

	public UIStateToggleBtn btnfb;
	public UIStateToggleBtn btntw;
	public UIButton fbbtn;
	public UIButton twbtn;

	public PlayList mainPage;
	public PlayList iconsel;

	/// <summary>
	/// 1 means authorizing, 2 means waiting for the me request and 4 means logging out. Login may
	/// start in 0, 3 or 4, logout only in 0 or 3.
	/// </summary>
	private int faceBookMode = 0;

	private bool webCall = false;

	private string _requestResult = string.Empty;

	/// <summary>
	/// Frame countdowns: a positive value ticks down once per Update and fires its action at zero,
	/// then is set to -1 so it stays idle.
	/// </summary>
	private int facebookmewait;
	private int iconloadwait;

	private int gc_wait;

	void Start() {

		fbbtn.controlIsEnabled = false;
		twbtn.controlIsEnabled = false; 

		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();
		inpkey.input_str = g_work.NICKNAME;

		mainPage.isEnable = true;
		iconsel.isEnable = false;

		btn1h.SetToggleState(g_work.NOTIF_1H);
		btn30m.SetToggleState(g_work.NOTIF_30M);
		btn5m.SetToggleState(g_work.NOTIF_5M);
		btn1m.SetToggleState(g_work.NOTIF_1M);

		webCall = false;

		faceBookMode = 0;

		// SNSSETTING 1 selects the Twitter toggle, 2 the Facebook toggle, and any other value
		// neither.
		if(g_work.SNSSETTING == 1) {
			btntw.SetToggleState(1);
			btnfb.SetToggleState(0);
		} else if(g_work.SNSSETTING == 2) {
			btntw.SetToggleState(0);
			btnfb.SetToggleState(1);
		} else {
			btntw.SetToggleState(0);
			btnfb.SetToggleState(0);
		}
	}

	public void GoMain()
	{
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();

		mainPage.isEnable = true;
		iconsel.isEnable = false;
		inpkey.input_str = g_work.NICKNAME;
	}

	public void GoTwiiter() {
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		// Stores "SettingScene" in TwitterControl.returnScene before loading the Twitter OAuth
		// scene.
		TwitterControl.returnScene = "SettingScene";
		Application.LoadLevel("twitterOAuthScene");

	}

	private void fbChange() {
		print(btnfb.StateNum);

		// The two SNS toggles are exclusive. Turning Facebook on clears Twitter and switches its
		// toggle off, and turning Facebook off logs out.
		if(btnfb.StateNum ==1) {
			TwitterControl.ClearTwitter();
			GoFaceBook();
			btntw.SetToggleState(0);
		} else {
			GoFaceBookLogout();		
		}
	}

	private void twChange() {
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();

		print(btntw.StateNum);

		// Turning Twitter on logs Facebook out first. Turning it off resets SNSSETTING to 0 and
		// clears the Twitter data.
		if(btntw.StateNum == 1) {
			GoFaceBookLogout();
			GoTwiiter();
			btnfb.SetToggleState(0);
		} else {
			g_work.SNSSETTING = 0;
			TwitterControl.ClearTwitter();
		}
	}

	public void GoFaceBook() {
		if(!AlertWin.netConnectCheck(true)) return;
		// Login starts only when netConnectCheck passes, faceBookMode is 0, 3 or 4, and no access
		// token is stored.
		if(faceBookMode != 0 && faceBookMode != 3 && faceBookMode != 4) return;
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();
		if(g_work.FB_ACCESS_TOKEN.CompareTo(string.Empty) != 0) return;

		Resources.UnloadUnusedAssets();
		System.GC.Collect();


		// The callback is addressed by this object's name and the method name as a string, so
		// renaming faceBookDelegate or the GameObject breaks the flow.
		g_work._facebook.SetResultDelegate(gameObject.name,"faceBookDelegate");
		string[] permissions = {"publish_stream", "read_stream", "offline_access"};
		StartCoroutine(g_work._facebook.Authorize(permissions));
		faceBookMode = 1;
	}

	public void GoFaceBookLogout() {
		if(!AlertWin.netConnectCheck(true)) return;
		if(faceBookMode != 0 && faceBookMode != 3 ) return;
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();
		if(g_work.FB_ACCESS_TOKEN.CompareTo(string.Empty) == 0) return;

		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		g_work._facebook.SetResultDelegate(gameObject.name,"faceBookDelegate");
		g_work._facebook.Logout();

		// Token and SNS choice are cleared and saved at once, without waiting for the logout
		// callback, which only returns faceBookMode to 0.
		g_work.FB_ACCESS_TOKEN = string.Empty;
		g_work._facebook.accessToken = string.Empty;
		g_work.SNSSETTING = 0;
		g_work.SaveDataSave();

		faceBookMode = 4;
	}

	public void faceBookDelegate(string msg) {
		print("facebook return = " + msg);

		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();

		switch(faceBookMode) {

		case 1:	// authorize
			if(msg.CompareTo("completed") == 0) {
				faceBookMode = 2;
				g_work.FB_ACCESS_TOKEN = g_work._facebook.accessToken;
				g_work.FB_ACCESS_EXPIRES = string.Empty + g_work._facebook.accessExpires;
				print("token set :exp=" + g_work.FB_ACCESS_EXPIRES + " (" + g_work._facebook.accessExpires + ")");
				// The me request is issued from Update three frames later, not inside this
				// callback.
				facebookmewait = 3;
			} else {
				print ("facebook error");
				faceBookMode = 0;
				AlertWin.alertWin("Facebook","Authorize Error");
				btnfb.SetToggleState(0);
				g_work.SNSSETTING = 0;
				// Unused assets are freed and GC runs from Update 20 frames later.
				gc_wait = 20;
			}

			break;

		case 2: 	// request from me
			// The me reply is JSON. A missing or empty id is handled like a failed login and also
			// drops the stored token.
			Hashtable dict = MiniJsonExtensions.hashtableFromJson(msg);

			g_work.FB_USER_ID = dict["id"] as string ?? string.Empty;
			if(g_work.FB_USER_ID.CompareTo(string.Empty) != 0 ) {
				print("facebook id = " + g_work.FB_USER_ID);
			
				g_work.NICKNAME = dict["first_name"] as string;
				inpkey.input_str = g_work.NICKNAME;

				print("facebook nickname = " + g_work.NICKNAME);
				g_work.ICON_URL = "https://graph.facebook.com/" + g_work.FB_USER_ID + "/picture";
				g_work.SNSSETTING = 2;

				// The icon reload and return to the main page run from Update ten frames later.
				iconloadwait = 10;

				g_work.SaveDataSave();

				faceBookMode = 0;

			} else {
				print ("facebook error");
				faceBookMode = 0;
				AlertWin.alertWin("Facebook","Authorize Error");
				btnfb.SetToggleState(0);
				g_work.SNSSETTING = 0;
				g_work.FB_ACCESS_TOKEN = string.Empty;

				gc_wait = 20;
			}

			break;
		case 4:	// logout
			faceBookMode = 0;
			break;

		}
	}

	/// <summary>
	/// Returns from icon selection to the main page, starts userIcon.LoadIcon when userIcon is set,
	/// and refreshes the nickname field through inpkey.SetNickName.
	/// </summary>
	public void goMainIconLoad() {

		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		mainPage.isEnable = true;
		iconsel.isEnable = false;
		if(userIcon != null) StartCoroutine(userIcon.LoadIcon());

		inpkey.SetNickName();
	}

	public void setProfile() {
		mainPage.isEnable = false;
		iconsel.isEnable = true;
	}

	public void GoSignUp() {
		webCall = true;
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();

		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		AlertWin.urlOpen(g_work.SIGN_UP_URL);
	}

	void Update() {

		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();

		bool changeFlag = false;

		// The else-if chain only detects whether any toggle differs from GlobalWork; LocalNotifSet
		// then receives all four states together.
		if(btn1h.StateNum != g_work.NOTIF_1H) {
			changeFlag = true;
		} else if(btn30m.StateNum != g_work.NOTIF_30M) {
			changeFlag = true;
		} else if(btn5m.StateNum != g_work.NOTIF_5M) {
			changeFlag = true;
		} else if(btn1m.StateNum != g_work.NOTIF_1M) {
			changeFlag = true;
		}

		if(changeFlag) {
			g_work.LocalNotifSet(btn1h.StateNum,btn30m.StateNum,btn5m.StateNum,btn1m.StateNum);
		}

 		if(iconloadwait >0) {
			iconloadwait--;
			if(iconloadwait <= 0) {
				iconloadwait = -1;
				goMainIconLoad();
			}
		}

		if(facebookmewait > 0) {
			facebookmewait--;
			if(facebookmewait <= 0) {
				facebookmewait = -1;
				StartCoroutine(g_work._facebook.Request("me", null, "GET"));
			}
		}
		
		// Counts 10 frames after navigation is requested, so the setProfiles coroutine runs during
		// those frames before the scene changes.
		if(exitjump && exitwait > 0) {
			exitwait--;
			if(exitwait <= 0) {
				Application.LoadLevel(jumpScene);
				g_work.network_count = 0;
			}
		}
		if(gc_wait > 0) {
			gc_wait--;
			if(gc_wait <= 0) {
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
		}
  }

	public void BackHome()
	{
		// Ignored once a scene change is pending.
		if(exitjump) return;

		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();
		g_work.NICKNAME = inpkey.input_str;
		// GoPlay differs only in using GNaviState 1 and PlayListStart 3.
		GNavi.GNaviState = 0;
		PlistMain.PlayListStart = 0;

		StartCoroutine(GetStatus.setProfiles());

		jumpScene = HomeScene;
		exitjump = true;
	}
	
	public void GoPlay()
	{
  		if(exitjump) return;

		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();
		g_work.NICKNAME = inpkey.input_str;
		GNavi.GNaviState = 1;
		PlistMain.PlayListStart = 3;

		StartCoroutine(GetStatus.setProfiles());

		jumpScene = HomeScene;
		exitjump = true;
	}
	
	public void GoPresent()
	{
		if(exitjump) return;

		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();
		g_work.NICKNAME = inpkey.input_str;

		StartCoroutine(GetStatus.setProfiles());

		GNavi.GNaviState = 2;
		jumpScene = PresentScene;
		exitjump = true;
	}

}
