/*
 * Keeps a panel at x 2048 while disabled and at the origin while enabled. Setting StartAnim to a
 * non-negative index plays that animation once on every assigned sprite, records it in LastAnim
 * and resets StartAnim to -1.
 */
using UnityEngine;

public class PreList : MonoBehaviour {
	
	public bool isEnable = false;
	public int LastAnim;
	public int StartAnim = -1;
	
	public PackedSprite sp0;
	public PackedSprite sp1;
	public PackedSprite sp2;

	void Start () {
	}
	
	void Update () {
		if (isEnable == false) {
			Vector3 pos = new Vector3(2048, 0, 0);
			gameObject.transform.position = pos;
		} else {
			Vector3 pos = new Vector3(0, 0, 0);
			gameObject.transform.position = pos;
			if (StartAnim >= 0) {
				if (sp0 != null) sp0.PlayAnim(StartAnim);
				if (sp1 != null) sp1.PlayAnim(StartAnim);
				if (sp2 != null) sp2.PlayAnim(StartAnim);
				LastAnim = StartAnim;
				StartAnim = -1;
			}
		}
	}
	
}
