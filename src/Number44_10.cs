/*
 * Uses the same digit logic as Number27_10 but with a fixed layout: Start places slot 0 at this
 * position and each higher slot further left, and leading slots get value 10 instead of being
 * moved.
 */
using UnityEngine;

public class Number44_10 : MonoBehaviour {

	public GameObject numPref;
	public int Score;
	
	private Number33[] numb = new Number33[13];
	
	void Start () {
		if(numPref != null){
			Vector3 ppos = transform.position;
			for(int i = 0 ; i < 13; i ++){
				// Digits are 32 apart; a separator sits 12 right of the next digit's spot and the
				// next digit follows 20 after it, e.g. slots 2, 3 and 4 at x-64, x-84 and x-104.
				if(i == 3 || i == 7 || i == 11){
					ppos.x += 12;
				}
				GameObject go = Instantiate(numPref, ppos, Quaternion.identity) as GameObject;
				go.transform.parent = transform;
				numb[i] = go.GetComponent<Number33>();
				if(i == 3 || i == 7 || i == 11){
					ppos.x -= 20;
				}else{
					ppos.x -= 32;
				}
				
			}
		}
	}
	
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
			
			for(int i = 12; i > 0; i --){
				zs = numset(i,wsc,zs);
				if(i != 3 && i != 7 && i != 11){
					pc -= (wsc * x);
					if(i != 0){
						x = x / 10;
						wsc = pc / x;
					}
				}
			}
			// After the loop, pc holds only the ones digit.
			numset(0,pc,true);
		}
	}
	
	void Update () {
		ScoreSet(Score);
	}
}
