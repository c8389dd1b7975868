/*
 * Starts and stops a native bump session and parses its status strings in BumpDele, filling static
 * lists of peer names and icon URLs and a connection count that bumpGui, playWith and resultMain
 * read. Start resets this shared state and creates the lists, so it must run before any status
 * arrives.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Security.Permissions; 

public class bumpControl:MonoBehaviour{
	
	public bumpGui bgui;
	
	[DllImport ("cczplugin")] 
	private static extern bool _BumpStart(string uname, string icon, string gid, string obj, string mes); 
	
	[DllImport ("cczplugin")] 
	private static extern void _BumpStop(); 
	
	public static int connectCount = 0;
	public static ArrayList nameList;
	public static ArrayList iurlList;
	
	public static bool bumpReady = false;
	private bool newName = false;
	
	public bool BumpStart(){
		DeleRecv = string.Empty;
		GameObject gwg = GameObject.Find ("GlobalWork");
		GlobalWork gw = gwg.GetComponent<GlobalWork>();
		// Passes this object's name and "BumpDele" as the target for status strings.
		return _BumpStart(gw.NICKNAME,gw.ICON_URL,gw.GAME_ID, this.gameObject.name,"BumpDele");
	}
	
	public void BumpStop(){
		_BumpStop();
	}
	
	public static string DeleRecv = string.Empty;
	
	public void BumpDele(string msg){
		print (msg);

		// Messages are a 7-character tag, one separator character, then a payload read from index
		// 8.
		if(msg.Length > 7){
			print ( msg.Substring(0,7) );
			if(msg.Substring(0,7).CompareTo("Ready B") == 0){
				bumpReady = true;
				if(DeleRecv.CompareTo(string.Empty) == 0 ){
					DeleRecv = msg;
				}
			}else if(msg.Substring(0,7).CompareTo("Started") == 0){
				string aitenname = msg.Substring(8);
				DeleRecv = aitenname;
				bool known = false;
				
				newName = true;
				
				// nameList and iurlList stay index-aligned: a known name is not added again and
				// newName stays false, so its MsgRecv adds no URL.
				for(int i = 0; i < nameList.Count; i++){
					if(aitenname.CompareTo((string)nameList[i]) == 0){
						known = true;
						newName = false;
						break;
					}
				}
				
				if(!known){
					nameList.Add(aitenname);
				}
				
			}else if(msg.Substring(0,7).CompareTo("MsgRecv") == 0){
				
				DeleRecv += "(" + msg.Substring(8) + ")";
				
				if(newName){
					GameObject gwg = GameObject.Find ("GlobalWork");
					GlobalWork gw = gwg.GetComponent<GlobalWork>();
					// Only the payload's first character is compared with GAME_ID; the rest is the
					// icon URL, e.g. "MsgRecv 5abc" gives "5" and "abc".
					string gwd = msg.Substring(8,1);
					if(gwd.CompareTo(gw.GAME_ID) == 0){
						iurlList.Add(msg.Substring(9));
			
						connectCount ++;
						bumpReady = true;
						newName = false;
					}else{
						// On a mismatch, the name added by "Started" is taken back, and the buttons in
						// bumpGui stay blocked for 10 frames.
						nameList.RemoveAt(nameList.Count - 1);
						newName = false;
						bgui.bumpStartWait = 10;
						bumpReady = true;
					}
				}
			}
			
			print (DeleRecv);
		}
	}
	
	// Use this for initialization
	void Start () {
		bumpReady = false;
		connectCount = 0;
		nameList = new ArrayList();
		iurlList = new ArrayList();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
