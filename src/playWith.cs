using UnityEngine;

public class playWith : MonoBehaviour {
	
	public float dispX = -9.0f;

	public loadIcon2 loadIcon;
	
	public Number27_2 kcount;
	
	// Use this for initialization
	void Start () {
		// Runs only when at least one peer joined. The count includes the local player, so one
		// peer shows 2. The icon comes from the first peer.
		if(bumpControl.connectCount > 0){
			
			kcount.Num = (bumpControl.connectCount + 1);
			
			StartCoroutine(loadIcon.LoadIcon( (string)bumpControl.iurlList[0] ));
			Vector3 pp = this.transform.position;
			pp.x = dispX;
			this.transform.position = pp;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
