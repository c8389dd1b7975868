/*
 * Runs AlertWin's play-mode network check once, when this object awakes.
 */
using UnityEngine;

public class PlauNetCheck : MonoBehaviour {
	
	void Awake() {
		AlertWin.netConnectCheckPlayMode();
        }
}
