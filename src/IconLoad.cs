/*
 * Sets this object's renderer texture to the player icon. When GlobalWork's ICON_URL is non-empty,
 * it downloads that image with WWW while the AlertWin indicator shows, and on error it logs and
 * keeps the current texture. Otherwise it loads the defIcon resource.
 */
using UnityEngine;
using System.Collections;

public class IconLoad : MonoBehaviour {
	
	private GameObject gwg;
	private GlobalWork gw;	
	public string ImgUrl = string.Empty;
		
	void Start() {
        // アイコン取得
        StartCoroutine(LoadIcon());
    }
	
	public IEnumerator LoadIcon ()
	{
		gwg = GameObject.Find("GlobalWork");
		gw = gwg.GetComponent<GlobalWork>();
	
	    if(gw.ICON_URL.CompareTo(string.Empty) != 0) {
			AlertWin.indicatorMake();
			print ("Icon Image Get");
	        ImgUrl = gw.ICON_URL;
		    print ("ICON URL= "+ImgUrl);
	        WWW www = new WWW (ImgUrl);	
	        yield return www;
	        if (www.error == null) {
		    renderer.material.mainTexture = www.texture;
		    } else {
		    print ("error = "+www.error);
	        }
	        AlertWin.indicatorClose();
		} else {
		renderer.material.mainTexture = Resources.Load("defIcon") as Texture;
		}
	}
}
