/*
 * Landscape counterpart of CameraAjust: picks the landscape side from AlertWin.getOsVer, frees
 * memory and adjusts the camera in Awake, then runs the same indicator-closing and Android quit
 * logic with a 15-frame countdown.
 */
using UnityEngine;

public class CameraAjust2 : MonoBehaviour {
	public bool indClose = true;
	private int wait = 15;
	
	void Awake () {
		print ("unidef ad");
		
		// OS version 8 or lower gets LandscapeLeft, anything higher LandscapeRight.
		if (AlertWin.getOsVer() <= 8) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		} else {
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}

		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		AdjustMainCamera();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		GameObject gw_go = GameObject.Find("GlobalWork");
		GlobalWork gw = gw_go.GetComponent<GlobalWork>();
		if (gw.network_count == 0 && indClose) {
			AlertWin.indicatorClose();
		}
		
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
	
	void AdjustMainCamera ()
	{
		// Only Android changes the size; other platforms keep the camera's scene setting. Screens
		// up to 800 pixels tall use 240, taller ones 250.
		if (Application.platform == RuntimePlatform.Android) {
			// for Tegra note 
			if (Screen.height <= 800) {
				float pscHeight = 240.0f;
				Camera.main.orthographicSize = pscHeight;
				Debug.Log ("android player screen height = " + pscHeight);
			} else {
				float pscHeight = 250.0f;
				Camera.main.orthographicSize = pscHeight;
				Debug.Log ("android player screen height = " + pscHeight);
			}

		}
	}
}
