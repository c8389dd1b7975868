/*
 * Shows one digit from a horizontal sprite strip on a SimpleSprite, and starts hidden because
 * Awake calls setNum(10).
 */
using UnityEngine;

public class Number33 : MonoBehaviour {

	private SimpleSprite ss;

	public int NumSize=30;
	public int NumHeight=38;

	// Use this for initialization
	void Awake () {
		ss=gameObject.GetComponent<SimpleSprite>();
		setNum(10);
	}

	void Start () {
	
	}

	/// <summary>
	/// Digits 0–9 select the cell at x = NumSize × num, so 3 gives 90 with size 30. The value 10
	/// hides the digit by setting zero size and pushing z to -1000, and 11 selects the cell after
	/// 9. Values above 11 change nothing visible.
	/// </summary>
	public void setNum(int num){
		if(ss!=null){

			Vector3 vc=transform.localPosition;
			if(num<10){
				ss.SetLowerLeftPixel(NumSize*num,NumHeight);
				ss.SetPixelDimensions(NumSize,NumHeight);
				vc.z=0;
			}else if(num==10){
				ss.SetPixelDimensions(0,0);
				vc.z=-1000;
			}else if(num==11){
				ss.SetLowerLeftPixel(NumSize*10,NumHeight);
				ss.SetPixelDimensions(NumSize,NumHeight);
				vc.z=0;
			}
			transform.localPosition=vc;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
