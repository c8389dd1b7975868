/*
 * Saves the text in sprtxt as the nickname and builds the profile picture address from it, with
 * SNS setting 2. It then tells whichever profile screen is linked to reload the icon and nickname.
 * NetDebug replaces the text with a fixed demo name first.
 */
using UnityEngine;

public class LoadFaceBookIcon : MonoBehaviour {
	
	public SpriteText sprtxt;
	public ProMain promain;
	public SettingMain setmain;
	
	private GameObject gwg;
	private GlobalWork gw;
	
	public void GoMain() {
		gwg = GameObject.Find("GlobalWork");
		gw = gwg.GetComponent<GlobalWork>();
		if (gw.NetDebug == true) {
			sprtxt.Text = "demo_user";
		}
		gw.ICON_URL = "https://graph.facebook.com/" + sprtxt.text + "/picture";
		gw.NICKNAME = sprtxt.text;
		gw.SNSSETTING = 2;
		gw.SaveDataSave();
		if (promain != null) {
			promain.goMainIconLoad();
		} else if (setmain != null) {
			setmain.goMainIconLoad();
		}
	}
}
