/*
 * Runs the top present panel: a bottle whose fill stage and unlocked reward buttons follow the
 * accumulated total in GlobalWork, plus two special offer buttons revealed by date. Start locks
 * all five reward buttons and hides both offers. Update waits ten frames, starts the status fetch
 * once, and from then on positions the panel every frame and refreshes the bottle and buttons
 * while it is enabled.
 */
using UnityEngine;
using System;

public class PresentList : MonoBehaviour {
	
	public bool isEnable = false;
	public int AnimNum;
	public int PreMode = 0;
	public PackedSprite Bottle;
	
	public UIButton btn100;
	public UIButton btn200;
	public UIButton btn300;
	public UIButton btn400;
	public UIButton btn500;
	public UIButton fab5;
	public UIButton fab18;

	/// <summary>
	/// Frames left before the status fetch; Update does nothing else until it reaches zero.
	/// </summary>
	private int statusWait;
	
	void Start () {
		btn100.controlIsEnabled = false;
		btn200.controlIsEnabled = false;
		btn300.controlIsEnabled = false;
		btn400.controlIsEnabled = false;
		btn500.controlIsEnabled = false;
		fab5.Hide(true);
		fab18.Hide(true);
		statusWait = 10;
	}
	
	void Update () {
		GameObject gwg = GameObject.Find("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
		if (statusWait > 0) {
			statusWait--;
			if (statusWait <= 0) StartCoroutine(GetStatus.getStatus());
			return;
		}
		
		if (isEnable == false) {
			Vector3 pos = new Vector3(2048, 0, 0);
			gameObject.transform.position = pos;
		} else {
			Vector3 pos = new Vector3(0, 0, 0);
			gameObject.transform.position = pos;
			if (Bottle != null) {
				// The thresholds step by 100000000. A total of 250000000, for example, plays stage
				// 2 and enables btn100 and btn200.
				if (gw.TOTAL_ML < 100000000) {
					Bottle.PlayAnim(0);
				} else if (gw.TOTAL_ML < 200000000) {
					Bottle.PlayAnim(1);
				} else if (gw.TOTAL_ML < 300000000) {
					Bottle.PlayAnim(2);
				} else if (gw.TOTAL_ML < 400000000) {
					Bottle.PlayAnim(3);
				} else if (gw.TOTAL_ML < 500900000) {
					Bottle.PlayAnim(4);
				} else {
					Bottle.PlayAnim(5);
				}
				
				// This code only enables buttons and never disables them after Start, so an unlock
				// lasts as long as the panel does.
				if (gw.TOTAL_ML >= 100000000) btn100.controlIsEnabled = true;
				if (gw.TOTAL_ML >= 200000000) btn200.controlIsEnabled = true;
				if (gw.TOTAL_ML >= 300000000) btn300.controlIsEnabled = true;
				if (gw.TOTAL_ML >= 400000000) btn400.controlIsEnabled = true;
				if (gw.TOTAL_ML >= 500900000) btn500.controlIsEnabled = true;
			}
			
			DateTime dtm = DateTime.Now;
			string today = dtm.ToString("yyyyMMdd");
			// Dates are yyyyMMdd strings, which sort as integers in date order. fab5 shows only on
			// the exact day in fab5dt. On other days fab18 shows up to and including fab18dt, but
			// only when SPL_RANK_S is positive.
			if (today.CompareTo(gw.fab5dt) == 0) {
				fab5.Hide(false);
			} else if (int.Parse(today) <= int.Parse(gw.fab18dt) && gw.SPL_RANK_S > 0) {
				fab18.Hide(false);
			}
			
		}
	}
}
