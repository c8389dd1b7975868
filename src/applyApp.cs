/*
 * Sends the player's nickname, icon address and GAID from GlobalWork to the server when
 * AlertWin.netConnectCheck(true) passes, parses the XML reply and stores the returned ZID.
 * runnable and gw.network_count mark a request in flight for the whole wait. A transport error or
 * any response code other than "0" shows an alert and sets NET_ERROR. Success saves GlobalWork and
 * clears NET_ERROR.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class applyApp : MonoBehaviour
{
    public static bool runnable = false;
    public static IEnumerator ApplyApp()
	{
		if(AlertWin.netConnectCheck(true))
		{
            runnable = true;
            AlertWin.indicatorMake();
            GameObject gwg = GameObject.Find("GlobalWork");
			GlobalWork gw = gwg.GetComponent<GlobalWork>();
			
			gw.network_count++;
			
			print("GAID = " + gw.GAID);
			print("icon_url = " + gw.ICON_URL);
			print("nickname = " + gw.NICKNAME);
			
			// Each value is URL-escaped, so spaces or non-ASCII characters in the nickname survive
			// the query string.
			string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/applyApp/?nickname=" + WWW.EscapeURL(gw.NICKNAME) + "&icon_url=" + WWW.EscapeURL(gw.ICON_URL) + "&gaid=" + WWW.EscapeURL(gw.GAID);
			print("wwwurl = " + wwwurl);
			WWW www = new WWW(wwwurl);
            yield return www;
			if(www.error != null)
			{
				AlertWin.alertWin("通信に失敗しました。", www.error);
				gw.NET_ERROR = true;
			}else{
				
				print("return = " + www.text);
				
				XMLParser parser = new XMLParser();
				XMLNode node = parser.Parse(www.text);
				
				XMLNode node_data = node.GetNode("data>0");
				
				// A missing data node falls back to an empty node and a missing code to an empty
				// string, so both take the error branch.
				string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
				
				print("server resp. " + respons);
				if(respons.CompareTo("0") == 0)
				{
					gw.ZID = node_data.GetValue("zid>0>_text");
					
					print("zid. " + gw.ZID);
					
					gw.SaveDataSave();
					
					gw.NET_ERROR = false;
					
				}else{
					AlertWin.alertWin("通信に失敗しました。", respons);
					gw.NET_ERROR = true;
				}
				
			}
			
			gw.network_count--;
            runnable = false;
		}
	}

}
