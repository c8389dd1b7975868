/*
 * Controls the present screen: it switches between its panels, opens reward pages, and chains
 * server status calls before showing the amounts panel. AllClose hides every panel before another
 * is enabled. Update polls GetStatus.runnable to move the getParkG, getParkGafter and getParkGOpen
 * flags forward once the running coroutine ends, and counts down a lock that blocks repeated web
 * opens.
 */
using UnityEngine;
using System;

public class PresentMain : MonoBehaviour {
	
	/// <summary>
	/// Copied into the top panel's PreMode whenever PresentTop returns to it.
	/// </summary>
	public int preMode = 0;
	
	public PresentList preTop;
	public PreList preD2a;
	public PreList preD2b;
	public PreList preD3;
	public PreList preD4;
	public PreList preD5;
	public PreList preD6;
	
	public string HomeScene = "PlayListScene";
	public string SettingScene = "SettingScene";
	
	public Number44_10 mili;
	public Number44_10 park;
	public Number44_10 park2;
	
	/// <summary>
	/// Multiplier applied to SYVELIO_Z for the two park displays.
	/// </summary>
	public int Cokaz2Parkg = 1;
	
	/// <summary>
	/// Index of the selected reward that GoPresent opens: 0 to 4 are the five tiers and 5 to 6 are
	/// the two special offers.
	/// </summary>
	public int PreNumber = 0;
	
	public bool getParkG = false;
	public bool getParkGafter = false;
	public bool getParkGOpen = false;
	
	/// <summary>
	/// A yyyyMMdd cut-off: PresentD2 uses preD2a up to and including this day and preD2b after it.
	/// </summary>
	public string simekiri = "20120330";
	
	/// <summary>
	/// False while the web-open lock is active; GoSignUp and GoPresent return at once in that
	/// state.
	/// </summary>
	public bool goWebPage = true;
	private int goWebClearCount = 0;

	void Start () {
		preTop.isEnable = true;
		preD2a.isEnable = false;
		preD2b.isEnable = false;
		preD3.isEnable = false;
		
		preTop.PreMode = 0;
	}
	
	void Update () {
		// These two checks form a chain. After changeZero ends, getParkG passes to getParkGafter,
		// which opens preD4 and fetches game status 4. Because runnable is still false at that
		// point, both steps can run in the same frame.
		if (getParkG == true && GetStatus.runnable == false) {
			getParkG = false;
			getParkGafter = true;
		}
		if (getParkGafter == true && GetStatus.runnable == false) {
			getParkGafter = false;
			AllClose();
			preD4.isEnable = true;
			StartCoroutine(GetStatus.getGameStatus("4"));
		}
		if (getParkGOpen == true && GetStatus.runnable == false) {
			getParkGOpen = false;
			GetParkGOpen();
		}
		
		if (goWebClearCount > 0) {
			goWebClearCount--;
			if (goWebClearCount <= 0) {
				// 連打解除
				goWebClearCount = 0;
				goWebPage = true;
			}
		}
		
	}
	
	public void PresentTop () {
		AllClose();
		preTop.isEnable = true;
		preTop.PreMode = preMode;
	}
	
	public void preD2100 () {
		PresentD2(0);
	}
	public void preD2200 () {
		PresentD2(1);
	}
	public void preD2300 () {
		PresentD2(2);
	}
	public void preD2400 () {
		PresentD2(3);
	}
	public void preD2500 () {
		PresentD2(4);
	}
	
	/// <summary>
	/// anum is the reward index 0 to 4 from the five tier buttons. It is stored for GoPresent and
	/// passed as the start animation of whichever detail panel the date selects.
	/// </summary>
	public void PresentD2(int anum) {
		print(anum);
		AllClose();
		PreNumber = anum;
		
		DateTime dtm = DateTime.Now;
		string today = dtm.ToString("yyyyMMdd");
		if (int.Parse(today) <= int.Parse(simekiri)) {
			preD2a.isEnable = true;
			preD2a.StartAnim = anum;
			preD2b.isEnable = false;
		} else {
			preD2a.isEnable = false;
			preD2b.isEnable = true;
			preD2b.StartAnim = anum;
		}
	}
	
