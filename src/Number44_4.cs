/*
 * Renders a value up to 9999 as four digit objects cloned from numPref, spaced 32 units apart
 * leftward from num0 (ones) to num3 (thousands). Update pushes Score into ScoreSet every frame, so
 * other scripts only need to set Score.
 */
using UnityEngine;

public class Number44_4 : MonoBehaviour {

	public GameObject numPref = null;
	public int Score = 1234;
	Number33 num0;
	Number33 num1;
	Number33 num2;
	Number33 num3;

	// Use this for initialization
	void Start () {
		if(numPref != null) {
			Vector3 pos = transform.position;
			GameObject newobj = Instantiate(numPref, pos, Quaternion.identity) as 	GameObject;
			newobj.transform.parent = transform;
			num0 = newobj.GetComponent<Number33>();

			pos.x -= 32;
			GameObject newobj2 = Instantiate(numPref, pos, Quaternion.identity) as 	GameObject;
			newobj2.transform.parent = transform;
			num1 = newobj2.GetComponent<Number33>();

			pos.x -= 32;
			GameObject newobj3 = Instantiate(numPref, pos, Quaternion.identity) as 	GameObject;
			newobj3.transform.parent = transform;
			num2 = newobj3.GetComponent<Number33>();

			pos.x -= 32;
			GameObject newobj4 = Instantiate(numPref, pos, Quaternion.identity) as 	GameObject;
			newobj4.transform.parent = transform;
			num3 = newobj4.GetComponent<Number33>();
		}
	}

	public void ScoreSet(int sc) {
		// Anything above 9999 shows as 9999.
		if(sc > 9999) {
			num0.setNum(9);
			num1.setNum(9);
			num2.setNum(9);
			num3.setNum(9);
		} else {
			int score = sc;

			// ZEROSET turns on at the first nonzero digit from the left. Until then zero digits
			// get 10 instead of 0, and afterwards they print 0. For 105, thousands gets 10,
			// hundreds 1, tens 0 and ones 5.
			bool ZEROSET = false;
			int dispsc = score/1000;
			if(dispsc > 0) {
				ZEROSET = true;
				num3.setNum(dispsc);
			} else {
				num3.setNum(10);
			}
			score -= dispsc * 1000;

			dispsc = score/100;
			if(dispsc > 0) {
				ZEROSET = true;
				num2.setNum(dispsc);
			} else if(ZEROSET){
				num2.setNum(0);
			} else {
				num2.setNum(10);
			}
			score -= dispsc * 100;

			dispsc = score/10;
			if(dispsc > 0) {
				ZEROSET = true;
				num1.setNum(dispsc);
			} else if(ZEROSET){
				num1.setNum(0);
			} else {
				num1.setNum(10);
			}

			score -= dispsc * 10;
			// The ones digit always prints a number, so a score of 0 still shows 0.
			if(score > 0) {
				ZEROSET = true;
				num0.setNum(score);
			} else {
				num0.setNum(0);
			}
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		ScoreSet(Score);
	}
}
