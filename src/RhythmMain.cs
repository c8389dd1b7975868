/*
 * Runs the rhythm round: a count-in clip, then the backing track, during which shakes or taps are
 * timed against multiples of JustTime and scored into GlobalWork, then a short wait before loading
 * NextScene. It drives AwaPut, SplashLing, RhythmFlush and the score display by setting their
 * public fields.
 */
using UnityEngine;

public class RhythmMain : MonoBehaviour {

	public bool seCount=false;
	public bool play=false;
	public bool over=false;

	public AwaPut awaPut;

	public AudioClip CountSource;
	public AudioClip BgmSource;
	public AudioClip TamSource;

	public Number33_4 scoreBoad;

	public bool touchPlay=false;
	public GameObject okpref;
	public GameObject grpref;

	public SplashLing splashLing;

	public RhythmFlush flush_spr;


	private float countTime=0;
	private float playTime=0;
	private float rhythm=0;
	private float oldTime=0;

	private bool btnDown=false;

	private bool acsDown=false;
	/// <summary>
	/// Static, so it is shared across instances; when true, a flush pulse is sent every 2 ×
	/// JustTime.
	/// </summary>
	public static bool RhythmInd=false;

	public float JustTime=0.41f;
	public float GreatTime=0.025f;
	public float OkTime=0.1f;
	public float CountWait=0.25f;

	public int GreatScore=5;
	public int OkScore=1;
	public int GreatScoreMax=1500;

	public Vector3 OkGrPos=new Vector3(40,-300,0);

	public string NextScene="ShakeScene";

	private int exitWait=30;


	/// <summary>
	/// The counters live in static GlobalWork fields, so they are zeroed here for each new round.
	/// </summary>
	void Start(){
		GlobalWork.OKCount=0;
		GlobalWork.GreatCount=0;
		GlobalWork.Score=0;
	}

	/// <summary>
	/// Spawns the OK marker and adds OkScore, multiplied by 3 when GAME_ID is 7. Otherwise it
	/// scales by bumpControl.connectCount: 0 or less gives ×1, 1 gives ×2, more gives ×3. Expects
	/// an object named GlobalWork with a numeric GAME_ID.
	/// </summary>
	void okScoreAdd(){

		GameObject gwg=GameObject.Find("GlobalWork");
		GlobalWork gw=gwg.GetComponent<GlobalWork>();

		Instantiate(okpref, OkGrPos, Quaternion.identity);
		GlobalWork.OKCount++;

		if(int.Parse(gw.GAME_ID)==7){
			GlobalWork.Score+=OkScore*3;
		}else if(bumpControl.connectCount<=0){
			GlobalWork.Score+=OkScore;
		}else if(bumpControl.connectCount==1){
			GlobalWork.Score+=OkScore*2;
		}else{
			GlobalWork.Score+=OkScore*3;
		}


	}

	/// <summary>
	/// Uses the same scoring rule with GreatScore, and also triggers the AwaPut burst and the
	/// SplashLing effect.
	/// </summary>
	void greatScoreAdd(){

		GameObject gwg=GameObject.Find("GlobalWork");
		GlobalWork gw=gwg.GetComponent<GlobalWork>();


		Instantiate(grpref, OkGrPos, Quaternion.identity);
		GlobalWork.GreatCount++;
		if(int.Parse(gw.GAME_ID)==7){
			GlobalWork.Score+=GreatScore*3;
		}else if(bumpControl.connectCount<=0){
			GlobalWork.Score+=GreatScore;
		}else if(bumpControl.connectCount==1){
			GlobalWork.Score+=GreatScore*2;
		}else{
			GlobalWork.Score+=GreatScore*3;
		}

		if(awaPut!=null)awaPut.effect=true;
		splashLing.splash=true;
	}
	/// <summary>
	/// Grades the time since the previous hit against one, two and four beats of JustTime, in that
	/// order, returning 2 for great, 1 for OK and 0 for a miss. With JustTime 0.41, an interval of
	/// 0.83 is 0.01 from 0.82 and scores great; an interval of 0.90 is 0.08 off and scores OK.
	/// </summary>
	int TimeCheck(){

		float gap=Mathf.Abs(playTime - oldTime - JustTime);
		if(gap<GreatTime){
			greatScoreAdd();
			return 2;
		}else if(gap<OkTime){
			okScoreAdd();
			return 1;
		}
		gap=Mathf.Abs(playTime - oldTime - JustTime*2);
		if(gap<GreatTime){
			greatScoreAdd();
			return 2;
		}else if(gap<OkTime){
			okScoreAdd();
			return 1;
		}
		gap=Mathf.Abs(playTime - oldTime - JustTime*4);
		if(gap<GreatTime){
			greatScoreAdd();
			return 2;
		}else if(gap<OkTime){
			okScoreAdd();
			return 1;
		}
		return 0;
	}

