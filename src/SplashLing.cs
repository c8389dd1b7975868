/*
 * Plays a one-shot spinning, growing splash effect on a PackedSprite when splash is set, starting
 * from zero scale so it is invisible until triggered.
 */
using UnityEngine;

public class SplashLing : MonoBehaviour {
	public bool splash;
	public Vector3 scl=new Vector3(0,0,1);

	private int mod=0;
	private float alfa;
	PackedSprite ps;
	// Use this for initialization
	void Start () {
		ps=gameObject.GetComponent<PackedSprite>();
		setAlpha(0.0f);
		splash=false;
		mod=0;
		scl=new Vector3(0,0,1);
		transform.localScale=scl;
	}

	void setAlpha(float a){
		Color c=Color.white;
		c.a=a;
		ps.Color=c;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(splash==true){

			ps.Hide(false);
			transform.Rotate(0,0,-10);
			// mod 0 fades in by 0.05 until alpha passes 0.7 (15 frames), and mod 1 to 10 holds for
			// 9 frames. Then alpha falls by 0.025 per frame; once it goes below 0, the state
			// resets and splash clears.
			if(mod==0){
				alfa+=0.05f;
				if(alfa>0.7f){
					mod=1;
				}
			}else{
				if(mod<10){
					mod++;
				}else{
					alfa-=0.025f;
					if(alfa<0f)
					{
						mod=0;
						splash=false;
						scl.x=0.0f;
						scl.y=0.0f;
					}
				}
			}
			setAlpha(alfa);

			// Scale grows by 0.05 per frame only while the effect is still active.
			if(splash==true){
				scl.x+=0.05f;
				scl.y+=0.05f;
				transform.localScale=scl;
			}
		}


	}
}
