/*
 * Starts an application request when pressed and, once that request finishes, loads NextScene.
 * PushButton starts the applyApp.ApplyApp coroutine and clears pushing. Update then polls
 * applyApp.runnable: when the request has ended it either changes scene or, if GlobalWork reports
 * a network error, re-arms the button.
 */
using UnityEngine;

public class AppyBtn : MonoBehaviour {
	
	/// <summary>
	/// True while presses are accepted; false from the moment the request starts until it ends, and
	/// set true again only when it ended with a network error.
	/// </summary>
	private bool pushing = true;
	public string NextScene = string.Empty;

	void Start () {
	}
	
	void Update () {
		if (pushing == false) {
			if (applyApp.runnable == false) {
				GameObject gwg = GameObject.Find("GlobalWork");
				GlobalWork gw = gwg.GetComponent<GlobalWork>();
				if (gw.NET_ERROR == false) {
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
					Application.LoadLevel(NextScene);
				} else {
					pushing = true;
				}
			}
		}
	}
	
	void PushButton() {
		if (pushing == true) {
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			if (AlertWin.netConnectCheck(true) == true) {
				GameObject gwg = GameObject.Find("GlobalWork");
				GlobalWork gw = gwg.GetComponent<GlobalWork>();
				// With NetDebug on, an empty nickname is replaced first, so debugging never hits
				// the nickname alert.
				if (gw.NetDebug == true && gw.NICKNAME.CompareTo(string.Empty) == 0) {
					gw.NICKNAME = "NoName2";
				}
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
				// An empty nickname blocks the request and shows an alert asking the user to enter
				// one; pushing stays true so the button can be pressed again.
				if (gw.NICKNAME.CompareTo(string.Empty) != 0) {
					StartCoroutine(applyApp.ApplyApp());
					pushing = false;
				} else {
					AlertWin.alertWin(string.Empty, "ニックネームを入力してください");
				}
			}
		}
	}

}
