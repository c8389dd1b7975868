/*
 * Bubble that rises with random sideways jitter, accelerating each frame and fading in over 20
 * frames; at local y -24 or above it destroys itself and decrements awaCount on the parent Coke.
 */
using UnityEngine;

public class AwaMove2 : MonoBehaviour {
	private PackedSprite ps;
	public float AwaYure = 0.5f;
	public float AwaSpeed = 0.01f;
	private int mCount;
	
	/// ////////////////
	/// 
	void Awake()
	{
		ps = gameObject.GetComponent<PackedSprite>();
	}

	void Start () {
		setAlpha(0f);
	}
	
	void setAlpha(float a) {
		Color c = Color.white;
		c.a = a;
		ps.Color = c;
	}
	
	float setMove() {
		float xChg = (Random.value * AwaYure) - (AwaYure/2);
		Vector3 v = transform.localPosition;
		v.x += xChg;
		v.y += AwaSpeed;
		transform.localPosition = v;
		// Speed grows by 0.02 every frame, so the rise accelerates.
		AwaSpeed += 0.02f;
		return v.y;
	}

	void Update () {
		mCount ++;
		float y = setMove();
		
		if (mCount < 20) {
			setAlpha(0.04f*mCount);
		} else {
			if (y >= -24) {		// 泡管理システムで消してしまう場合、この行は不要
				Coke cok = transform.parent.GetComponent<Coke>();
				cok.awaCount--;
				Destroy(this.gameObject);
			}
		}
	}
}
