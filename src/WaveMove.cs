/*
 * Moves one wave left at WaveControl.waveSpeed while waveMove is set, bobs its height, and
 * destroys it past the left edge; large waves also report their distance from x = 20, keeping the
 * smallest.
 */
using UnityEngine;



public class WaveMove : MonoBehaviour {

	private float scaleBase = 1.0f;		// 動きはソフトボードだ
	private float scaleAdd = 0.05f;

	public bool large;					// 大波


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (WaveControl.waveMove) {

			// The step is pulled 0.01 per frame toward 1.0, so the height swings around 1.0.
			if (scaleBase > 1.0f) {
				scaleAdd-=0.01f;
			}
			else {
				scaleAdd+=0.01f;
			}
			
			scaleBase += scaleAdd;
			
			Vector3 pos = transform.position;
			Vector3 scale = transform.localScale;
			
			pos.x -= WaveControl.waveSpeed * Time.deltaTime;
			
			
			if (large == false) {
				if (pos.x < -400-80) {						// 設置ポイントが画面外ならリムーブする
					Destroy(this.gameObject);
				}
				else {
					scale.y = scaleBase;					// 動きはソフトボードだ
				}
			}
			else {
				if (pos.x < -400-320) {						// 設置ポイントが画面外ならリムーブする
					Destroy(this.gameObject);
				}
				else {
					if (WaveControl.waveCenter > Mathf.Abs(pos.x-20)) {
						WaveControl.waveCenter = Mathf.Abs(pos.x-20);		// 距離表示が正の値じゃないので補正
						// The nearest large wave within 20 gains 1 to 2 height, e.g. 10 adds 1.5.
						if (WaveControl.waveCenter < 20) {
							scale.y = (40-WaveControl.waveCenter)/20 + scaleBase;		// 20	
						}
						else {
							scale.y = scaleBase;				// 動きはソフトボードだ
						}
					}
				}

			}
			transform.localScale = scale;
			transform.position = pos;
			
		}
	}
}
