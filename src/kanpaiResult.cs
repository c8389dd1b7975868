/*
 * When bumpControl.connectCount is positive, shows a remaining count and the first peer's name,
 * then that peer's icon 40 frames later.
 */
using UnityEngine;

public class kanpaiResult : MonoBehaviour {

	public Number27_2 kcount;
	public SpriteText bumpText;
	public loadIcon2 loadIcon;

	public int iconWait;

	// Use this for initialization
	void Start () {
		GameObject globalwork_obj = GameObject.Find("GlobalWork");
		GlobalWork g_work = globalwork_obj.GetComponent<GlobalWork>();

		if(bumpControl.connectCount > 0) {
			// With KANPAI_MAX 5 and KANPAI_COUNT 2, the display shows 2.
			int count = g_work.KANPAI_MAX - g_work.KANPAI_COUNT;

			kcount.Num = count -1;
			bumpText.text = (string) bumpControl.nameList[0];
			iconWait = 40;

		}
	}
	
	// Update is called once per frame
	void Update () {
		if(bumpControl.connectCount > 0 && iconWait > 0) {
			iconWait--;
			// Fires once, because iconWait stops at 0 under the > 0 check.
			if(iconWait == 0) {
				print("************ ICON URL = " + bumpControl.iurlList[0]);
				StartCoroutine(loadIcon.LoadIcon((string)bumpControl.iurlList[0]));
			}
		}
	}
}
