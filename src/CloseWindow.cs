using UnityEngine;

public class CloseWindow : MonoBehaviour {
	private bool pushing = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only the first press acts. It shifts the window up by 2048 units.
	/// </summary>
	void PushButton(){
		if(pushing){
		
			Vector3 pp = this.transform.position;
			pp.y += 2048;
			this.transform.position = pp;
			
			pushing = false;
		}
	}
}
