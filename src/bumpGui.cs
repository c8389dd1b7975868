/*
 * Drives the bump screen: Start shows the indicator, Update closes it once bumpControl reports
 * ready and shows each new peer one per frame, and NextScene or BackScene stop the session and
 * leave.
 */
using UnityEngine;

public class bumpGui:MonoBehaviour 
{
	public bumpControl bumpc;
	public SpriteText bumpText;
	public loadIcon2 loadIcon;
	public GameObject window;
	public GameObject board;
	
	private int connectCount = 0;
	
	private bool bumpReady = false;
	
	public PackedSprite header;
	public PackedSprite bumpbg;
	private int nextSceneWait = 0;
	
	static public string returnScene = "PlayListScene";

	static public string nextScene = "rhythmTutoScene";
	
	/// <summary>
	/// Frames during which NextScene and BackScene are ignored; set to 10 after each new peer and
	/// by bumpControl on a game id mismatch.
	/// </summary>
	public int bumpStartWait = 30;
	
	// Use this for initialization
	void Start () {
		GameObject gwg = GameObject.Find ("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
	
		if(header != null){
			// Header and background animations are chosen by GAME_ID; games 8 and 5 leave bumpbg
			// as it is.
			if(int.Parse(gw.GAME_ID) == 8){
				header.PlayAnim(2);
			}else if(int.Parse(gw.GAME_ID) == 5){
				header.PlayAnim(1);
			}else if(int.Parse(gw.GAME_ID) == 6){
				header.PlayAnim(3);
				bumpbg.PlayAnim(1);
			}else{
				header.PlayAnim(0);
				bumpbg.PlayAnim(0);
			}
		}
	
		connectCount = 0;
		bumpControl.connectCount = 0;
		
		bumpReady = false;
		
		AlertWin.indicatorMake();
	}
	
	public void OnBumpStart(){
		bumpc.BumpStart();
	}
	
	// Update is called once per frame
	void Update () {
		
		GameObject gwg = GameObject.Find ("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
		if(bumpStartWait > 0){
			bumpStartWait--;
		}
		
		// Zeroing network_count lets UIManMan stop blocking UI input; the local flag makes this
		// run once.
		if(!bumpReady && bumpControl.bumpReady){
			AlertWin.indicatorClose();
			gw.network_count = 0;
			bumpReady = true;
		}
		
		// The local count trails bumpControl's, so several peers arriving together are shown one
		// per frame, each using its index into the aligned name and URL lists.
		if(connectCount < bumpControl.connectCount){
			if(int.Parse(gw.GAME_ID) != 5){
				bumpText.Text = bumpControl.nameList[connectCount]+"と\nセッション！";
			}else{
				bumpText.Text = bumpControl.nameList[connectCount]+"とセッション！";
			}
			
			if(loadIcon != null){
				StartCoroutine(loadIcon.LoadIcon( (string)bumpControl.iurlList[connectCount] ));
			}
			
			connectCount ++;
			
			if(window != null){
				Vector3 pp = window.transform.position;
				pp.x = 0;
				window.transform.position = pp;
			}
			
			bumpStartWait = 10;
			
			if(board != null){
				Vector3 pp = board.transform.position;
				pp.x = 1024;
				board.transform.position = pp;
			}
		}
	}
	
    void OnGUI(){
		if(bumpc != null){
		}
    }
	
	public void NextScene(){
		
		if(bumpStartWait > 0 ){
			return;
		}
		
		GameObject gwg = GameObject.Find ("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
		if(bumpc != null){
			bumpc.BumpStop();
		}
		
		// If ready never came, the indicator opened in Start is still showing and is closed here.
		if(!bumpReady){
			gw.network_count = 0;
			AlertWin.indicatorClose();
		}
		
		Application.LoadLevel(nextScene);
	}
	
	public void BackScene(){
		if(bumpStartWait > 0){
			return;	
		}
		
		GameObject gwg = GameObject.Find ("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
		if(bumpc != null){
			bumpc.BumpStop();
		}
		
		if(!bumpReady){
			gw.network_count = 0;
			AlertWin.indicatorClose();
		}
		
		Application.LoadLevel(returnScene);
	}
}
