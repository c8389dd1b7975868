/*
 * Drags this object vertically with the pointer and sets uIManager.blockInput once a drag moves
 * more than 4 units.
 */
using UnityEngine;

public class ResultScroll : MonoBehaviour {

	public bool Scrool = false;
	public float StartPos = 0;
	public float ScrolPos = 0;
	public float Scrool_y = 50;
	public float org_y = 50;

	public float Scrool_max = -170;
	public UIManager uIManager;
	private int enableWait = 0;

	// Use this for initialization
	void Start () {
		uIManager.blockInput = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0)) {
			if(!Scrool) {
				StartPos = Input.mousePosition.y;
				Scrool = true;
				enableWait = 30;
			} else {
				// The offset is the saved offset plus the pointer's travel. With ScrolPos 0,
				// StartPos 300 and the pointer at 400, the offset is -100, which is clamped to
				// Scrool_max..0 and places y at 150 when org_y is 50.
				Scrool_y = ScrolPos + StartPos - Input.mousePosition.y;
				if(Mathf.Abs(Scrool_y - ScrolPos) > 4) uIManager.blockInput = true;
				if(Scrool_y > 0) Scrool_y = 0;
				if(Scrool_y < Scrool_max) Scrool_y = Scrool_max;
				Vector3 pos = transform.position;
				pos.y = -Scrool_y + org_y;
				transform.position = pos;
			}
		} else {
			Scrool = false;
			ScrolPos = Scrool_y;
			// blockInput is cleared only after 30 frames without a press, counted again from each
			// new press.
			if(enableWait <= 0) {
				uIManager.blockInput = false;
			} else {
				enableWait--;
			}
		}
	}
}
