/*
 * Shows or hides a home popup by moving it between an on-screen spot and x = 2048, and opens the
 * TV countdown window once the popup is not showing. The popup appears at start only on one fixed
 * calendar day, which also increments FIRST_PLAY. On other days, or after winClose, TVWin opens
 * unless GlobalWork reports the special time.
 */
using System;
using UnityEngine;

public class HomeWin : MonoBehaviour
{
	public bool isEnable = false;
	public TVWin TVWin;
	bool chgwin = false;

	private void Awake()
	{
		Vector3 pos = new Vector3( 2048, 0, 00);
		gameObject.transform.localPosition = pos;
	}

	void Start()
	{
		GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();


		DateTime dt = DateTime.Now;
		string d8str = dt.ToString("yyyyMMdd");
		int d8;

		// d8str holds yyyyMMdd digits, so comparing it as an integer checks for an exact calendar
		// day.
		d8 = int.Parse(d8str);
		if (d8 == int.Parse("20120205")) {
			isEnable = true;
			gw.FIRST_PLAY++;
		}
		else {
			if( gw.SpecialTime() == false) {
				TVWin.isEnable = true;
			}
			chgwin = true;
		}
	}

	public void TVWinOpen()
	{
		TVWin.isEnable = true;
	}

	public void winClose()
	{
		isEnable = false;
	}

	void Update()
	{
		GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();
		if (!isEnable) {
			Vector3 pos = new Vector3( 2048, 0, 00);
			gameObject.transform.localPosition = pos;
			// chgwin makes the TV window open only once per scene load, on the first frame the
			// popup is hidden.
			if( chgwin == false) {
				if( gw.SpecialTime() == false) {
					TVWin.isEnable = true;
				}
				chgwin = true;
			}
		}
		else {
			Vector3 pos = new Vector3(0, -40, 00);
			gameObject.transform.localPosition = pos;
		}

		// During the special time, the TV window is forced closed every frame, overriding any
		// opening above.
		if( TVWin.isEnable && gw.SpecialTime()) {
			TVWin.isEnable = false;
		}
	}
}
