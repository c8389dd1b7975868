/*
 * Persistent singleton MonoBehaviour that holds game-wide settings, campaign counters, high scores
 * and social account data. Awake keeps the first instance alive across scene loads and destroys
 * later copies. On Start it either loads values from PlayerPrefs and schedules reminder
 * notifications, or writes the current values back when SaveDataInit is set. Unless SceneDebug is
 * set, it then initializes Facebook with the saved token and loads StartScene. Score, OKCount and
 * GreatCount are static, so game scenes such as GuitarMain update them directly, and SpecialTime,
 * NextSpecialTime and LocalNotifSet treat special play as a weekly date stepped in 7-day
 * increments from fab12dt_y/m/d.
 */
using UnityEngine;
using System;


public class GlobalWork : MonoBehaviour {
	/// <summary>
	/// Static, so a copy that a reloaded scene brings finds the first one here and destroys itself.
	/// </summary>
	private static GlobalWork instance;

	/// <summary>
	/// When false, Start reads every saved field from PlayerPrefs and schedules reminders; when
	/// true, Start writes the current fields back instead. This class never sets it.
	/// </summary>
	public bool SaveDataInit;

	// セーブデータ管理
	public bool SceneDebug = false;					// シーン単体デバッグ
	public bool NET_ERROR;							// TRUE=ネットワークエラー有り

	// ゲーム共通
	public int SNSSETTING;							// SNS設定有無 0:設定していない  1:設定済み

	/// <summary>
	/// Fields that SaveDataLoad reads are stored under keys equal to their names; GetInt returns 0
	/// for a key never written, so on a fresh install each starts at 0.
	/// </summary>
	public int FIRST_PLAY;							// 1:このゲームを初めてプレイ
	public int PLAY_COUNT;							// ゲーム回数

	public int NEXT_ML;								// 次の目標
	public int TOTAL_ML;							// 総mlc
	public int USER_ML;								// ユーザlc
	public int PARTICIPANTS;						// 参加者数

	public int SYVELIO_Z;							// 非公認ヒットカウンタ

	/// <summary>
	/// Not saved or loaded by this class, so it starts at 0 on every launch, as do SYVELIO_Z,
	/// RHYTHM_SP_COUNT, GUITAR_COUNT, GUITAR_AR_COUNT, JUMP_COUNT, KANPAI_COUNT and LAST_SCORE.
	/// </summary>
	public int RHYTHM_COUNT;						// 載ってゲーム実行回数
	public int RHYTHM_SP_COUNT;						// スペシャル実行回数
	public int RHYTHM_HISCORE;						// 乗ってハイスコア
	public int RHYTHM_SP_HISCORE;					// スペシャルハイスコア
	public int GUITAR_COUNT;						// 一気飲みギター実行回数
	public int GUITAR_HISCORE;						// 一気飲みギターハイスコア
	public int GUITAR_AR_COUNT;						// 一気飲みギターAR実行回数
	public int GUITAR_AR_HISCORE;					// 一気飲みギターARハイスコア
	public int JUMP_COUNT;							// ジャンプ実行回数
	public int JUMP_HISCORE;						// ジャンプハイスコア

	public int KANPAI_COUNT;						// 飲み干す実行回数
	public int SPL_RANK_S;							// スペシャルランクS到達
	public int LAST_SCORE;							// 直近のスコア

	/// <summary>
	/// LocalNotifSet schedules a reminder only when its flag is exactly 1; any other value,
	/// including 0 from a missing key, turns it off.
	/// </summary>
	public int NOTIF_1H;							// 1H前の通知有無
	public int NOTIF_5M;							// 5M前の通知有無
	public int NOTIF_1M;							// 1M前の通知有無

	/// <summary>
	/// Static so game scenes can add to it without a reference; Start here resets it to 0, and
	/// GuitarMain resets it and the two counters below at the start of each round.
	/// </summary>
	public static int Score = 0;					// GREAT OKの得点

	public static int OKCount = 0;					// OKカウンタ
	public static int GreatCount = 0;				// GREATカウンタ
		
	public string StartScene = "TitleScene";		// 起動シーン名

