using UnityEngine;

/// <summary>
/// Holds a reference to a four-digit display; the class itself does nothing each frame.
/// </summary>
public class Score33 : MonoBehaviour {

	public Number33_4 number;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
