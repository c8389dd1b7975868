using UnityEngine;

public class BottomAjust : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector3 pos = transform.position;
		// iPhone uses -360 and other platforms -400, matching the camera sizes in CameraAjust.
		if (Application.platform == RuntimePlatform.IPhonePlayer ) {
			pos.y = -360.0f;
		} else if( Application.platform == RuntimePlatform.Android ) {
			pos.y = -400.0f;
		} else {
			pos.y = -400.0f;
		}
		transform.position = pos;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
