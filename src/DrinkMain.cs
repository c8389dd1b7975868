/*
 * Chooses the header animation from GlobalWork's GAME_ID and resets network_count at Start; GoNext
 * clears pushing so the next Update loads NextScene, with exitstat preventing repeat loads.
 */
using UnityEngine;

public class DrinkMain : MonoBehaviour {
	private bool exitstat = false;
	public PackedSprite header;
	public string NextScene = "resultScene";
	private bool pushing = true;
	
	// Use this for initialization
	void Start () {
		GameObject gw_go = GameObject.Find("GlobalWork");
		GlobalWork gw = gw_go.GetComponent<GlobalWork>();
		// GAME_ID must parse as an integer; 8, 5, 6 and 9 map to animations 2, 1, 3 and 4, others
		// to 0.
		if (int.Parse(gw.GAME_ID) == 8){
			header.PlayAnim(2);
		} else if (int.Parse(gw.GAME_ID) == 5){
			header.PlayAnim(1);
		} else if (int.Parse(gw.GAME_ID) == 6){
			header.PlayAnim(3);
		} else if (int.Parse(gw.GAME_ID) == 9){
			header.PlayAnim(4);
		} else {
			header.PlayAnim(0);
		}
		gw.network_count = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!exitstat) {
			if (!pushing){
				pushing = true;
				exitstat = true;
				Application.LoadLevel(NextScene);	
			}
		}
	}
	
	/// ////////////////
	/// 
	public void GoNext() {
		if (pushing) {
			pushing = false;
		}
	}
}
