using UnityEngine;

public class GNaviButtom : MonoBehaviour {
	
	public int myStat;
	public int naviStat;
	
	private PackedSprite ps;
	
	void Awake(){
		ps = gameObject.GetComponent<PackedSprite>();
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		naviStat = GNavi.GNaviState;
		
		// Frame 1 shows while the shared state equals myStat, and frame 0 otherwise. This is
		// re-checked every frame.
		if(GNavi.GNaviState == myStat){
			ps.PlayAnim(1);
		}else{
			ps.PlayAnim(0);
		}
	}
}
