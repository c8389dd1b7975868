/*
 * On scene start, builds a message from SNS_MSG0, the current GlobalWork.Score and SNS_MSG1, and
 * escapes it into the Twitter app's URL scheme. After opening that URL, it returns to the play
 * list scene immediately.
 */
using UnityEngine;

public class OpenTwitter : MonoBehaviour
{
	void Start()
	{
        GameObject obj = GameObject.Find("GlobalWork");
        GlobalWork gw = obj.GetComponent<GlobalWork>();

		Debug.Log("open url = twitter://post?message=" + WWW.EscapeURL(gw.SNS_MSG0 + GlobalWork.Score + gw.SNS_MSG1));


		Application.OpenURL("twitter://post?message=" + WWW.EscapeURL(gw.SNS_MSG0 + GlobalWork.Score + gw.SNS_MSG1) );
		Application.LoadLevel("PlayListScene");
	}

	void Update()
	{
	}
}
