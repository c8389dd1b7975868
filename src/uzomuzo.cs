/*
 * Bobs a sprite vertically around uzoBase using a per-frame velocity. Velocity changes by 0.5 per
 * frame toward uzoBase, capped at ±uzoAccsMax. After a Jump, the sprite freezes when velocity
 * first turns negative or when it hits maxPos. pause is never cleared, so a frozen sprite stays
 * put.
 */
using UnityEngine;

public class uzomuzo : MonoBehaviour
{
	private bool pause = false;
	private bool jump = false;
	public float uzoBase = -370;
	public float uzoStart = -370;
	public float uzoAccs = -4;
	public float uzoAccsMax = 8;
	public float uzoJump = 10;

	public float maxPos = -15;


    void Start()
    {
		Vector3 pos = transform.position;
		pos.y = uzoStart;
		transform.position = pos;
    }


    void Update()
    {
		Vector3 pos = transform.position;

		if(pos.y < uzoBase) {
			if (uzoAccs < uzoAccsMax) {
				uzoAccs += 0.5f;
			}
		}
		else {
			if (uzoAccs > -uzoAccsMax) {
				uzoAccs -= 0.5f;
				if (jump && uzoAccs < 0) {
					pause = true;
				}
			}
		}

		if( !pause) {

			pos.y += uzoAccs;
			if( pos.y > maxPos) {
				pos.y = maxPos;
				pause = true;
			}

			transform.position = pos;
		}

    }

	public void Jump()
	{
		jump = true;
		// Example: velocity -4 plus uzoJump 10 gives 6. Above uzoBase it then rises 5.5, 5, 4.5
		// ... per frame.
		uzoAccs += uzoJump;
	}
}
