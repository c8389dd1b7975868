/*
 * Liquid surface that follows device tilt: while upright, the recent average angle rotates it by
 * angle times 90 degrees, lowers it from its Awake height by angl2down times the magnitude, slides
 * it by angl2slide times a folded angle, and pushes the CokeAwa bubble scroll right or left.
 */
using UnityEngine;

public class CokeBase : MonoBehaviour {
	public float angl2down = 200.0f;
	public float angl2slide = 40.0f;
	
	public float baseHeight;
	public float baseSlide;
	
	public float down;
	public float slide;
	
	public float b_angle;
	public int aveCount = 5;
	
	public CokeAwa awa;
	
	// 平均情報 // スライディング平均用
	private float[] angl = new float[10];
	private int angc;
	private bool left = false;
	
	void Awake()
	{
		baseHeight = this.gameObject.transform.position.y;
	}
	
	// Use this for initialization
	void Start () {
		angc = 0;
		// Filling every slot with the current angle keeps the first averages from starting near
		// zero.
		for (int j = 0; j < 10; j++) {
			angl[j] = AngleGet();
		}
	}
	
	// 現在の角度を取得する
	float AngleGet() {
		if (Application.platform == RuntimePlatform.IPhonePlayer ) {
			float     ax = Input.acceleration.y + 1;
			if (ax > 2.0f) {
				ax = 2.0f;
			}
			// Left or right is latched only while y is negative and kept from earlier frames
			// otherwise.
			if (Input.acceleration.y < 0) {
				if (Input.acceleration.x < 0) {
					left = true;
				} else {
					left = false;
				}
			}
			if (left) {
				ax = -ax;
			}
			return ax;
		} else if (Application.platform == RuntimePlatform.Android ) {
			float ax = 0 - Input.acceleration.y;
			if (ax > 0.0f) {
				if (Input.acceleration.x < 0) {
					return ax;
				} else if (Input.acceleration.x > 0) {
					ax = 2 - ax;
					return ax;
				}
			} else {
				if (Input.acceleration.x < 0) {
					return ax;
				} else if (Input.acceleration.x > 0) {
					ax = -2 - ax;
					return ax;
				}
			}
			return ax;
		} else {
			return Input.acceleration.x;
		}
	}
	
	float SuimenDown(float ang) {
		float absAng = Mathf.Abs(ang);
		float chgHeight = angl2down * absAng;
		return chgHeight;
	}
	
	
	float SuimenSlide(float ang) {
		float ck = ang;
		if (ck > 1.0f) {
			// Folds values past 1 or -1 back, e.g. 1.4 becomes 0.6 and -1.3 becomes -0.7, before
			// scaling by angl2slide.
			ck = 1.0f - (ck - 1.0f);
		}
		if (ck < -1.0f) {
			ck = -1.0f - (ck + 1.0f);
		}
		float chgSlide = angl2slide * ck;
		return chgSlide;
	}
	
	// 直近の角度情報の平均を取る
	float AngAve(float ang) {
		angl[angc] = ang;
		angc ++;
		if (angc >= aveCount) {
			angc = 0;
		}
		float angSum = 0.0f;
		for (int j = 0; j < aveCount; j++) {
			angSum += angl[j];
		}
		return angSum / aveCount;
	}

	// Update is called once per frame
	void Update () {
		if ( Mathf.Abs(Input.acceleration.z) < 0.5f) {
			// 画面が概ね横持の状態である
			float ax = AngAve(AngleGet());
			if (ax > 0) {
				awa.awaRight();
			} else {
				awa.awaLeft();
			}
			gameObject.transform.eulerAngles = new Vector3(0,0,ax*90);
			down = SuimenDown(ax);
			slide = SuimenSlide(ax);
			Vector3 v = gameObject.transform.position;
			v.x = (baseSlide - slide);
			v.y = (baseHeight + down);
			gameObject.transform.position = v;
		}
	}
}
