/*
 * Forces portrait orientation and frees unused memory on wake, then sets the main camera's
 * orthographic size per platform at Start. Every frame it closes the AlertWin indicator when
 * GlobalWork's network_count is zero, closes it once more after five frames, and on Android quits
 * while Menu is held.
 */
using UnityEngine;

public class CameraAjust : MonoBehaviour {
	public bool indClose = true;
	public bool hosei = true;
	private int wait = 5;
	
	void Awake () {
		Screen.orientation = ScreenOrientation.Portrait;
		print("Portrait");
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	// Use this for initialization
	void Start () {
		AdjustMainCamera();
	}
	
	// Update is called once per frame
	void Update () {
		GameObject gw_go = GameObject.Find("GlobalWork");
		GlobalWork gw = gw_go.GetComponent<GlobalWork>();
		if (gw.network_count == 0 && indClose) {
			AlertWin.indicatorClose();
		}
		
		// Countdown closes the indicator exactly once, on the fifth frame, even if network
		// requests are still counted.
		if (wait > 0) {
			wait--;
			if (wait == 0 && indClose) {
				AlertWin.indicatorClose();
			}
		}
		// Android終了処理
		if (Application.platform == RuntimePlatform.Android ) {
			if( Input.GetKey(KeyCode.Menu) ) {
				Application.Quit();
			}
		}
	}
	
	/// <summary>
	/// Orthographic size is half the visible height in world units, so 360 shows 720 units; narrow
	/// Android screens taller than 800 pixels get 420 when hosei is set.
	/// </summary>
	void AdjustMainCamera ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			float pscHeight = 360.0f;
			Camera.main.orthographicSize = pscHeight;
			Debug.Log ("iphone player screen height = " + pscHeight);
		} else if (Application.platform == RuntimePlatform.Android) {
			// for Tegra note 
			if (Screen.width < 500) {
				if (Screen.height > 800 && hosei) {
					float pscHeight = 400.0f + 20.0f;
					Camera.main.orthographicSize = pscHeight;
					Debug.Log ("android player screen height = " + pscHeight);
				} else {
					float pscHeight = 400.0f;
					Camera.main.orthographicSize = pscHeight;
					Debug.Log ("android player screen height = " + pscHeight);
				}
			} else {
				float pscHeight = 360.0f;
				Camera.main.orthographicSize = pscHeight;
			}
		} else {
			float pscHeight = 400.0f;
			Camera.main.orthographicSize = pscHeight;
			Debug.Log ("other player screen height = " + pscHeight);
		}
	}
}
