/*
 * Lets the user swipe this panel sideways to reveal a companion panel; the two move together, with
 * the companion offset by frend_pos. While the user drags, the panel follows the pointer in one
 * allowed direction. On release it springs back to x = 0. Once the drag passes nextPos, or
 * gotoNext is called, it slides to ±480 and hands control over by disabling gamen and enabling
 * frendPlis. All of this runs only while gamen.isEnable is true.
 */
using UnityEngine;

public class HomeFlic : MonoBehaviour
{
	public bool Scrool = false;
	public bool isLeft = true;
  	public float StartPos = 0;

	public PlayList gamen;
	public GameObject frend;
	public PlayList frendPlis;
	public float frend_pos = 480;

	public float flic_pos = 0;
	public float nextPos = 128;
	public bool goNext = false;
	public float moveAdd = 0;

	void Start()
	{
		flic_pos = 0;
	}

	/// <summary>
	/// Starts the slide-out without a drag, at a higher initial speed (16) than a drag-triggered
	/// slide (10).
	/// </summary>
	public void gotoNext()
	{
		goNext = true;
		moveAdd = 16;
	}

	void Update()
	{

		if(gamen.isEnable) {
			if( goNext == false) {

			if(Input.GetMouseButton(0)) {
				moveAdd = 0;
				// On the first frame of a press, records the pointer x and the panel's x, so later
				// frames move relative to where the press began.
				if( Scrool == false) {
					StartPos = Input.mousePosition.x;
					Scrool = true;
					Vector3 wk = transform.position;
					flic_pos = wk.x;
				}
				else {
					float scr;
					scr = Input.mousePosition.x - StartPos;
					// Dragging back past the start re-anchors StartPos, so after a reversal the
					// drag counts from the turning point. Example with isLeft: the pointer moves
					// 150 px left, scr = -150 < -128, and the slide begins; the panel is still
					// drawn at flic_pos - 150 this frame.
					if( isLeft) {
						if (scr > 0) {
							scr = 0;
							StartPos = Input.mousePosition.x;
						}
						else if (scr < -nextPos) {
							goNext = true;
							moveAdd = 10;
						}
					}
					else {
						if( scr < 0) {
							scr = 0;
							StartPos = Input.mousePosition.x;
						}
						else if (scr > nextPos) {
							goNext = true;
							moveAdd = 10;
						}

					}
					Vector3 wk = transform.position;
					wk.x = flic_pos + scr;
					transform.position = wk;
					wk = frend.transform.position;
					wk.x = flic_pos + frend_pos + scr;
					frend.transform.position = wk;
				}
			}
			else {
				// After release, speed grows by 1.5 per frame (steps of 1.5, 3, 4.5 ...), and x is
				// clamped to 0 so the panel never overshoots.
				Scrool = false;
				moveAdd += 1.5f;
				Vector3 wk = transform.position;
				if( isLeft) {
					wk.x += moveAdd;
					if( wk.x > 0) {
						wk.x = 0;
					}
				}
				else {
					wk.x -= moveAdd;
					if( wk.x < 0) {
						wk.x = 0;
					}
				}
				transform.position = wk;
				wk.x += frend_pos;
				frend.transform.position = wk;
			}
			}
			else {
				// The slide-out speed grows by 2 per frame. Reaching -480 (or 480 when not isLeft)
				// clamps the position and ends the slide in that same frame.
				bool ends = false;
				Scrool = false;
				moveAdd += 2.0f;
				Vector3 wk = transform.position;
				if( isLeft) {
					wk.x -= moveAdd;
					if( wk.x < -480) {
						wk.x = -480;
						ends = true;
					}
				}
				else {
					wk.x += moveAdd;
					if( wk.x > 480) {
						wk.x = 480;
						ends = true;
					}
				}
				transform.position = wk;
				wk.x += frend_pos;
				frend.transform.position = wk;
				if( ends) {
					goNext = false;
					gamen.isEnable = false;
					frendPlis.isEnable = true;
				}
			}
		}
	}
}
