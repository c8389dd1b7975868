/*
 * Renders Score as a four-digit number by cloning a Number33 prefab four times in Start and, on
 * every Update, splitting Score into digits for those clones. ScoreSet needs Start to have run
 * with numPref set.
 */
using UnityEngine;

public class Number33_4 : MonoBehaviour {

	public Number33 numPref;

	private Number33 num0,num1,num2,num3;

	public int Score=1234;

	// Use this for initialization
	void Start () {

		if(numPref!=null){
			Vector3 vc=transform.position;

			// Each clone steps 24 units further left in world space, so num0 is the ones digit and
			// num3 the thousands.
			num0=Instantiate(numPref, vc, Quaternion.identity) as Number33;
			vc.x-=24;
			num1=Instantiate(numPref, vc, Quaternion.identity) as Number33;
			vc.x-=24;
			num2=Instantiate(numPref, vc, Quaternion.identity) as Number33;
			vc.x-=24;
			num3=Instantiate(numPref, vc, Quaternion.identity) as Number33;
		}

	}

	/// <summary>
	/// Values above 9999 show 9999. Leading zeros are hidden with setNum(10) until a nonzero digit
	/// is met, and the ones digit always shows. So 305 becomes blank, 3, 0, 5, and 0 shows as a
	/// lone 0.
	/// </summary>
	public void ScoreSet(int sc){
	
		if(sc>9999){
			num0.setNum(9);
			num1.setNum(9);
			num2.setNum(9);
			num3.setNum(9);
		}else{
			int sc2=sc;
			int s2=0;
			bool hit=false;
			s2=(sc2/1000);
			if(s2>0){
				hit=true;
				num3.setNum(s2);
			}else{
				num3.setNum(10);
			}
			sc2-=s2*1000;

			s2=sc2/100;
			if(s2>0){
				hit=true;
				num2.setNum(s2);
			}else{
				if(hit==true){
					num2.setNum(0);
				}else{
					num2.setNum(10);
				}
			}
			sc2-=s2*100;
			
			s2=sc2/10;
			if(s2>0){
				hit=true;
				num1.setNum(s2);
			}else{
				if(hit==true){
					num1.setNum(0);
				}else{
					num1.setNum(10);
				}
			}
			sc2-=s2*10;

			if(sc2>0){
				hit=true;
				num0.setNum(sc2);
			}else{
				num0.setNum(0);
			}
			
		}
	}

	// Update is called once per frame
	void Update () {
		ScoreSet(Score);
	}
}
