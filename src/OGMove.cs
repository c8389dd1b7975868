/*
 * Moves its object by move each frame and fades its PackedSprite out, destroying the object once
 * alpha drops below zero.
 */
using UnityEngine;

public class OGMove : MonoBehaviour {

	private PackedSprite ps;

	public Vector3 move=new Vector3(0.5f,3.0f,0f);

	/// <summary>
	/// Starts above 1 and is clamped to 1 in setAlpha, so the sprite stays opaque for 8 frames
	/// before fading over about 20 more.
	/// </summary>
	private float alpha=1.4f;

	// Use this for initialization
	void Start () {
		ps=gameObject.GetComponent<PackedSprite>();
	}

	void setAlpha(float a){
		if(a>1.0f)a=1.0f;
		Color c=Color.white;
		c.a=a;
		ps.Color=c;

	}

	// Update is called once per frame
	void Update () {

		Vector3 pt=gameObject.transform.position;
		pt+=move;
		gameObject.transform.position=pt;

		alpha-=0.05f;
		if(alpha<0.0f){
			Destroy(gameObject);
		}else{
			setAlpha(alpha);
		}


	}
}
