/*
 * Shows or hides its game object by position: enabled panels sit at the origin, disabled ones off
 * to the side. Without isFlic the position is rewritten every frame. With isFlic it is written
 * only when isEnable changes, tracked through idDisable, which leaves HomeFlic free to drag the
 * panel in between.
 */
using UnityEngine;

public class PlayList : MonoBehaviour
{
	public bool isEnable = false;
	public bool isFlic = false;
	public bool idDisable = true;
	public float disablePos = 480;

	void Start()
	{
	}

	void Update()
	{
		if(!isFlic) {
			if (!isEnable) {
				Vector3 pos = new Vector3( 2048, 0, 00);
				gameObject.transform.position = pos;
			}
			else {
				Vector3 pos = new Vector3(0, 0, 00);
				gameObject.transform.position = pos;
			}
		}
		else {
			// Setting idDisable to false while isEnable is false makes the next frame move the
			// panel to disablePos.
			if( idDisable) {
				if(isEnable) {
					Vector3 pos = new Vector3(0, 0, 0);
					gameObject.transform.position = pos;
					idDisable = false;
				}
			}
			else if( !isEnable) {
				Vector3 pos = new Vector3(disablePos, 0 , 0);
				gameObject.transform.position = pos;
				idDisable = true;
			}
		}
	}
}