	// Update is called once per frame
	void Update () {
	
		if(play==false){
			if(seCount==false){
				countTime=0;
				audio.PlayOneShot(CountSource);
				seCount=true;
			}else{
				countTime+=Time.deltaTime;
				if(countTime>(CountSource.length+CountWait)){
					// 演奏タイム
					play=true;
					audio.PlayOneShot(BgmSource);
					playTime=0;
					oldTime=0;

					if(awaPut!=null)awaPut.enable=true;

					// Marks the button as already down, so a touch held through the count-in is
					// not taken as the first hit.
					btnDown=true;

				}
			}
		}else{
			if(over==false){
				playTime+=Time.deltaTime;
				rhythm+=Time.deltaTime;
				if((RhythmInd==true)&&(rhythm>JustTime*2)){
					rhythm=0;
					if(flush_spr!=null)flush_spr.flush=true;
				}

				// An upward jolt above 1.5 counts as a hit and arms acsDown; the next downward
				// jolt below -1 counts as another hit and disarms it, so one swing gives two hits.
				// oldTime moves on with every hit, whether graded or not.
				if(acsDown==false){
					if(Input.acceleration.y>1.5f){
						
						print("time : "+(playTime-oldTime));

						if(TimeCheck()>0){
							iPhoneUtils.Vibrate();
						}
						
						if(TamSource!=null)audio.PlayOneShot(TamSource);

						acsDown=true;
						oldTime=playTime;
					}
				}else if(Input.acceleration.y<-1){					
					print("time : "+(playTime-oldTime));
					if(TimeCheck()>0){
							iPhoneUtils.Vibrate();
					}
					
					if(TamSource!=null)audio.PlayOneShot(TamSource);
					acsDown=false;
					oldTime=playTime;
				}

				if(touchPlay==true){
					// Only the press edge counts, so holding the button scores once.
					if(Input.GetMouseButton(0)){
						if(btnDown==false){
							//ボタンが押された時
							if(TimeCheck()>0){
								iPhoneUtils.Vibrate();
							}
							
							print("time : "+(playTime-oldTime));
							if(TamSource!=null)audio.PlayOneShot(TamSource);
	
							oldTime=playTime;
						}
						btnDown=true;
					}else{
						btnDown=false;
					}
				}
				
				// Play ends when the elapsed time passes the track length, and the spawner is
				// stopped.
				if(playTime>(BgmSource.length)){
					over=true;
					if(awaPut!=null)awaPut.enable=false;
				}
			}else{

				// Leaves after a touch or after about 31 frames.
				exitWait--;
				if((Input.GetMouseButton(0))||(exitWait<0)){
					play=false;
					over=false;
					Application.LoadLevel(NextScene);
				}
			}
		}

		// The score is clamped every frame, in every phase, and copied to the board, which redraws
		// in its own Update.
		if(GlobalWork.Score>GreatScoreMax)GlobalWork.Score=GreatScoreMax;
		if(scoreBoad!=null)scoreBoad.Score=GlobalWork.Score;
	}
}
