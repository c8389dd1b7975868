/*
 * Shows Score as up to ten digits plus separators in slots 3, 7 and 11, laid out again every
 * Update; leading zeros are moved to z -1000 and shown glyphs are packed left to right from this
 * position.
 */
using UnityEngine;

public class Number27_10 : MonoBehaviour {

	public GameObject numPref;
	public GameObject omake = null;
	public int Score;
	
	public float omake_pos = 24;
	
	private Number33[] numb = new Number33[13];
	private GameObject[] numgo = new GameObject[13];
	
	void Start () {
		if(numPref != null){
			Vector3 ppos = transform.position;
			for(int i = 0 ; i < 13; i ++){
				numgo[i] = Instantiate(numPref, ppos, Quaternion.identity) as GameObject;
				numgo[i].transform.parent = this.transform;
				
				numb[i] = numgo[i].GetComponent<Number33>();
			}
		}
	}
	
	/// <summary>
	/// Returns true once a glyph is shown; separators get 11 after a shown digit, and leading digit
	/// and separator slots get 10.
	/// </summary>
	bool numset(int num, int sssc, bool zs){
		
		if(num == 3 || num == 7 || num == 11){
			if(zs){
				numb[num].setNum(11);
				return true;
			}else{
				numb[num].setNum(10);
				return false;
			}
		}else{
			if(sssc > 0){
				numb[num].setNum(sssc);
				return true;
			}else{
				if(zs){
					numb[num].setNum(0);
					return true;
				}else{
					numb[num].setNum(10);
					return false;
				}
			}
		}
	}
	
	public void ScoreSet(int sc){
		// Above this cap the digit slots read 1,999,999,999 and positions are kept as they were.
		if(sc > 1999999999){
			numb[0].setNum(9);
			numb[1].setNum(9);
			numb[2].setNum(9);
			numb[4].setNum(9);
			numb[5].setNum(9);
			numb[6].setNum(9);
			numb[8].setNum(9);
			numb[9].setNum(9);
			numb[10].setNum(9);
			numb[12].setNum(1);
		}else{
			int pc = sc;
			bool zs = false; //ゼロサプレス
			int x = 1000000000; //サバキ
			int wsc = pc / x;
			Vector3 ppos = transform.position;
			
			Vector3 hpos = transform.position;
			hpos.z = -1000;
			
			// Example 1234: slot 4 is the first shown, at x+0; the separator goes at x+18, slots
			// 2, 1 and 0 at x+28, 48 and 68, and omake at x+92.
			for(int i = 12; i > 0; i --){
				zs = numset(i,wsc,zs);
				
				if(i != 3 && i != 7 && i != 11){
					if(zs){
						numgo[i].transform.position = ppos;
						ppos.x += 20;
					}else{
						numgo[i].transform.position = hpos;
					}
					
					pc -= (wsc * x);
					if(i != 0){
						x = x / 10;
						wsc = pc / x;
					}
				}else{
					if(zs){
						ppos.x -= 2;
						numgo[i].transform.position = ppos;
						ppos.x += 10;
					}else{
						numgo[i].transform.position = hpos;
					}
				}
			}
			// Slot 0 is always shown, so a score of 0 reads 0.
			numset(0,wsc,true);
			numgo[0].transform.position = ppos;
			
			if(omake != null){
				ppos.x += omake_pos;
				omake.transform.position = ppos;
			}
				
		}
	}
	
	void Update () {
		ScoreSet(Score);
	}
}
