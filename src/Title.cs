/*
 * On a mouse press after a release, vibrates and loads ProfileScene when GlobalWork's ZID is
 * empty, else NextScene.
 */
using UnityEngine;

public class Title : MonoBehaviour {
	
	public string NextScene = "PlayListScene";
	public string ProfileScene = "Plologue";
	
	/// <summary>
	/// Starts true so a press already held when the scene opens is ignored until the button is
	/// released.
	/// </summary>
	private bool pushing = true;
	
	private GameObject gwg;
	private GlobalWork gw;
	
	// Use this for initialization
	void Start () {
		print ("TitleScene Start ");
		gwg = GameObject.Find ("GlobalWork");
		gw = gwg.GetComponent<GlobalWork>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0)){
			if(pushing == false){
				iPhoneUtils.Vibrate ();
				if(gw.ZID.CompareTo(string.Empty) == 0){
					Application.LoadLevel(ProfileScene);
				}else{
					Application.LoadLevel(NextScene);
				}
				pushing = true;
			}
		}else{
			pushing = false;
		}
	}
}
