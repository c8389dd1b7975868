/*
 * On scene start, passes the URL-escaped GlobalWork.SNS_MSG to the Facebook app's URL scheme and
 * then to Twitter's. It then loads the play list scene straight away without waiting for either
 * app.
 */
using UnityEngine;

public class OpenFaceBook : MonoBehaviour
{
	void Start()
	{
        GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();


	Debug.Log("open url = fb://publish/?text=" + WWW.EscapeURL(gw.SNS_MSG));

        Application.OpenURL( "fb://publish/?text=" + WWW.EscapeURL(gw.SNS_MSG) );
        Application.OpenURL( "twitter://post?message=" + WWW.EscapeURL(gw.SNS_MSG) );

		Application.LoadLevel("PlayListScene");
	}
}
