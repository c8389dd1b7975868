/*
 * Renders a value up to 99999 as five digit objects cloned from numPref and kept in numb. Index 0
 * is the ones digit, and each higher index sits 16 units further left. Update feeds Score into
 * ScoreSet every frame.
 */
using UnityEngine;

public class Number27_5 : MonoBehaviour {

	public GameObject numPref = null;
	public int Score = 12345;
	Number33[] numb = new Number33[5];
	GameObject[] numgo = new GameObject[5];

	// Use this for initialization
	void Start () {
		if(numPref != null) {
			Vector3 pos = transform.position;
			for(int i=0; i<5; i++) {
				numgo[i] = Instantiate(numPref, pos, Quaternion.identity) as 	GameObject;
				numgo[i].transform.parent = transform;
				numb[i] = numgo[i].GetComponent<Number33>();
				pos.x -= 16;
			}
		}
	}

	/// <summary>
	/// A nonzero digit, or a zero once the number has started, is shown and returns true. Otherwise
	/// the position gets 10 and returns false, so later positions know whether to print zeros.
	/// </summary>
	bool numset(int num, int sssc, bool zs) {
		if(sssc > 0) {
			numb[num].setNum(sssc);
			return true;
		} else if(zs) {
			numb[num].setNum(0);
			return true;
		}
		numb[num].setNum(10);
		return false;
	}
	
	public void ScoreSet(int sc) {
		if(sc > 99999) {
			numb[0].setNum(9);
			numb[1].setNum(9);
			numb[2].setNum(9);
			numb[3].setNum(9);
			numb[4].setNum(9);
		} else {
			int score = sc;
			bool ZEROSET = false;
			int sc2 = 10000;
			int dispsc = score/sc2;

			// Divisors run from 10000 down to 10 across positions 4 to 1. For 45, positions 4 to 2
			// get 10, position 1 gets 4, and position 0 always gets a real digit, here 5.
			for(int i=4; i>0; i--) {
				ZEROSET = numset(i,dispsc,ZEROSET);

				score -=  dispsc * sc2;
				if(i != 0) { sc2 /= 10; dispsc = score/sc2; }
			}
			numset(0,dispsc,true);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		ScoreSet(Score);
	}
}