	public void GoGetParkG () {
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		// Nothing happens when SYVELIO_Z is zero or negative.
		if (gw.SYVELIO_Z > 0) {
			// getParkG only takes effect when Update sees that changeZero is no longer running.
			StartCoroutine(GetStatus.changeZero());
			getParkG = true;
		}
	}
	
	public void GetParkG () {
		// The flag makes Update call GetParkGOpen once the status fetch started here has finished.
		getParkGOpen = true;
		StartCoroutine(GetStatus.getGameStatus("4"));
	}
	
	public void GetParkGOpen () {
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		AllClose();
		// With an empty GAID, preD6 is shown instead of the amounts panel.
		if (gw.GAID.CompareTo(string.Empty) == 0) {
			preD6.isEnable = true;
		} else {
			preD3.isEnable = true;
			mili.Score = gw.SYVELIO_Z;
			// The displayed value is SYVELIO_Z times Cokaz2Parkg; with the default of 1 and SYVELIO_Z 7
			// it shows 7.
			park.Score = gw.SYVELIO_Z * Cokaz2Parkg;
			park2.Score = gw.SYVELIO_Z * Cokaz2Parkg;
		}
	}
	
	public void GoSignUp () {
		if (goWebPage == false) return;
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		AlertWin.urlOpen(gw.SIGN_UP_URL);
		// Forty Update frames must pass before another page can be opened.
		goWebClearCount = 40;
		goWebPage = false;
	}
	
	public void GetPresent205 () {
		PreNumber = 5;
		GetPresent();
	}
	
	public void GetPresent218 () {
		PreNumber = 6;
		GetPresent();
	}
	
	public void GoPresent() {
		if (goWebPage == false) return;
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		// Any PreNumber outside 0 to 6 opens no page but still sets the lock and leaves for
		// HomeScene.
		if (PreNumber == 0) AlertWin.urlOpen(gw.PRESENT100_PAGE_URL);
		if (PreNumber == 1) AlertWin.urlOpen(gw.PRESENT200_PAGE_URL);
		if (PreNumber == 2) AlertWin.urlOpen(gw.PRESENT300_PAGE_URL);
		if (PreNumber == 3) AlertWin.urlOpen(gw.PRESENT400_PAGE_URL);
		if (PreNumber == 4) AlertWin.urlOpen(gw.PRESENT500_PAGE_URL);
		if (PreNumber == 5) AlertWin.urlOpen(gw.PRESENT205_PAGE_URL);
		if (PreNumber == 6) AlertWin.urlOpen(gw.PRESENT218_PAGE_URL);
		goWebPage = false;
		Application.LoadLevel(HomeScene);
	}
	
	public void GoLogin() {
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		// With no GAID the login scene loads; otherwise the selected page opens directly.
		if (gw.GAID.CompareTo(string.Empty) == 0) {
			Application.LoadLevel("CokeLogin3");
		} else {
			GoPresent();
		}
	}
	
	public void GetPresent () {
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		AllClose();
		// Unlike GoLogin, a missing GAID shows preD5 inside this screen instead of leaving it.
		if (gw.GAID.CompareTo(string.Empty) == 0) {
			preD5.isEnable = true;
		} else {
			GoPresent();
		}
	}
	
	public void AllClose()
	{
		preTop.isEnable = false;
		preD2a.isEnable = false;
		preD2b.isEnable = false;
		preD3.isEnable = false;
		preD4.isEnable = false;
		preD5.isEnable = false;
		preD6.isEnable = false;
	}
	
	public void BackPlist()
	{
		// BackPlist sets PlistMain.PlayListStart to 1 and BackHome sets it to 0 before loading the
		// same HomeScene, so only this flag tells the two exits apart.
		PlistMain.PlayListStart = 1;
		Application.LoadLevel(HomeScene);
	}
	
	public void BackHome()
	{
		print("Back Home");
		PlistMain.PlayListStart = 0;
		Application.LoadLevel(HomeScene);
	}
	
	public void GoSetting()
	{
		Application.LoadLevel(SettingScene);
	}

}
