/*
 * Drifts a sprite upward with random sideways jitter and growing speed, fades it in, holds it,
 * fades it out, then destroys it. Update drives all of this from the frame counter mCount, and
 * effect selects a shorter fade profile.
 */
using UnityEngine;

public class AwaMove : MonoBehaviour {
	
	public bool effect = false;
	private PackedSprite ps;
	
	private int mCount;
	
	public int AwaLife = 60;
	public float AwaYure = 0.5f;
	public float AwaSpeed = 0.5f;

	void Awake() {
		ps = gameObject.GetComponent<PackedSprite>();
	}

	void Start () {
		if (effect == false) {
			setAlpha(0);
		} else {
			setAlpha(0);
		}
	}
	
	private void setAlpha(float a) {
		Color ca = Color.white;
		ca.a = a;
		ps.Color = ca;
	}
	
	private void setMove() {
		// The jitter is uniform in plus or minus half of AwaYure, so the default of 0.5 moves x by
		// up to 0.25 either way each frame.
		float yur = (Random.value * AwaYure) - (AwaYure / 2);
		Vector3 vc = transform.position;
		vc.x += yur;
		vc.y += AwaSpeed;
		transform.position = vc;
		AwaSpeed += 0.01f;
	}

	void Update () {
		mCount++;
		setMove();
		if (effect == false) {
			if (mCount < 20) {
				setAlpha(0.03f * mCount);
			} else if (mCount >= 20 + AwaLife) {
				if (mCount < 40 + AwaLife) {
					setAlpha(0.03f * (40 + AwaLife - mCount));
				} else {
					Destroy(gameObject);
				}
			}
		} else {
			// The effect profile with AwaLife 60 reaches 0.48 by frame 4, holds until frame 65,
			// fades to 0.06 by frame 74 and is destroyed at frame 75.
			if (mCount < 5) {
				setAlpha(0.12f * mCount);
			} else if (mCount >= AwaLife + 5) {
				if (mCount < (10 + AwaLife + 5)) {
					setAlpha(0.06f * (10 + AwaLife + 5 - mCount));
				} else {
					Destroy(gameObject);
				}
			}
		}
		
	}
}
