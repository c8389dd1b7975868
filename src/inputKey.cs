/*
 * Edits the nickname with the on-screen keyboard and keeps GlobalWork.NICKNAME and the displayed
 * text in step. ShowKey opens the keyboard. While it is closed, Update reads its text every frame,
 * trims it to 30 characters and writes any change back. SetNickName reloads the name after another
 * screen has changed it.
 */
using UnityEngine;

public class inputKey : MonoBehaviour {
	
	private iPhoneKeyboard keyboard;

	public SpriteText sprtxt;
	public string input_str = string.Empty;
	public string input_str_old = string.Empty;

	public bool jpinp = false;
	
	private GameObject gwg;
	private GlobalWork gw;
	
	void Start () {
		gwg = GameObject.Find("GlobalWork");
		gw = gwg.GetComponent<GlobalWork>();
		input_str = gw.NICKNAME;
		input_str_old = input_str;
	}
	/// <summary>
	/// Uses gw, which is set in Start, so this must not run before Start.
	/// </summary>
	public void SetNickName() {
		input_str = gw.NICKNAME;
		input_str_old = input_str;
		sprtxt.Text = input_str;
		if (keyboard != null) keyboard.text = input_str;
	}
	void Update () {
		if (keyboard != null) {
			if (keyboard.active == false) {
				input_str = keyboard.text;
				// A 35-character entry keeps its first 30; writing it back keeps the keyboard's
				// own text trimmed too.
				if (input_str.Length > 30) {
					input_str = input_str.Substring(0, 30);
				}
				keyboard.text = input_str;
				// Only a real change updates the label and GlobalWork, so an unchanged text costs
				// nothing each frame.
				if (input_str.CompareTo(input_str_old) != 0) {
					input_str_old = input_str;
					sprtxt.Text = input_str;
					gw.NICKNAME = input_str;
				}
			}
		} else {
			sprtxt.Text = input_str;
		}
	}

	public void ShowKey() {
		print("Show Key");
		// jpinp selects the default keyboard; otherwise the email-address layout opens.
		if (jpinp) keyboard = iPhoneKeyboard.Open(string.Empty, iPhoneKeyboardType.Default);
		else keyboard = iPhoneKeyboard.Open(string.Empty, iPhoneKeyboardType.EmailAddress);
		keyboard.text = input_str;
	}
}
