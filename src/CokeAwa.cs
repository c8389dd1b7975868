/*
 * Scrolls the sprite's texture window horizontally by a speed that decays toward zero by 0.01 per
 * frame; awaRight and awaLeft nudge that speed within about 4 either way.
 */
using UnityEngine;

public class CokeAwa : MonoBehaviour {
	private float dims = 2560.0f;
	private float dimm = 2.0f;
	private SimpleSprite ss;
	
	void Start () {
		ss = gameObject.GetComponent<SimpleSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		dims += dimm;
		if (dimm > 0) {
			dimm -= 0.01f;
		} else {
			dimm += 0.01f;
		}
		ss.SetLowerLeftPixel((int)dims,32);
	}
	
	public void awaRight() {
		if (dimm > -4) {
			dimm -= 0.1f;
		}
	}
	public void awaLeft() {
		if (dimm < 4) {
			dimm += 0.1f;
		}
	}
}