	// SNS初期コメント
	public string PRESENT500_PAGE_URL = "http://campaign.example/cg105/index.htm";	// 第500カロリーキャンペーンページ
	public string PRESENT400_PAGE_URL = "http://campaign.example/cg101/index.htm";	// 第400カロリーキャンペーンページ
	public string PRESENT300_PAGE_URL = "http://campaign.example/cg097/index.htm";	// 第300カロリープレゼントキャンぺーン
	public string PRESENT200_PAGE_URL = "http://campaign.example/cg094/index.htm";	// 第200カロリーキャンペーン
	public string PRESENT100_PAGE_URL = "http://campaign.example/wallpaper/download.html";			// 待受壁紙ダウンロード
	public string PRESENT205_PAGE_URL = "http://campaign.example/cg106/index.htm";	// 第205カロリーキャンペーン

	public string PRESENT218_PAGE_URL = "http://campaign.example/cg107/index.htm";	// 第218カロリーキャンペーン
	public string SIGN_UP_URL = "https://reg.campaign.example/regist/return_mail.htm";					// 登録ページアドレス

	public string SNS_MSG  = "ゲームにチャレンジしてサンプルソーダ1年分など豪華賞品を当てよう！http://www.campaign.example/";
	public string SNS_MSG0 = "サンプルソーダを";
	public string SNS_MSG1 = "ml飲み干した！キミもゲームにチャレンジしてサンプルソーダ1年分など豪華賞品を当てよう！http://www.campaign.example/";

	public string AR_GPS_ERROR = "位置情報が取得できません";				// GPSエレーメッセージ

	// ゲームのセーブデータ保存
	public int testWork = 99;

	// ゲーム固有情報
	public string GAME_ID = "4";					// ゲーム種別
	public bool NetDebug = true;					// ネットワークデバッグ

	// FB初期化項目
	public string FB_ACCESS_TOKEN = string.Empty;	// アクセストークン
	/// <summary>
	/// Kept as a string for PlayerPrefs; Start converts it with long.TryParse, so an empty or
	/// non-numeric value becomes an expiry of 0.
	/// </summary>
	public string FB_ACCESS_EXPIRES = "0";			// アクセスタイマ
	
	public string FB_USER_ID = string.Empty;		// FB_user_id　デフォルトZero　Facebook　AppID
	public string FB_APPLICATION_ID ="YOUR_FACEBOOK_APP_ID";

	public string TW_USER_ID = string.Empty;		// TW_user_id
	public string CP_ICON_URL = string.Empty;		// キャンペーンアイコンURL

	// 機種固有情報
   	public string HOST  = "www.campaign.example";		// WebHost
	public string LOCATION = string.Empty;			// キャンペーン番号
	public string GAID = string.Empty;				// GoogleAdvertisingId
	public string ZID = string.Empty;				// ZERO CampaignID
	public string NICKNAME = string.Empty;			// FBやTWで取得したニックネーム
	public string ICON_URL = string.Empty;			// アイコンのURL

	// ゲーム共通
	public int KANPAI_MAX = 3;					// 飲み干しの最大回数				

	// スペシャルプレイの構造体
	public int RANK_C = 60;						// スペシャルランク成功の目安 
	public int RANK_B = 80;						// スペシャルランク成功の目安 
	public int RANK_A = 100;					// スペシャルランク成功の目安 
	public int RANK_S = 120;					// スペシャルランク成功の目安 

	// スペシャルプレイの開催日時の定義
	public string fab5dt =  "20120205";			// スペシャルプレイの開催日時の定義
	public int    fab5dt_y = 2012;				// スペシャルプレイの開催年
	public int    fab5dt_m = 2;					// スペシャルプレイの開催月
	public int    fab5dt_d = 5;					// スペシャルプレイの開催日

	public string fab12dt = "20120211";			// スペシャルプレイの開催日時の定義
	/// <summary>
	/// SpecialTime, NextSpecialTime and LocalNotifSet build their anchor date from fab12dt_y,
	/// fab12dt_m and fab12dt_d, not from the fab12dt string, so the two must be changed together; a
	/// day outside the month makes the DateTime constructor throw ArgumentOutOfRangeException.
	/// </summary>
	public int    fab12dt_y = 2012;				// スペシャルプレイの開催年
	public int    fab12dt_m = 2;				// スペシャルプレイの開催月
	public int    fab12dt_d = 12;				// スペシャルプレイの開催日

	public string fab18dt = "20120218";			// スペシャルプレイの開催日時の定義（バレンタイン用・・・）

	// ローカライベーション通知
	public int NOTIF_30M =   1;					// 30分前の通知有無

