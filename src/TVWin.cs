/*
 * Counts down to the next special time. The window sits on screen while isEnable is true and time
 * remains, and is parked at x = 2048 otherwise. When the countdown reaches zero it clears isEnable
 * itself, though the digits are still written that frame.
 */
using System;
using UnityEngine;

public class TVWin : MonoBehaviour
{
	public bool isEnable = false;

	public Number27_5 hh;
	public Number27_2 mm;
	public Number27_2 ss;

	private void Awake()
	{
		Vector3 pos = new Vector3( 2048, 0, 00);
		gameObject.transform.localPosition = pos;
	}

	void Start()
	{
	}

	void Update()
	{
		GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		if (!isEnable) {
			Vector3 pos = new Vector3( 2048, 0, 00);
			gameObject.transform.localPosition = pos;
		}
		else {
			TimeSpan dd = gw.NextSpecialTime();
			if (dd.TotalSeconds > 0) {
				Vector3 pos = new Vector3(1, -133, 10);
				gameObject.transform.localPosition = pos;
			}
			else {
				isEnable = false;
			}

			// Days fold into the hour count, so 2 days 4 h shows as 52.
			hh.Score = dd.Days*24 + dd.Hours;
			mm.Num = dd.Minutes;
			ss.Num = dd.Seconds;
		}
	}
}
