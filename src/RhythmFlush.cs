/*
 * Pulses a SimpleSprite tinted with FlushColor. Setting flush raises alpha up to a cap, then the
 * flag clears itself and alpha decays back to 0.
 */
using UnityEngine;

public class RhythmFlush : MonoBehaviour {
	public bool flush;
	public bool grate;

	public Color FlushColor=Color.white;

	private SimpleSprite rf;
	private float alpha;

	// Use this for initialization
	void Start () {
		rf=gameObject.GetComponent<SimpleSprite>();
		flush=false;
		alpha=0.0f;
	}

	void setAlpha(){
		Color c=FlushColor;
		c.a=alpha;
		rf.Color=c;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Normal mode climbs by 0.125 to 0.5 in 4 frames. Grate mode climbs by 0.05 to 0.7 in 14
		// frames and falls just as slowly.
		if(flush){
			if(grate==false){
				alpha+=0.125f;
				if(alpha>0.5f){
					alpha=0.5f;
					flush=false;
				}
			}else{
				alpha+=0.05f;
				if(alpha>0.7f){
					alpha=0.7f;
					flush=false;
				}
			}

		}else{
			if(grate==false){
				alpha-=0.125f;
				if(alpha<0.0f)alpha=0.0f;
			}else{
				alpha-=0.05f;
				if(alpha<0.0f)alpha=0.0f;
			}
		}

		setAlpha();

	}
}
