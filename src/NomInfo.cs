using UnityEngine;

public class NomInfo : MonoBehaviour {
	public Coke coke;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (coke.drinkStart) {
		}
	}
	
	/// <summary>
	/// Moves this panel off to x 1024 and allows drinking to start.
	/// </summary>
	public void NomOk() {
		Vector3 v = transform.position;
		v.x = 1024;
		transform.position = v;
		coke.nomuOK = true;
	}
}
