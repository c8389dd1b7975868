/*
 * Shows the last play's score, counts and rank, sends the play report once on a first visit,
 * offers Facebook or Twitter sharing, and resets the bump connection count when leaving for
 * another scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class resultMain : MonoBehaviour {
	
	public string NextScene = "PresentScene";
	public string HomeScene = "PlayListScene";
	public string SettingScene = "SettingScene";
	
	public AudioClip ResultSource;
	
	public Number44_4 score;
	public Number27_2 great;
	public Number27_2 okscr;
	public PackedSprite rank;
	public PlayList rankSwin;
	public GameObject kanpaiWin;
	public GameObject resultBoard;
	/// <summary>
	/// When true, Start plays the result sound and schedules the play report, then clears it so a
	/// revisit does neither.
	/// </summary>
	static public bool reslutFirst = false;
	
	private bool GoFaceBook = false;
	private bool GoTwitter = false;
	private int playgamewait = 0;
	
	private int snsOpenWait = 30;
	private bool shearbtn = true;
	
	// Use this for initialization
	void Start () {
		
		GameObject gwg = GameObject.Find ("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
		// Zeroing network_count ends any UIManMan input block carried into this scene.
		gw.network_count = 0;
		rankSwin.isEnable = false;
		
		if(int.Parse(gw.GAME_ID) == 9){
			Vector3 p = resultBoard.transform.position;
			p.x = 512;
			resultBoard.transform.position = p;
			p = kanpaiWin.transform.position;
			p.x = 0;
			kanpaiWin.transform.position = p;
		}
		
		if(reslutFirst){
			playgamewait = 10;
			reslutFirst = false;
			audio.PlayOneShot(ResultSource);
		}
		
		if(score != null){
			score.Score = GlobalWork.Score;
		}

		if(great != null){
			great.Num = GlobalWork.GreatCount;
		}
		
		if(okscr != null){
			okscr.Num = GlobalWork.OKCount;
		}
		
		if(rank != null){
			
			// The rank thresholds scale with this: game 7 triples them, game 8 doubles them, and
			// otherwise one bump peer doubles and two or more triple them.
			int rankXx = 1;
			if(int.Parse(gw.GAME_ID) == 7){
				rankXx = 3;
			}else if(int.Parse(gw.GAME_ID) == 8){
				rankXx = 2;
			}else if(bumpControl.connectCount == 1){
				rankXx = 2;
			}else if(bumpControl.connectCount >= 2){
				rankXx = 3;	
			}
			
			// Example: RANK_C 1000 with two peers makes the bar 3000, so a score of 2500 plays
			// animation 0.
			if(GlobalWork.Score < gw.RANK_C * rankXx){
				rank.PlayAnim(0);
			}else if(GlobalWork.Score < gw.RANK_B * rankXx){
				rank.PlayAnim(1);
			}else if(GlobalWork.Score < gw.RANK_A * rankXx){
				rank.PlayAnim(2);
			}else if(GlobalWork.Score < gw.RANK_S * rankXx){
				rank.PlayAnim(3);
			}else{
				// Only game 7 at the top rank enables rankSwin.
				rank.PlayAnim(4);
				if(int.Parse(gw.GAME_ID) == 7){
					rankSwin.isEnable = true;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		GameObject gwg = GameObject.Find ("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
		// While the 10-frame wait runs, Update returns early; the last frame starts
		// GetStatus.playGame with the score and game id.
		if(playgamewait > 0){
			playgamewait --;
			if(playgamewait <= 0){
				print ("Play Game Send!!");
				StartCoroutine (GetStatus.playGame (GlobalWork.Score, int.Parse(gw.GAME_ID)));
			}
			return;
		}

		if((GoTwitter == true) && (GetStatus.runnable == false)){
			snsOpenWait --;
			if(snsOpenWait < 0){
				GoTwitter = false;
				Application.LoadLevel ("OpenTwitter");
			}
		}

	}
	
	public void BackHome(){
		print("Back Home");
		PlistMain.PlayListStart = 0;
		// Each exit zeroes bumpControl.connectCount so the next result and play screens do not
		// count old peers.
		bumpControl.connectCount = 0;
		Application.LoadLevel(HomeScene);
	}
	
	/// <summary>
	/// Like BackHome but with PlayListStart 3.
	/// </summary>
	void OneMoreClick(){
		PlistMain.PlayListStart = 3;
		bumpControl.connectCount = 0;
		Application.LoadLevel(HomeScene);
	}
	
	void ouboClick(){
		
		bumpControl.connectCount = 0;
		
		Application.LoadLevel(NextScene);
	}
	
	/// <summary>
	/// Works once until ShearDele gets a non-zero reply; a failed network check returns before the
	/// button is disabled, and any other SNSSETTING disables it without a dialog.
	/// </summary>
	void ShearClick(){
		if(shearbtn == true){
			GameObject gwg = GameObject.Find ("GlobalWork");
			GlobalWork gw = gwg.GetComponent<GlobalWork>();
			
			if((gw.SNSSETTING == 1)||(gw.SNSSETTING == 2)){
				if(!AlertWin.netConnectCheck(true)){
					return;
				}
				AlertWin.alertConf ("シェア",gw.SNS_MSG0 + GlobalWork.Score + gw.SNS_MSG1,gameObject.name,"ShearDele");
			}
			
			shearbtn = false;
		}
	}
	
	void ShearDele(string msg){
		// Reply 0 posts the score message: SNSSETTING 2 to the Facebook feed with FeedDele as
		// result handler, 1 as a tweet built from the stored Twitter token fields.
		if(int.Parse(msg) == 0){
			GameObject gwg = GameObject.Find ("GlobalWork");
			GlobalWork gw = gwg.GetComponent<GlobalWork>();
			
			if(gw.SNSSETTING == 2){
				gw._facebook.SetResultDelegate(gameObject.name,"FeedDele");
				Dictionary<string, string> feed = new Dictionary<string, string>();
				feed.Add("message", gw.SNS_MSG0 + GlobalWork.Score + gw.SNS_MSG1);
				
			   	StartCoroutine(gw._facebook.Request("me/feed", feed, "POST"));
			}else if(gw.SNSSETTING == 1){
				
				TwitterControl.m_AccessTokenResponse = new Twitter.AccessTokenResponse();
				TwitterControl.m_AccessTokenResponse.UserId = TwitterControl.TWITTER_USER_ID;
				TwitterControl.m_AccessTokenResponse.ScreenName = TwitterControl.TWITTER_USER_SCREEN_NAME;
				TwitterControl.m_AccessTokenResponse.Token = TwitterControl.TWITTER_USER_TOKEN;
				TwitterControl.m_AccessTokenResponse.TokenSecret = TwitterControl.TWITTER_USER_TOKEN_SECRET;
				StartCoroutine(Twitter.API.PostTweet(gw.SNS_MSG0 + GlobalWork.Score + gw.SNS_MSG1,TwitterControl.consumerKey,TwitterControl.consumerSecret,TwitterControl.m_AccessTokenResponse,new Twitter.PostTweetCallback(OnPostTweet)));
				
			}
		}else{
			shearbtn = true;
		}
	}
	
	private void FeedDele(string msg){
		print("fb dele" + msg);
		// Runs for any Facebook result, while OnPostTweet does this only on success.
		StartCoroutine (GetStatus.playGame (50, 10));
	}
	
	private void OnPostTweet(bool success, string err, int errcode)
    {
        if (success)
        {
			StartCoroutine (GetStatus.playGame (50, 10));
        }
        print ("OnPostTweet-" + (success ? "succedded." : "failed."));
    }
	
	public void GoPresent(){
		// Sets the shared navigation state that GNavi and GNaviButtom read, then leaves like the
		// other exits.
		GNavi.GNaviState = 2;
		
		bumpControl.connectCount = 0;
		Application.LoadLevel(NextScene);
	}
	
	public void GoSetting(){
		GNavi.GNaviState = 3;
		
		bumpControl.connectCount = 0;
		Application.LoadLevel(SettingScene);
	}
	
}
