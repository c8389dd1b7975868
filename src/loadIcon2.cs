using UnityEngine;
using System.Collections;

public class loadIcon2 : MonoBehaviour {
	
	public string ImgUrl = string.Empty;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// An empty URL does nothing. Otherwise the indicator shows during the download, and the result
	/// becomes this renderer's texture.
	/// </summary>
	public IEnumerator LoadIcon(string iurl){
		if(iurl.CompareTo(string.Empty) != 0){
			AlertWin.indicatorMake();
			
			print ("Icon Image Get");
			ImgUrl = iurl;
			WWW www = new WWW(ImgUrl);
			yield return www;
			
			renderer.material.mainTexture = www.texture;
			AlertWin.indicatorClose();
		}
	}
}
