/*
 * Controls the play list scene. It chooses which panel shows by toggling each PlayList's isEnable
 * and sets GNavi.GNaviState to match. Games start by writing GAME_ID into GlobalWork and loading a
 * scene. The static PlayListStart picks the starting panel and is reset to 0 after use. On launch,
 * the home page waits for a status fetch that starts ten frames in. The special-time countdown
 * digits refresh every frame.
 */
using System;
using UnityEngine;

public class PlistMain : MonoBehaviour
{
	public PlayList PlayList;
	public PlayList Special;
	public PlayList NoSpecial;
	public PlayList Nomal;
	public PlayList HomeTop;
	public PlayList Home1;
	public PlayList Home2;
	public PlayList ARPlay;

	bool status_recv = false;

	public static int PlayListStart = 0;
	public bool debug = false;

	public Number27_5 hh;
	public Number27_2 mm;
	public Number27_2 ss;


    public string RhythmScene = "rhythmTutoScene";
    public string PresentScene = "PresentScene";
    public string SettingScene = "SettingScene";

    public string guitarScene = "GuitarScene";
    public string jumpScene = "JumpScene";
	public string kanpaiScene = "KanpaiScene";
	public string arScene = "ARScene";

	public int playMode = 0;
	int plismainwait = 0;

	/// <summary>
	/// In debug mode the home page shows at once, skipping the resets, the status fetch and the
	/// PlayListStart choice.
	/// </summary>
	void Start()
	{
		// デバグ用
		if (debug) {
			Home1Start();
			return;
		}

		resultMain.reslutFirst = true;

		print("PlayList " + PlayListStart);
		GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		RhythmMain.RhythmInd = true;

		// Every panel starts hidden, and the branch below enables only the one it needs. Clearing
		// Home1 and Home2 idDisable makes their flick logic move them off screen next frame.
		HomeTop.isEnable = false;
		PlayList.isEnable = false;
		Nomal.isEnable = false;
		Special.isEnable = false;
		Home1.isEnable = false;
		Home2.isEnable = false;
		Home1.idDisable = false;
		Home2.idDisable = false;
		NoSpecial.isEnable = false;
		ARPlay.isEnable = false;

		plismainwait = 10;

		if (PlayListStart == 0) {
			print("pl0");
			// 起動時
			status_recv = true;
			GNavi.GNaviState = 0;
		}
		else if (PlayListStart == 1) {
			print("pl1");
			GNavi.GNaviState = 0;
			// ゲーム後
			plBack();
		}
		else if (PlayListStart == 2) {
			print("pl2");
			playMode = 1;
			GNavi.GNaviState = 1;
			// プレイリストから復帰
			if (int.Parse(gw.GAME_ID) == 7) {
				plStart();
			}
			else {
				plNomal();
			}
		}
		else if (PlayListStart == 3) {
			// 結果画面から復帰後
			print("pl3");
			playMode = 1;
			GNavi.GNaviState = 1;
			plBack();
		}
		else {
			print("pl other");
		}
		PlayListStart = 0;
	}

	void Update()
	{
		// For the first ten frames Update only counts down; the status coroutine starts on the
		// tenth.
		if (plismainwait > 0) {
			plismainwait--;
			if (plismainwait <= 0) {
				StartCoroutine(GetStatus.getStatusAll());
			}
			return;
		}


		// GetStatus.runnable turning false is read as the fetch having finished. The home page
		// opens only if playMode is still 0.
		if( status_recv && !GetStatus.runnable) {
			status_recv = false;
			if( playMode == 0) {
				Home1Start();
			}
		}

        GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		TimeSpan ts = gw.NextSpecialTime(); 

		// Days are folded into the hours, so 1 day 3 h shows as 27.
		hh.Score = ts.Days*24 + ts.Hours;
		mm.Num = ts.Minutes;
		ss.Num = ts.Seconds;

	}

	/// <summary>
	/// Shows Special during special time and NoSpecial otherwise, then runs the native network
	/// check in play mode.
	/// </summary>
	public void plStart()
	{
		GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		PlayList.isEnable = false;
		Nomal.isEnable = false;
		HomeTop.isEnable = false;
		Home1.isEnable = false;
		Home2.isEnable = false;
		Home1.idDisable = false;
		Home2.idDisable = false;
		ARPlay.isEnable = false;

		if( gw.SpecialTime()) {
			Special.isEnable = true;
			NoSpecial.isEnable = false;
		}
		else {
			Special.isEnable = false;
			NoSpecial.isEnable = true;
		}
		GNavi.GNaviState = 1;

		 AlertWin.netConnectCheckPlayMode();
	}

