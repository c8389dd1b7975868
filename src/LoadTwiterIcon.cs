/*
 * Saves the text in sprtxt as the nickname and builds the icon address from it, with SNS setting
 * 1. It clears any stored Facebook access token and saves, then tells the linked profile screen to
 * reload the icon and nickname. NetDebug substitutes a demo name.
 */
using UnityEngine;

public class LoadTwiterIcon : MonoBehaviour {
	
	public SpriteText sprtxt;
	public ProMain promain;
	public SettingMain setmain;
	
	private GameObject gwg;
	private GlobalWork gw;
	
	public void GoMain() {
		gwg = GameObject.Find("GlobalWork");
		gw = gwg.GetComponent<GlobalWork>();
		if (gw.NetDebug == true) {
			sprtxt.Text = "demo_user_x";
		}
		gw.ICON_URL = "http://img.tweetimag.es/i/" + sprtxt.text + "_b";
		gw.NICKNAME = sprtxt.text;
		gw.SNSSETTING = 1;
		gw.FB_ACCESS_TOKEN = string.Empty;
		gw.SaveDataSave();
		if (promain != null) {
			promain.goMainIconLoad();
		} else if (setmain != null) {
			setmain.goMainIconLoad();
		}
	}
}
