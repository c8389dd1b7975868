/*
 * Runs one guitar round as a state machine in Update. Nothing happens while the tutorial is shown;
 * then the count-in sound plays, then the BGM and wave scrolling start. Each bottle hit reported
 * by GuitarBottle is judged against WaveControl.lastWaveCenter. Once the BGM length has passed, it
 * waits for the bottle to come back or for exitWait to run out before loading NextScene. Score and
 * the OK/GREAT counts go into GlobalWork's static fields, are clamped to GreatScoreMax every
 * frame, and are shown on scoreBoad.
 */
using UnityEngine;

public class GuitarMain : MonoBehaviour {

	public bool seCount;		// SE管理
	public bool play;			// プレイ中
	public bool over;

	public float JustTime = 0.425f;		// 0.87
	public float GreatTime = 0.025f;
	public float OkTime  = 0.1f;
	public float CountWait = 0.25f;	

	/// <summary>
	/// Base points per judgment; TimeCheck doubles them when GAME_ID is 8, and otherwise multiplies
	/// by 1, 2 or 3 for bumpControl.connectCount below 1, equal to 1, or above 1.
	/// </summary>
	public int GreatScore = 15;		// 得点獲得
	public int OkScore = 4;			// 得点減点
	public int GreatScoreMax = 1500;


	public AwaPut awaPut;		// 泡表現

	public AudioClip CountSource;
	public AudioClip BgmSource;
	public AudioClip TamSource;	

	public Number33_4 scoreBoad;	// スコアボード表示

	public bool touchPlay;		// ゲーム中にビンが動いて反応する

	public GameObject okpref;
	public GameObject grpref;

	public Vector3 OkGrPos = new Vector3(40,-300); 

	/// <summary>
	/// Counts Update calls in the ending state; about 120 frames later the scene moves on even if
	/// the bottle is still down.
	/// </summary>
	private int exitWait = 120;	// ゲーム終了待ち

	public string NextScene = "ShakeScene";

	public GameObject tuto;		// チュートリアル
	private bool tutodisp = true;

	public GameObject debugpos;	// デバグ波表示用

	public UIButton backBtn;	// 戻るボタン

	public string HomeScene = "PlayListScene";	// ゲームしゅっぴセレクト
	public SplashLing splashLing;				// 波叢用
	public WaveControl waveControl;				// 波制御

	public bool RhythmInd;		// TRUEで中央演出が動作する
	public RhythmFlush flush_spr;
	public RhythmFlush Grate_flash;


	// Use this for initialization
	void Start () {
		GlobalWork.OKCount = 0;
		GlobalWork.GreatCount = 0;
		GlobalWork.Score = 0;

		// Without a tutorial object the round goes straight to the count-in on the first Update.
		if (tuto != null) {
			tutodisp = true;
		}
		else {
			tutodisp = false;
		}
	}

	private float countTime;
	private float playTime;
	private float rhythm;
	
	private float oldTime;		// 前回波時間
			
	private bool btnDown;		// ボタンが押されたかどうか
	private bool acsDown;		// アクセル系が押されたかどうか

	private int TimeCheck() {
	
		// Needs a GameObject named GlobalWork with that component in the loaded scenes, and its
		// GAME_ID must parse as an integer.
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();

		print ("wavwCenter = "+ WaveControl.lastWaveCenter);
		
		// A smaller lastWaveCenter means a large wave is nearer the judging point: under 20 is
		// GREAT, 20 up to 40 is OK, and anything else returns 0 and scores nothing. E.g. 15 with
		// connectCount 2 is GREAT for 15*3 = 45 points.
		if (WaveControl.lastWaveCenter < 40) {		// 波の中心が40以下で獲得
			if (WaveControl.lastWaveCenter < 20) {
				Instantiate(grpref, OkGrPos , Quaternion.identity );
				GlobalWork.GreatCount++;
				if (int.Parse(gw.GAME_ID) == 8) {
					GlobalWork.Score += GreatScore*2;		// ボーナスゲームは得点２倍	
				}
				else if (bumpControl.connectCount < 1) {
					GlobalWork.Score += GreatScore;
				}
				else if (bumpControl.connectCount == 1) {
					GlobalWork.Score += GreatScore*2;		// FB、TWコネクトの２倍	
				}
				else {
					GlobalWork.Score += GreatScore*3;		// つまり合計３倍
				}
				

				if (splashLing != null) {				// 波シブキ演出
					splashLing.splash = true;
				}
				if (Grate_flash != null) {				// allGreat用のフラッシュ
					Grate_flash.flush = true;
				}

				return 2;				// GREAT
			}
			else {
				Instantiate(okpref, OkGrPos , Quaternion.identity );
				GlobalWork.OKCount++;
				if (int.Parse(gw.GAME_ID) == 8) {
					GlobalWork.Score += OkScore*2;		// ボーナスゲームは得点２倍	
				}
				else if (bumpControl.connectCount < 1) {
					GlobalWork.Score += OkScore;
				}
				else if (bumpControl.connectCount == 1) {
					GlobalWork.Score += OkScore*2;		// FB、TWコネクトの２倍	
				}
				else {
					GlobalWork.Score += OkScore*3;		// つまり合計３倍
				}


				return 1;				// OK
			}
		}
		return 0;					// 判定外
	}


