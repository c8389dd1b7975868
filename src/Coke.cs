/*
 * Drinkable liquid: each frame spawns bubbles up to awaMax as children and, while the device is
 * upright and tilted past 60 degrees, plays the drink sound and lowers itself in proportion to
 * tilt. Lowering only happens once nomuOK is set, which NomInfo.NomOk does. Below drinkEndPos it
 * sets drinkEnd, moves far down and brings okBtn to x 0. Bubbles decrement awaCount themselves
 * when destroyed.
 */
using UnityEngine;

public class Coke : MonoBehaviour {
	public float drinks = 1.0f;
	public float drinkEndPos = 320.0f;
	public float drinkBase;
	public bool drinkEnd = false;
	public string NextScene = "TitleScene";
	public AudioClip DrinkSource;
	public GameObject awa;
	public int awaCount = 0;
	public int awaMax = 64;
	public GameObject okBtn;
	public bool drinkStart = false;
	public bool nomuOK = false;
	public bool touchDebuf = false;

	private bool drink = false;
	private float angle;
	private float angle_add;
	private float angle_add_max = 0.3f;

	/// /////////////////////////
	
	void Awake() {
		drinkBase = gameObject.transform.localPosition.y;
		awaCount = 0;
	}

	void Start() {
		drink = false;
	}
	
	public void GoNext() {
		Application.LoadLevel( NextScene );
	}

	void awaPut() {
		if ( awaCount < awaMax ) {
			GameObject go = Instantiate(awa,new Vector3(0.0f, -124.0f, -1.0f), Quaternion.identity) as GameObject;
			go.transform.parent = this.transform;
			// Spawns at local x between -240 and 240 and y between -320 and -80.
			go.transform.localPosition = new Vector3((Random.value * 480.0f) - 240.0f, (Random.value * -240.0f) - 80.0f, -1.0f);
			awaCount++;
		}
	}
	
	/// <summary>
	/// Returns tilt where magnitude 1 is sideways; past that, when the other axis changes sign the
	/// value is mirrored toward 2, e.g. iPhone x 0.3 with positive y gives 1.7. If that axis is
	/// exactly zero the raw value is returned.
	/// </summary>
	float AngleGet() {
		if (Application.platform == RuntimePlatform.IPhonePlayer ) {
			float ax = Input.acceleration.x;
			if (ax > 1.0f) {
				ax = 1;
			} else if (ax < -1.0f) {
				ax = -1.0f;
			}
			if (ax > 0.0f) {
				if (Input.acceleration.y < 0) {
					return ax;
				} else if (Input.acceleration.y > 0) {
					ax = 2 - ax;
					return ax;
				}
			} else {
				if (Input.acceleration.y < 0) {
					return ax;
				} else if (Input.acceleration.y > 0) {
					ax = -2 - ax;
					return ax;
				}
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
	
	/// ////////////////
	/// 
	void Update() {
		awaPut();

		// Roughly upright device only; otherwise nothing changes, audio included.
		if (Mathf.Abs(Input.acceleration.z) < 0.5f) {	
			// In the case of the device is horizontal.
			float ax = Mathf.Abs(AngleGet());
			// 60 degrees corresponds to an AngleGet magnitude above about 0.67.
			float ang = Mathf.Abs(AngleGet()*90);
			if (ang > 60 && !drinkEnd) {
				if (!drink && nomuOK){
					audio.PlayOneShot( DrinkSource );
					audio.Play();
					drink = true;
					drinkStart = true;
				}
				Vector3 v = gameObject.transform.localPosition;
				if (nomuOK) {
					v.y -= drinks * ax;
				}
				gameObject.transform.localPosition = v;
				if ( v.y < drinkEndPos ){
					drinkEnd = true;
					v.y = -1800;
					gameObject.transform.localPosition = v;
					Vector3 pos = okBtn.transform.position;
					pos.x = 0.0f;
					okBtn.transform.position = pos;
				}
			} else {
				drink = false;
				audio.Stop();
			}
		}
	}
}
