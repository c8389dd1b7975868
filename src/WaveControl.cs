/*
 * Spawns the scrolling row of wave prefabs as children and publishes where the nearest large wave
 * is. waveStart fills x = -400 to past 400; then Update moves the spawn point left at waveSpeed,
 * the speed WaveMove uses, and adds a wave whenever it is back inside 400. Each frame the distance
 * gathered by WaveMove goes to lastWaveCenter, which GuitarMain judges.
 */
using UnityEngine;



public class WaveControl : MonoBehaviour {

	public bool waveEnabled;				// オブジェクトが出現済みかどうかを判定するハンドル
	public static float waveSpeed = 420;	// 波の移動速度 WARN Traffic用の速度表現 
	
	public static float waveCenter = 400;		// 中心から最も近い波の位置を割り出すのに使う数値
	public static float lastWaveCenter;

	public static bool waveMove;
	
	public GameObject waveSmall;		// 波スモールプレハブ
	public GameObject waveLarge;		// 波ラージプレハブ

	private float smallYpos = -90;
	private float largeYpos = -90;		//　各プレハブの表示位置
	

	/// <summary>
	/// From 7, seven small waves come before the first large one; after that it resets to 2, giving
	/// two small waves between large ones.
	/// </summary>
	private int largeCount = 7;			// 中央にラージが来る数値
	private float putX = -400;			// 波を生成するX座標
	

	
	public GameObject testObj;			// 波が中央に来たことを表示する


	// Use this for initialization
	void Start () {	
		waveMove = false;
	}

	public void waveStart() {			// チュートリアル終了時に呼び出される
		putX = -400;					// 700pixelの黒字で画面分の波が表現できる
		while (true) {
			if (largeCount <= 0) {
				putX = wavePut(true, putX);
				largeCount = 2;
			}
			else {
				putX = wavePut(false,putX);
				largeCount--;
			}
			if (putX > 400) {
				break;
			}
		}
		waveEnabled = true;
	}
	
	// Update is called once per frame
	void Update () {

		if (waveEnabled == false) {			// 傷衝動を行っていないときは何もしない
			return;
		}

		if (testObj != null) {
			Vector3 tpos = testObj.transform.position;
			tpos.y = -160 + waveCenter;
			testObj.transform.position = tpos;
		}
		lastWaveCenter = waveCenter;		// waveCenterは距離の大きい数値のほうが処理が速いから変更するけど、失敗判定を行う残片がいるから補正する
		// 400 means no large wave found yet; WaveMove lowers it to the nearest large wave's
		// distance.
		waveCenter = 400;		// 中心から最も近い波の位置を割り出すのに使う
		
		if (waveMove) {				// WaveMove.csを参照
			putX -= waveSpeed * Time.deltaTime;
			if (putX < 400 ) {							// 設置ポイントが画面会域内なら表示する
				if (largeCount <= 0) {
					putX = wavePut (true, putX);
					largeCount = 2;
				} else {
					putX = wavePut (false, putX);
					largeCount--;
				}
			}
		}
		
	}

	// 波の表示
	//	return : 次の波位置
	private float wavePut(bool large, float x) {
		
		// Centres the prefab in its slot and returns the right edge: small is 54 wide and large
		// 240, so x = -400 puts a small wave at -373 and returns -346.
		float plusX = x;
		
		GameObject obj = null;
		
		if (large == false) {
			plusX += 54/2;
			Vector3 pos = new Vector3(plusX ,smallYpos+transform.position.y, 12 );
		
			obj = (GameObject)Instantiate(waveSmall, pos , Quaternion.identity );
			
			plusX += 54/2;
		}
		else {
			plusX += 240/2;
			Vector3 pos = new Vector3(plusX ,largeYpos+transform.position.y, 12 );
			
			obj = (GameObject)Instantiate(waveLarge, pos , Quaternion.identity );
			
			plusX += 240/2;

		}
		obj.transform.parent = transform;				// 親に波管理用の箱を指定
		
		return plusX;
		
	}

}