	void tutoOK() {
		Vector3 tp = tuto.transform.position;
		tp.x = 1024;
		tuto.transform.position = tp;	// チュートリアルを右により移動
		tutodisp = false;
		backBtn.Hide(true);				// 消去
		
		waveControl.waveStart();		// wave有効化
	}

	// Update is called once per frame
	void Update () {

		if (tutodisp == true) {
			;				// チュートリアル実行中は動かない
		}

		else if (play==false) {						// プレイ前、状態はカウント中

			if (seCount == false) {
				countTime = 0;
				audio.PlayOneShot(CountSource);			// 効果音再生
				seCount = true;
			}
			else {
				
				countTime +=Time.deltaTime;
				// The BGM starts once the count-in clip has played plus CountWait, e.g. 2.25 s for
				// a 2.0 s clip.
				if (countTime > CountSource.length + CountWait) {
					play = true;
					audio.PlayOneShot(BgmSource);
					playTime = 0;

					oldTime = 0;							// クリックの前回値

					if (awaPut != null) {
						awaPut.enable = true;				// 泡を動かす
					}
					// Treats the first frame as already pressed, so a hit on that frame is not
					// judged.
					btnDown = true;

					WaveControl.waveMove = true;			// 波を動かす
				}
			}
		}
		else if (over == false) {							// メインプレイ二 

			playTime +=Time.deltaTime;	
			rhythm +=Time.deltaTime;
			
			if (RhythmInd) {
				if (WaveControl.lastWaveCenter < 20) {
					if (flush_spr != null) {
						flush_spr.flush = true;
					}
				}
			}
			
			if (touchPlay) {								// ビンの動きによるプレイ

				// A hit is judged only if the previous frame had none; bottleHit is cleared here,
				// so GuitarBottle must report it again, and back-to-back hit frames count once.
				if (GuitarBottle.bottleHit) {				// ビンの及んだ位置で判定する



					GuitarBottle.bottleHit = false;			// 状態変更するけど・・・・
					if (btnDown == false) {
						if (TimeCheck() > 0) {
							iPhoneUtils.Vibrate ();
						}
						print ("time : "+ (playTime - oldTime));
						if (TamSource != null) {
							audio.PlayOneShot(TamSource);
						}
						oldTime = playTime;
					}
					btnDown = true;
				}
				else {
					btnDown = false;
				}
			}

			// playTime restarts at 0 with the BGM, so the round ends when the clip's length has
			// elapsed.
			if (playTime > BgmSource.length) {						// BGM消化完了
				over = true;
				if (awaPut != null) {
					awaPut.enable = false;							// 泡を止める
				}
			}
		}	
		else {															// 終了時の演出
			exitWait--;
			if (GuitarBottle.bottleHit == false || exitWait < 0) {		// ビンを戻した時に次に行く
				play = false;
				over = false;
				Application.LoadLevel(NextScene);			// ゲーム選択画面に戻る
			}
		}

		if (GlobalWork.Score > GreatScoreMax) {
			GlobalWork.Score = GreatScoreMax;
		}


		if (scoreBoad != null) {
			scoreBoad.Score = GlobalWork.Score;
		}

		if (debugpos != null) {								// 波の中心を表示するハンドル
			Vector3 pos = debugpos.transform.position;
			pos.y = WaveControl.lastWaveCenter;
			debugpos.transform.position = pos;
		}
	}

	void BackHome() {
		PlistMain.PlayListStart = 3;							// GUITARゲーム有効
		Application.LoadLevel(HomeScene);
	}
	
}
