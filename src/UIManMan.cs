using UnityEngine;

public class UIManMan : MonoBehaviour {

	public UIManager uiman;
	
	// Use this for initialization
	void Start () {
		// Input stays blocked until the first Update. After that it is blocked exactly while
		// network_count is above zero.
		uiman.blockInput = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		GameObject gg = GameObject.Find("GlobalWork");
		GlobalWork gw = gg.GetComponent<GlobalWork>();
		
		if(gw.network_count > 0){
			uiman.blockInput = true;
		}else{
			uiman.blockInput = false;
		}
	}
}
