/*
 * Gives the same four-digit score display as Number33_4, but numPref is a plain GameObject whose
 * Number33 is fetched with GetComponent. Each digit is made a child of this object, so the number
 * moves and turns with it. ScoreSet runs from Update with the public Score and uses the same
 * leading-zero rule.
 */
using UnityEngine;

public class Number33_4_v : MonoBehaviour {

	public GameObject numPref;

	private GameObject nn0,nn1,nn2,nn3;
	private Number33 num0,num1,num2,num3;

	public int Score=1234;

	// Use this for initialization
	void Start () {
		
		if(numPref!=null){
			Vector3 vc=new Vector3(0,0,0);
			Vector3 ofs=new Vector3(0,0,0);
			
			// Each clone is created at the world origin and then parented. localPosition and
			// localRotation are set after the parent is assigned, so the offsets 0, -24, -48 and
			// -72 are measured in this object's space rather than the world.
			nn0=Instantiate(numPref, vc, Quaternion.identity) as GameObject;
			nn0.transform.parent=transform;
			nn0.transform.localPosition=ofs;
			nn0.transform.localRotation=Quaternion.identity;
			num0=nn0.GetComponent<Number33>();

			ofs.x-=24;
			nn1=Instantiate(numPref, vc, Quaternion.identity) as GameObject;
			nn1.transform.parent=transform;
			nn1.transform.localPosition=ofs;
			nn1.transform.localRotation=Quaternion.identity;
			num1=nn1.GetComponent<Number33>();

			ofs.x-=24;
			nn2=Instantiate(numPref, vc, Quaternion.identity) as GameObject;
			nn2.transform.parent=transform;
			nn2.transform.localPosition=ofs;
			nn2.transform.localRotation=Quaternion.identity;
			num2=nn2.GetComponent<Number33>();

			ofs.x-=24;
			nn3=Instantiate(numPref, vc, Quaternion.identity) as GameObject;
			nn3.transform.parent=transform;
			nn3.transform.localPosition=ofs;
			nn3.transform.localRotation=Quaternion.identity;
			num3=nn3.GetComponent<Number33>();
		}
		
	}
	
	/// <summary>
	/// Digits are peeled off by integer division. For 1005, num3 gets 1005/1000 = 1. Then 5/100 = 0
	/// shows as 0 because a higher digit was already set, 5/10 = 0 shows as 0 likewise, and num0
	/// gets 5.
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
