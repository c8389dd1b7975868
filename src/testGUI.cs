/*
 * Sizes and shows the AR guide overlay and a back button, mirrored for reversed screens. Start
 * sets reversFlag from AlertWin.getOsVer and scales each GUITexture from the screen height. It
 * shows only the comment image matching the orientation and hides both confirmation images. OnGUI
 * draws the back button with the matching skin and position, and both that button and the Escape
 * key load PlayListScene.
 */
using UnityEngine;

public class testGUI : MonoBehaviour {
	
	public GUITexture center;
	public GUITexture comment;
	public GUITexture comment_r;
	public GUITexture lefttop;
	public GUITexture leftbottom;
	public GUITexture righttop;
	public GUITexture rightbottom;
	public GUITexture ar_ok;
	public GUITexture ar_ok_r;
	
	public GUISkin guiSkin0;
	public GUISkin guiSkin0_r;
	
	public bool reversFlag = false;
	
	void Start () {
		
		if (AlertWin.getOsVer() > 8) {
			reversFlag = false;
		} else reversFlag = true;
		
		float physicsAspect = (float) Screen.width / Screen.height;
		float fitScaleY = ((float) Screen.height / 800);
		
		// Sizes are relative to an 800-pixel-high reference. Widths use scale, cut to 0.75 on
		// screens taller than 820 pixels, else to 0.9 reversed or 0.8 upright. Heights use the
		// uncut fitScaleY. On a 960-high screen scale is 1.2 × 0.75 = 0.9, so center is 145.8 wide
		// and 194.4 high.
		float scale = ((float) Screen.height / 800);
		if (reversFlag == true) {
			// 180 ゲーム画面 逆位置
			if (Screen.height > 820) {
				scale *= 0.75f;
			} else {
				scale *= 0.9f;
			}
		} else {
			// 0
			if (Screen.height > 820) {
				scale *= 0.75f;
			} else {
				scale *= 0.8f;
			}
		}
		
		// Each inset is centred on its texture's position by offsetting it by half its width and
		// half its height.
		comment.pixelInset = new Rect( -((50.0f * scale) / 2), -((660.0f * fitScaleY) / 2), (50.0f * scale), (660.0f * fitScaleY));
		comment_r.pixelInset = new Rect( -((50.0f * scale) / 2), -((660.0f * fitScaleY) / 2), (50.0f * scale), (660.0f * fitScaleY));
		center.pixelInset = new Rect( -((162.0f * scale) / 2), -((162.0f * fitScaleY) / 2), (162.0f * scale), (162.0f * fitScaleY));
		lefttop.pixelInset = new Rect( -((69.0f * scale) / 2), -((69.0f * fitScaleY) / 2), (69.0f * scale), (69.0f * fitScaleY));
		leftbottom.pixelInset = new Rect( -((69.0f * scale) / 2), -((69.0f * fitScaleY) / 2), (69.0f * scale), (69.0f * fitScaleY));
		righttop.pixelInset = new Rect( -((69.0f * scale) / 2), -((69.0f * fitScaleY) / 2), (69.0f * scale), (69.0f * fitScaleY));
		rightbottom.pixelInset = new Rect( -((69.0f * scale) / 2), -((69.0f * fitScaleY) / 2), (69.0f * scale), (69.0f * fitScaleY));
		ar_ok.pixelInset = new Rect( -((119.0f * scale) / 2), -((249.0f * fitScaleY) / 2), (119.0f * scale), (249.0f * fitScaleY));
		ar_ok_r.pixelInset = new Rect( -((119.0f * scale) / 2), -((249.0f * fitScaleY) / 2), (119.0f * scale), (249.0f * fitScaleY));
		
		if (reversFlag == false) {
			comment_r.enabled = false;
		} else {
			comment.enabled = false;
		}
		ar_ok.enabled = false;
		ar_ok_r.enabled = false;
	}

	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("PlayListScene");
		}

	}

	void OnGUI() {
				
		float physicsAspect = (float) Screen.width / Screen.height;
		// Here fitScaleY carries an extra 0.9 factor that Start does not use. On an 800-high
		// screen the 87-pixel button height becomes 78.3.
		float fitScaleY = ((float) Screen.height / 800) * 0.9f;
		float scale = ((float) Screen.height / 800);
		
		if (reversFlag == false) {
			GUI.skin = guiSkin0;
			if (GUI.Button(new Rect(20 * scale, 680 * fitScaleY, 48 * scale, 87 * fitScaleY), string.Empty)) {
				Application.LoadLevel("PlayListScene");
			}
		} else {
			GUI.skin = guiSkin0_r;
			// The reversed button sits 5 pixels in from the right edge, with its top offset scaled
			// by fitScaleY.
			if (GUI.Button(new Rect(Screen.width - 48 * (scale) - 5, (48 * (scale) - 5) * fitScaleY, 48 * scale, 87 * fitScaleY), string.Empty)) {
				Application.LoadLevel("PlayListScene");
			}
		}
		
	}
}
