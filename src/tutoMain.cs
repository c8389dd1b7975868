using UnityEngine;

public class tutoMain : MonoBehaviour {

	public string HomeScene="PlayListScene";
	public string NextScene="RhythmScene";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BackHome()
	{
		print ("Back Home");
		// Reset before leaving so the play list scene starts over.
		PlistMain.PlayListStart=0;
		Application.LoadLevel(HomeScene);
	}

	public void GoNext(){
		Application.LoadLevel(NextScene);
	}

}
