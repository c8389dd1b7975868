/*
 * Spawns AwaMove copies from three prefabs at random positions. While enabled, each frame has a
 * putRate chance of spawning putCount ordinary ones. Setting effect fires a one-time burst of
 * effPutCount faster, shorter-lived ones, after which Update clears the flag.
 */
using UnityEngine;

public class AwaPut : MonoBehaviour {

	public bool enable=false;
	public bool effect=false;
	public float putRate=0.5f;
	public int putCount=1;
	public int effPutCount=64;

	public AwaMove awaL;
	public AwaMove awaM;
	public AwaMove awaS;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Picks a prefab by weighted chance and randomizes its motion. Ordinary spawns come out about
	/// 35% large, 39% medium and 26% small (0.65 × 0.6 and 0.65 × 0.4); burst spawns come out 50%,
	/// 37.5% and 12.5%. Positions fall in x from -240 to 240 and y from -400 to 320, at z 50.
	/// </summary>
	void awaPush(bool eff){
		AwaMove aw=null;

		if(eff==false){
			if(Random.value>0.65f){
				if(awaL!=null)aw=Instantiate(awaL,new Vector3(Random.value*480-240,Random.value*720-400,50f),Quaternion.identity) as AwaMove;
			}else{
				if(Random.value>0.4f){
					if(awaM!=null)aw=Instantiate(awaM,new Vector3(Random.value*480-240,Random.value*720-400,50f),Quaternion.identity) as AwaMove;
				}else{
					if(awaS!=null)aw=Instantiate(awaS,new Vector3(Random.value*480-240,Random.value*720-400,50f),Quaternion.identity) as AwaMove;
				}
			}
		}else{
			if(Random.value>0.5f){
				if(awaL!=null)aw=Instantiate(awaL,new Vector3(Random.value*480-240,Random.value*720-400,50f),Quaternion.identity) as AwaMove;
			}else{
				if(Random.value>0.25f){
					if(awaM!=null)aw=Instantiate(awaM,new Vector3(Random.value*480-240,Random.value*720-400,50f),Quaternion.identity) as AwaMove;
				}else{
					if(awaS!=null)aw=Instantiate(awaS,new Vector3(Random.value*480-240,Random.value*720-400,50f),Quaternion.identity) as AwaMove;
				}
			}
		}

		// A missing prefab leaves aw null, so nothing is configured. Ordinary life is 10 to 30
		// with speed 0.5 to 1.3; burst life is 10 to 20 with speed 2.0 to 2.5.
		if(aw!=null){
			if(eff==false){
				aw.AwaLife=(int)(20.0f*Random.value)+10;
				aw.AwaYure=Random.value*0.8f;
				aw.AwaSpeed=Random.value*0.8f+0.5f;
				aw.effect=false;
			}else{
				aw.AwaLife=(int)(10.0f*Random.value)+10;
				aw.AwaYure=Random.value*0.4f;
				aw.AwaSpeed=Random.value*0.5f+2.0f;
				aw.effect=true;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		
		if(enable){
			if(Random.value<putRate){
				for(int i=0;i<putCount;i++){
					awaPush(false);
				}
			}
			if(effect){
				effect=false;
				for(int j=0;j<effPutCount;j++){
					awaPush(true);
				}
			}
		}
		
	}
}
