using UnityEngine;

/// <summary>
/// Drag-down bottle: follows the touch downward only, then springs back to orgY with damped
/// oscillation when released or when it reaches the lower limit.
/// </summary>
public class GuitarBottle : MonoBehaviour {

	/// <summary>
	/// Static flag read and cleared by GuitarMain; set once the bottle drops below y=148 and
	/// cleared when it rises above 148 again.
	/// </summary>
	public static bool bottleHit = false;
		
	private bool inTouch;										// その時のboolean値
	private bool retMove;										// 帰り道動作中
	private float touchY;										// ｙ座標を保存しておく
	private float orgY;											// ｙの初期位置

	private float movY;											// ビンの移動量
	private float accY;											// ビンの加速度

	private bool syusoku;										// オフサイドで収束中


	// Use this for initialization
	void Start () {
		orgY = transform.position.y;

	}
	
	// Update is called once per frame
	void Update () {

		// リターン中なら動かない
		// マウスが押されていなくなったらリターン動作
		if ( (retMove==false)
			&& (Input.GetMouseButton(0))) {					// タッチ中のハンドリング
			if (inTouch == false) {							// 始めてタッチした
				inTouch = true;
				touchY = Input.mousePosition.y;				// 位置を保存しておく
			}
			else {
				// Upward drag from the first touch point is ignored, so movY stays at or below 0.
				if (Input.mousePosition.y - touchY < 0) {	// プラス方向は許可しない
	
					// The per-frame step is kept as the release speed, limited to at least -8.
					accY = movY - (Input.mousePosition.y - touchY);
					if (accY < -8) accY = -8;
					movY = Input.mousePosition.y - touchY;

					Vector3 oldpos = transform.position;
			
					oldpos.y = orgY +movY;					// 移動量を記憶して適用する
					
					if (bottleHit==false) {					// ビンの及べん
						if (oldpos.y < 148f) {
							bottleHit = true;
						}
					}

					// Reaching y=128 clamps the bottle and starts the return even while the finger
					// is still down.
					if (oldpos.y < 128) {					// 下限設定
						oldpos.y = 128; 
						retMove = true;
					}
					transform.position = oldpos;	
					
					syusoku = false;

				}
			}
		}
		else {
			inTouch = false;							// 手を離したらビンを戻す
			Vector3 pos = transform.position;
			// Spring back: speeds up to 20 while below orgY, then after overshooting caps at 8 and
			// switches to the smaller damped phase.
			if (retMove) {
			if (syusoku==false) {						
 				if (pos.y < orgY) {						// リターン時
					accY += 4;
					if (accY > 20) {
						accY = 20;
					}
				}
				else {
					accY -= 4;
					if (accY > 8) {
						accY = 8;
						syusoku = true;

					}
				}
			}
			else {										// リターン後の振動低下
				if (pos.y < orgY) {						// 入りオフ
					accY += 2;
					if (accY > 4) {
						accY = 4;
					}
				}
				else {
					accY -= 1;
					if (accY > 2) {
						// Snaps to orgY and ends the return once within 2 units; farther up,
						// the speed drops to 2.
						if (pos.y - orgY > 2) {
							accY = 2;
						}
						else {
							pos.y = orgY;
							accY = 0;
							retMove = false;
						}
					}
				}
			}

			
				pos.y += accY;
				transform.position = pos;		

			}
			else {										// リターン完了で元の位置
				pos.y = orgY;
				accY = 0;
				transform.position = pos;  				// 初期化しておかないと移動分戻るからダメだ
			}

			if (pos.y > 148) {
				bottleHit = false;
			}
		}
	}
}
