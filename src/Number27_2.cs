/*
 * Renders a value up to 99 as two digit objects cloned from numPref, the tens digit 16 units left
 * of the ones. Update feeds the public Num into ScoreSet every frame, so setting Num is enough to
 * change the display.
 */
using UnityEngine;

public class Number27_2 : MonoBehaviour {

	public GameObject numPref = null;
	public int Num = 12;
	Number33 num0;
	Number33 num1;

	// Use this for initialization
	void Start () {
		if(numPref != null) {
			Vector3 pos = transform.position;
			GameObject newobj = Instantiate(numPref, pos, Quaternion.identity) as 	GameObject;
			newobj.transform.parent = transform;
			num0 = newobj.GetComponent<Number33>();

			pos.x -= 16;
			GameObject newobj2 = Instantiate(numPref, pos, Quaternion.identity) as 	GameObject;
			newobj2.transform.parent = transform;
			num1 = newobj2.GetComponent<Number33>();
		}
	}
	
	public void ScoreSet(int sc) {
		// Values over 99 show as 99. For 7, the tens digit is 0, so num1 gets 10 instead of a
		// leading 0 and num0 gets 7.
		if(sc > 99) {
			num0.setNum(9);
			num1.setNum(9);
		} else {
			int score = sc;
			int dispsc = score/10;
			if(dispsc > 0) {
				num1.setNum(dispsc);
			} else {
				num1.setNum(10);
			}
			score -= dispsc * 10;
			if(score > 0) {
				num0.setNum(score);
			} else {
				num0.setNum(0);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		ScoreSet(Num);
	}
}
