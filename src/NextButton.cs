/*
 * After the first PushButton call, Update counts frames down and then loads NextScene; later calls
 * do nothing.
 */
using UnityEngine;

public class NextButton : MonoBehaviour {
	private bool pushing = true;
	public string NextScene = string.Empty;
	public GameObject runPrefab;
	
	private int nextWait = 20;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!pushing && nextWait > 0){
			nextWait--;
			if(nextWait <= 0){
				Application.LoadLevel(NextScene);
			}
			
		}
	}
	
	void PushButton(){
		if(pushing){
		
			// A spawned runPrefab gets 100 frames before the scene loads; without one, a wait of 1
			// loads it on the next Update.
			if(runPrefab != null){
				Instantiate(runPrefab,
							transform.position,
							Quaternion.identity);
				
				nextWait = 100;
			}else{
				nextWait = 1;
			}
			
			pushing = false;
		}
	}
	
	void testdele(string mes){
		print(mes);
	}
	
}