	public void arStart()
	{
		PlayList.isEnable = false;
		Nomal.isEnable = false;
		HomeTop.isEnable = false;
		Home1.isEnable = false;
		Home2.isEnable = false;
		Home1.idDisable = false;
		Home2.idDisable = false;
		ARPlay.isEnable = true;
		Special.isEnable = false;
		NoSpecial.isEnable = false;
		GNavi.GNaviState = 1;

		AlertWin.netConnectCheckPlayMode();
	}

	public void plNomal()
	{
		PlayList.isEnable = false;
		Special.isEnable = false;
		Nomal.isEnable = true;
		HomeTop.isEnable = false;
		Home1.isEnable = false;
		Home2.isEnable = false;
		Home1.idDisable = false;
		Home2.idDisable = false;
		NoSpecial.isEnable = false;
		ARPlay.isEnable = false;
		GNavi.GNaviState = 1;

		 AlertWin.netConnectCheckPlayMode();
	}

	public void playListTop()
	{
		PlayList.isEnable = true;
		Special.isEnable = false;
		Nomal.isEnable = false;
		HomeTop.isEnable = false;
		
		HomeTop.isEnable = false;
		Home1.isEnable = false;
		Home2.isEnable = false;
		Home1.idDisable = false;
		Home2.idDisable = false;
		NoSpecial.isEnable = false;
		ARPlay.isEnable = false;
		GNavi.GNaviState = 1;
	}

	public void plBack()
	{
		PlayList.isEnable = true;
		Special.isEnable = false;
		Nomal.isEnable = false;
		HomeTop.isEnable = false;
		Home1.isEnable = false;
		Home2.isEnable = false;
		Home1.idDisable = false;
		Home2.idDisable = false;
		NoSpecial.isEnable = false;
		ARPlay.isEnable = false;
		GNavi.GNaviState = 1;
	}

	public void Home1Start()
	{
		PlayList.isEnable = false;
		Special.isEnable = false;
		Nomal.isEnable = false;
		HomeTop.isEnable = true;
		Home1.isEnable = true;
		Home2.isEnable = false;
		Home2.idDisable = false;
		NoSpecial.isEnable = false;
		ARPlay.isEnable = false;
		GNavi.GNaviState = 0;
	}

	public void Home2Start()
	{
		PlayList.isEnable = false;
		Special.isEnable = false;
		Nomal.isEnable = false;
		HomeTop.isEnable = true;
		Home1.isEnable = false;
		Home1.idDisable = false;
		Home2.isEnable = true;
		NoSpecial.isEnable = false;
		ARPlay.isEnable = false;
		GNavi.GNaviState = 0;
	}

	/// <summary>
	/// GuitarStart and JumpStart follow the same pattern: set an id, store the game scene in
	/// bumpGui.nextScene, and load a bump scene.
	/// </summary>
	public void GameStart()
	{
        GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		gw.GAME_ID = "4";
		bumpGui.nextScene = RhythmScene;

		Application.LoadLevel("BumpScene");
	}

	/// <summary>
	/// Goes straight to the rhythm scene, with id 7 during special time and 4 otherwise.
	/// </summary>
	public void GameSPStart()
	{
        GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();

		if( gw.SpecialTime()) {
			gw.GAME_ID = "7";
		}
		else {
			gw.GAME_ID = "4";
		}
		Application.LoadLevel(RhythmScene);
	}

	public void GoPresent()
	{
		GNavi.GNaviState = 2;
		Application.LoadLevel(PresentScene);
	}

	public void GoSetting()
	{
		GNavi.GNaviState = 3;
		Application.LoadLevel(SettingScene);
	}

	public void GuitarStart()
	{
        GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		gw.GAME_ID = "5";
		bumpGui.nextScene = guitarScene;
		Application.LoadLevel("BumpScene2");
	}
        public void ARStart()
		{
        	GameObject obj = GameObject.Find("GlobalWork");
        	GlobalWork gw = obj.GetComponent<GlobalWork>();
			gw.GAME_ID = "8";
			Application.LoadLevel(arScene);
		}

	public void JumpStart()
	{
        GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		gw.GAME_ID = "6";
		bumpGui.nextScene = jumpScene;
		Application.LoadLevel("BumpScene");
	}

	public void KanpaiStart()
	{
        GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		// Example: with KANPAI_MAX 3 and KANPAI_COUNT 3, the remainder is 0, so an alert shows and
		// no scene loads.
		if (gw.KANPAI_MAX - gw.KANPAI_COUNT <= 0) {
			AlertWin.alertWin("乾杯", "今日はもう乾杯できません\n（乾杯は１日３回まで）");
		}
		else {
			gw.GAME_ID = "9";
			Application.LoadLevel(kanpaiScene);
		}
	}
}
