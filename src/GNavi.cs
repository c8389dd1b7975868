using UnityEngine;

public class GNavi : MonoBehaviour {
	
	static public int GNaviState = 0;
	
	public int startStat = 0;
	public int naviState;
	
	public bool hosei;
	
	/// <summary>
	/// Every scene's GNavi overwrites the shared state with startStat on Awake.
	/// </summary>
	void Awake(){
		GNaviState = startStat;
		// The 27-unit shift applies only to screens taller than 800 and at most 500 wide.
		if(hosei && (Screen.height > 800) && (Screen.width <= 500)){
			Vector3 pp = this.transform.position;
			pp.y -= 27;
			this.transform.position = pp;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		naviState = GNaviState;
	}
}