    private void Awake()
    {
		// インスタンスがなければ、自分自身を代入して
		if(instance == null) {
        	instance = this;
        	// Keeps this object, and every value it holds, alive when Start and the game scenes
        	// call Application.LoadLevel.
        	DontDestroyOnLoad(gameObject);
			Application.runInBackground = true;
		
		// すでにインスタンスが存在すれば、リロード時に地官を破壊して消滅させる
		} else {
        	Destroy(gameObject);
		}
    }

    void Start ()
	{
		print ("unidef ad");
		print ("OS Version = " + AlertWin.getOsVer());

		iPhoneSettings.StartLocationServiceUpdates();

		TwitterControl.twitterTouch();				// 初回起動時に初期化しておく

		Score = 0;

		// First run of this object: restore saved values, let the Twitter side restore its own,
		// then reschedule reminders from the loaded NOTIF flags, which must be loaded first or
		// LocalNotifSet would use the field defaults.
		if (!SaveDataInit) {	// 初回ロード時
        	SaveDataLoad();
			TwitterControl.SaveDataLoad();

			// 通知を張り出す
			LocalNotifSet(NOTIF_1H, NOTIF_30M, NOTIF_5M, NOTIF_1M);
		}
		else {
        	// With SaveDataInit already true, the in-memory values are written to PlayerPrefs
        	// rather than replaced by stored ones.
        	SaveDataSave();
		}

		// With SceneDebug set, Facebook is not initialized and no scene is loaded, so the scene
		// that contains this object keeps running on its own.
		if (!SceneDebug) {							// ゲーム実行中はFB初期化
		
			// startup_scene
    		_facebook = Facebook.GetFacebook();
    		// Initialize runs before the token and expiry restored by SaveDataLoad are copied in.
    		_facebook.Initialize(FB_APPLICATION_ID);

			// saving
			_facebook.accessToken = FB_ACCESS_TOKEN;
			long expire = 0;
			long.TryParse(FB_ACCESS_EXPIRES, out expire);
			_facebook.accessExpires = expire;

			Application.LoadLevel(StartScene); // stage_scene
		}

		// スクリーン向き取得
		if (Screen.orientation == ScreenOrientation.Portrait) {
			print("Portrait");
		}
		if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
			print("Landscape");
		}
    }

	// セーブロード
	public void SaveDataLoad() {
        // Overwrites the field initializers even for keys never saved, since GetInt gives 0 and
        // GetString an empty string; so NOTIF_30M, declared as 1, reads back 0 until SaveDataSave
        // has stored it.
        SNSSETTING = PlayerPrefs.GetInt("SNSSETTING");
        FB_ACCESS_EXPIRES = PlayerPrefs.GetString("FB_ACCESS_EXPIRES");
        FB_ACCESS_TOKEN = PlayerPrefs.GetString("FB_ACCESS_TOKEN");
        FB_USER_ID = PlayerPrefs.GetString("FB_USER_ID");
        TW_USER_ID = PlayerPrefs.GetString("TW_USER_ID");
        CP_ICON_URL = PlayerPrefs.GetString("CP_ICON_URL");

		print("SNS SETTING = " + SNSSETTING);
		print("FB_USER_ID = " + FB_USER_ID);
		print("TW_USER_ID = " + TW_USER_ID);
		print("CP_ICON_URL = " + CP_ICON_URL);

        FIRST_PLAY = PlayerPrefs.GetInt("FIRST_PLAY");
        PLAY_COUNT = PlayerPrefs.GetInt("PLAY_COUNT");
        GAID = PlayerPrefs.GetString("GAID");
        ZID = PlayerPrefs.GetString("ZID");
        NICKNAME = PlayerPrefs.GetString("NICKNAME");
        ICON_URL = PlayerPrefs.GetString("ICON_URL");

        NEXT_ML = PlayerPrefs.GetInt("NEXT_ML");
        TOTAL_ML = PlayerPrefs.GetInt("TOTAL_ML");
        USER_ML = PlayerPrefs.GetInt("USER_ML");
        PARTICIPANTS = PlayerPrefs.GetInt("PARTICIPANTS");

        RHYTHM_HISCORE = PlayerPrefs.GetInt("RHYTHM_HISCORE");
        RHYTHM_SP_HISCORE = PlayerPrefs.GetInt("RHYTHM_SP_HISCORE");
        SPL_RANK_S = PlayerPrefs.GetInt("SPL_RANK_S");
        GUITAR_HISCORE = PlayerPrefs.GetInt("GUITAR_HISCORE");
        GUITAR_AR_HISCORE = PlayerPrefs.GetInt("GUITAR_AR_HISCORE");
        JUMP_HISCORE = PlayerPrefs.GetInt("JUMP_HISCORE");

        NOTIF_1H = PlayerPrefs.GetInt("NOTIF_1H");
        NOTIF_30M = PlayerPrefs.GetInt("NOTIF_30M");
        NOTIF_5M = PlayerPrefs.GetInt("NOTIF_5M");
        NOTIF_1M = PlayerPrefs.GetInt("NOTIF_1M");
	}
	/// <summary>
	/// Writes every key SaveDataLoad reads, but no PlayerPrefs.Save call is made here, so flushing to
	/// disk is left to Unity.
	/// </summary>
	public void SaveDataSave() {
        PlayerPrefs.SetInt("SNSSETTING", SNSSETTING);
        PlayerPrefs.SetString("FB_ACCESS_EXPIRES",FB_ACCESS_EXPIRES);
        PlayerPrefs.SetString("FB_ACCESS_TOKEN", FB_ACCESS_TOKEN);
        PlayerPrefs.SetString("FB_USER_ID", FB_USER_ID);
        PlayerPrefs.SetString("TW_USER_ID", TW_USER_ID);
        PlayerPrefs.SetString("CP_ICON_URL", CP_ICON_URL);

        PlayerPrefs.SetInt("FIRST_PLAY", FIRST_PLAY);
        PlayerPrefs.SetInt("PLAY_COUNT", PLAY_COUNT);
        PlayerPrefs.SetString("GAID", GAID);
        PlayerPrefs.SetString("ZID", ZID);
        PlayerPrefs.SetString("NICKNAME", NICKNAME);
        PlayerPrefs.SetString("ICON_URL", ICON_URL);

        PlayerPrefs.SetInt("NEXT_ML", NEXT_ML);
        PlayerPrefs.SetInt("TOTAL_ML", TOTAL_ML);
        PlayerPrefs.SetInt("USER_ML", USER_ML);
        PlayerPrefs.SetInt("PARTICIPANTS", PARTICIPANTS);

        PlayerPrefs.SetInt("RHYTHM_HISCORE", RHYTHM_HISCORE);
        PlayerPrefs.SetInt("RHYTHM_SP_HISCORE", RHYTHM_SP_HISCORE);
        PlayerPrefs.SetInt("SPL_RANK_S", SPL_RANK_S);
        PlayerPrefs.SetInt("GUITAR_HISCORE", GUITAR_HISCORE);
        PlayerPrefs.SetInt("GUITAR_AR_HISCORE", GUITAR_AR_HISCORE);
        PlayerPrefs.SetInt("JUMP_HISCORE", JUMP_HISCORE);
        PlayerPrefs.SetInt("NOTIF_1H", NOTIF_1H);
        PlayerPrefs.SetInt("NOTIF_30M", NOTIF_30M);
        PlayerPrefs.SetInt("NOTIF_5M", NOTIF_5M);
        PlayerPrefs.SetInt("NOTIF_1M", NOTIF_1M);
	}

	// 現在がスペシャルプレイ中かどうかを判定する。
	public bool SpecialTime() {
		// Days are compared as yyyyMMdd integers, so only the calendar day counts, and the
		// fixed-width format keeps numeric order equal to date order. The loop steps the anchor 7
		// days at a time, returning true on a match and false at the first weekly date after
		// today; e.g. 10 days past the anchor it tests +0 and +7 (earlier), then +14 (later) and
		// returns false.
		DateTime dt_now = DateTime.Now;				// 現在時刻を取得
		string now_dt = dt_now.ToString("yyyyMMdd");
		DateTime fab12 = new DateTime(fab12dt_y, fab12dt_m, fab12dt_d, 0, 0, 0);
	    while (true) {
			string dt_str = fab12.ToString("yyyyMMdd");	
			if (int.Parse(now_dt) == int.Parse(dt_str)) {
				return true;							// 開始日時判定
			}	
			if (int.Parse(now_dt) < int.Parse(dt_str)) {
				break;	
			}
			fab12 = fab12.AddDays(7);					// 7日ずつスライド
		}
		return false;
	}
	// 次のFAB12までの残り時間を取得
	public TimeSpan NextSpecialTime() {
		// Returns the time from now to midnight of the first weekly date strictly after today, so
		// on a special day itself it points to next week, e.g. at noon it gives 6 days 12 hours;
		// before the anchor it gives the time to the anchor.
		DateTime dt_now = DateTime.Now;				// 現在時刻を取得
		string now_dt = dt_now.ToString("yyyyMMdd");
		DateTime fab12 = new DateTime(fab12dt_y, fab12dt_m, fab12dt_d, 0, 0, 0);
		DateTime next_fab12 = fab12;
	    while (true) {
			string dt_str = next_fab12.ToString("yyyyMMdd");	
			if (int.Parse(now_dt) < int.Parse(dt_str)) {
				return next_fab12.Subtract(dt_now);
			}	
			next_fab12 = next_fab12.AddDays(7);					// 7日ずつスライド
		}
	}

	/*
	 *	ローカルプッシュ通知の作成
	 *
	 *	h1			1H前の通知有無
	 *	m30			30M前の通知有無
	 *	m5			5M前の通知有無
	*/
	public void LocalNotifSet(int h1, int m30, int m5, int m1) {
		// The flags are kept on the object so a later SaveDataSave persists the same choices.
		NOTIF_1H = h1;
		NOTIF_30M = m30;
		NOTIF_5M = m5;
		NOTIF_1M = m1;

		DateTime dt_now = DateTime.Now;				// 現在時刻を取得
		string now_dt = dt_now.ToString("yyyyMMdd");
		// All pending reminders are cancelled first, so calling this again replaces them instead
		// of adding to them.
		AlertWin.localNotifCansel();
	
		print ("Notif Clear!!");
		DateTime fab12 = new DateTime(fab12dt_y, fab12dt_m, fab12dt_d, 0, 0, 0);
	    while (true) {
			string dt_str = fab12.ToString("yyyyMMdd");	
			// Targets the first weekly date after today, so a special day equal to today is
			// skipped; the reminders fall before midnight of the chosen day.
			if (int.Parse(now_dt) < int.Parse(dt_str)) {
				// 次回の開催日時を直近のFAB12から取得して通知
				
				DateTime h1h =	fab12.AddHours(-1);			// 1時間前
				DateTime m30h = fab12.AddMinutes(-30);		// 30分前
				DateTime m5h = fab12.AddMinutes(-5);		// 5分前
				DateTime m1h = fab12.AddMinutes(-1);		// 1分前
				
				// Each reminder is queued only if more than its lead time remains; e.g. at 23:50
				// the day before, 10 minutes remain, so only the 1- and 5-minute reminders are
				// set. Ids run from 0 for 1 hour to 3 for 1 minute.
				TimeSpan dtSpan = fab12.Subtract(System.DateTime.Now);
				if (m1 == 1 ) {								// 1分前の通知が必要か
					if (dtSpan.TotalMinutes > 1.0 ) {					// 次のスペシャルまで1分
						string dts = m1h.ToString("yyyy/MM/dd HH:mm:ss");
						AlertWin.localNotifSet(3, dts, "次のスペシャルプレイまで\n1分です");
					}
				}
				if (m5 == 1 ) {								// 5分前の通知が必要か
					if (dtSpan.TotalMinutes > 5.0 ) {		// 次のスペシャルまで5分
						string dts = m5h.ToString("yyyy/MM/dd HH:mm:ss");
						AlertWin.localNotifSet(2, dts, "次のスペシャルプレイまで\n5分です");
					}
				}
				if (m30 == 1 ) {							// 30M前の通知が必要か
					if (dtSpan.TotalMinutes > 30.0 ) {		// 次のスペシャルまで30分
						string dts = m30h.ToString("yyyy/MM/dd HH:mm:ss");
						AlertWin.localNotifSet(1, dts, "次のスペシャルプレイまで\n３０分です");
					}
				}
				if (h1 == 1 ) {								// 1時間前の通知が必要か
					if (dtSpan.TotalMinutes > 60.0 ) {		// 次のスペシャルまで1時間
						string dts = h1h.ToString("yyyy/MM/dd HH:mm:ss");
						AlertWin.localNotifSet(0, dts, "次のスペシャルプレイまで\n１時間です");
					}
				}
				AlertWin.localNotifGo();					// 動作中の通知が何かあれば取得
				break;
			}	
			fab12 = fab12.AddDays(7);						// 7日ずつスライド
		}
	}
	

	////
	//
	//	Facebook系
	//
	

    public int network_count;
   	/// <summary>
   	/// Set in Start only when SceneDebug is false; otherwise it stays null.
   	/// </summary>
   	public Facebook _facebook;
	
}
