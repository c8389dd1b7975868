/*
 * Static coroutines exchange player and game data with a REST server over HTTP GET and copy the
 * replies into the GlobalWork component found in the scene. Each one increments gw.network_count
 * and sets runnable on entry, then checks connectivity and the IDs it needs. It waits on a WWW
 * request, parses the XML reply and treats response_code "0" as success. Any failure sets
 * gw.NET_ERROR, which getStatusAll also reads to skip its later requests. Unless a parse throws,
 * each coroutine ends by decrementing the counter, clearing runnable and closing the AlertWin
 * indicator.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

public class GetStatus : MonoBehaviour {
    /// <summary>
    /// Shared by every coroutine here, which set it true on entry and false on exit. When two
    /// overlap, the first to finish clears it while the other is still waiting, so gw.network_count
    /// is the value that tells how many requests are in flight.
    /// </summary>
    public static bool runnable = false;

    // ステータスを取得
    public static IEnumerator getStatus(){
        // GlobalWork is looked up by object name on each call rather than cached, so results go
        // into the instance present when the coroutine starts.
        GameObject gwg = GameObject.Find("GlobalWork");
        GlobalWork gw = gwg.GetComponent<GlobalWork>();

        // Incremented before any check, so the decrement at the end balances it on the offline and
        // empty-ZID paths as well.
        gw.network_count++;
        runnable = true;
        // ネットワーク通信できるか調べる
        if (AlertWin.netConnectCheck(true) == true && gw.ZID.CompareTo(string.Empty)!=0) {
            AlertWin.indicatorMake();
            print("ZID = "+gw.ZID);
            // ZID is escaped because it goes into the query string, while HOST is inserted
            // unescaped between the scheme and the fixed path.
            string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"getStatus/"+"?zid="+WWW.EscapeURL(gw.ZID);
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            // Yielding the WWW object suspends the coroutine until the download finishes; a failed
            // download leaves error non-null.
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                // A missing data node is replaced by an empty XMLNode so GetValue is not called on
                // null, and a null value becomes the empty string. Either way the "0" comparison
                // below fails, and the alert shows an empty code.
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    // int.Parse throws on a missing or non-numeric field, unlike the TryParse
                    // calls in playGame.
                    gw.NEXT_ML = int.Parse(node_data.GetValue("next_ml>0>_text"));
                    print("next_ml. "+gw.NEXT_ML);
                    gw.TOTAL_ML = int.Parse(node_data.GetValue("total_ml>0>_text"));
                    print("total_ml. "+gw.TOTAL_ML);
                    gw.USER_ML = int.Parse(node_data.GetValue("user_ml>0>_text"));
                    print("user_ml. "+gw.USER_ML);
                    gw.PARTICIPANTS = int.Parse(node_data.GetValue("participants>0>_text"));
                    print("participants. "+gw.PARTICIPANTS);
                    // Persists the four values just copied into gw.
                    gw.SaveDataSave();
                    gw.NET_ERROR = false;
                } else {
                    // A non-zero response code is passed to the alert as its detail text.
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        } else {
            gw.NET_ERROR = true;
		}
        runnable = false;
        gw.network_count--;
        // Runs on every path, including the ones where indicatorMake was never called.
        AlertWin.indicatorClose();
    }
    // ステータスを取得
    public static IEnumerator getStatusAll(){
        // Makes the same getStatus request, then six getGameStatus requests for game ids 4 through
        // 9 in that order. Each request is gated on NET_ERROR being false, so the first failure
        // skips all later ones.
        GameObject gwg = GameObject.Find("GlobalWork");
        GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
        gw.network_count++;
        runnable = true;
        // ネットワーク通信できるか調べる
        if (AlertWin.netConnectCheck(true) == true && gw.ZID.CompareTo(string.Empty)!=0) {
            AlertWin.indicatorMake();
            print("ZID = "+gw.ZID);
            string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"getStatus/"+"?zid="+WWW.EscapeURL(gw.ZID);
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    gw.NEXT_ML = int.Parse(node_data.GetValue("next_ml>0>_text"));
                    print("next_ml. "+gw.NEXT_ML);
                    gw.TOTAL_ML = int.Parse(node_data.GetValue("total_ml>0>_text"));
                    print("total_ml. "+gw.TOTAL_ML);
                    gw.USER_ML = int.Parse(node_data.GetValue("user_ml>0>_text"));
                    print("user_ml. "+gw.USER_ML);
                    gw.PARTICIPANTS = int.Parse(node_data.GetValue("participants>0>_text"));
                    print("participants. "+gw.PARTICIPANTS);
                    gw.SaveDataSave();
                    gw.NET_ERROR = false;
                } else {
                    gw.NET_ERROR = true;
                    AlertWin.alertWin("通信に失敗しました。",respons);
                }
            }
        } else {
            gw.NET_ERROR = true;
		}
		
        // ゲームステータスを取得
        if(gw.NET_ERROR ==false){
            print("ZID = "+gw.ZID);
		    // The indicator opened for the first request stays up through these blocks, since it
		    // is closed once at the end.
		    string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"getGameStatus/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&game_id="+WWW.EscapeURL("4");
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    // SYVELIO_Z is overwritten by each successful block, so afterwards it holds
                    // the value from the last block that succeeded (game 9 when all pass).
                    gw.SYVELIO_Z = int.Parse(node_data.GetValue("syvelio_z>0>_text"));
                    print("syvelio_z. "+gw.NEXT_ML);
                    // Counts from these blocks are not saved with SaveDataSave here; only the
                    // values from the first request were saved above.
                    gw.RHYTHM_COUNT = int.Parse(node_data.GetValue("count>0>_text"));
                    gw.NET_ERROR = false;
                } else {
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        }
		
        // ゲームステータスを取得BB
        if(gw.NET_ERROR ==false){
            print("ZID = "+gw.ZID);
		    string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"getGameStatus/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&game_id="+WWW.EscapeURL("5");
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    gw.SYVELIO_Z = int.Parse(node_data.GetValue("syvelio_z>0>_text"));
                    print("syvelio_z. "+gw.NEXT_ML);
                    gw.GUITAR_COUNT = int.Parse(node_data.GetValue("count>0>_text"));
                    gw.NET_ERROR = false;
                } else {
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        }
		
        // ゲームステータスを取得JJ
        if(gw.NET_ERROR ==false){
            print("ZID = "+gw.ZID);
		    // If this request fails, the game 4 and 5 counts are already updated, while the counts
		    // for 7, 8 and 9 keep their old values.
		    string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"getGameStatus/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&game_id="+WWW.EscapeURL("6");
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    gw.SYVELIO_Z = int.Parse(node_data.GetValue("syvelio_z>0>_text"));
                    print("syvelio_z. "+gw.NEXT_ML);
                    gw.JUMP_COUNT = int.Parse(node_data.GetValue("count>0>_text"));
                    gw.NET_ERROR = false;
                } else {
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        }
		
        // ゲームステータスを取得RR
        if(gw.NET_ERROR ==false){
            print("ZID = "+gw.ZID);
		    string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"getGameStatus/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&game_id="+WWW.EscapeURL("7");
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    gw.SYVELIO_Z = int.Parse(node_data.GetValue("syvelio_z>0>_text"));
                    print("syvelio_z. "+gw.NEXT_ML);
                    gw.RHYTHM_SP_COUNT = int.Parse(node_data.GetValue("count>0>_text"));
                    gw.NET_ERROR = false;
                } else {
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        }
		
        // ゲームステータスを取得GG
        if(gw.NET_ERROR ==false){
            print("ZID = "+gw.ZID);
		    string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"getGameStatus/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&game_id="+WWW.EscapeURL("8");
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    gw.SYVELIO_Z = int.Parse(node_data.GetValue("syvelio_z>0>_text"));
                    print("syvelio_z. "+gw.NEXT_ML);
                    gw.GUITAR_AR_COUNT = int.Parse(node_data.GetValue("count>0>_text"));
                    gw.NET_ERROR = false;
                } else {
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        }
		
        // ゲームステータスを取得KK
        if(gw.NET_ERROR ==false){
            print("ZID = "+gw.ZID);
		    // This is the last block, so its outcome decides the NET_ERROR value left behind when
		    // the coroutine ends.
		    string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"getGameStatus/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&game_id="+WWW.EscapeURL("9");
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    gw.SYVELIO_Z = int.Parse(node_data.GetValue("syvelio_z>0>_text"));
                    print("syvelio_z. "+gw.NEXT_ML);
                    gw.KANPAI_COUNT = int.Parse(node_data.GetValue("count>0>_text"));
                    gw.NET_ERROR = false;
                } else {
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        }
		
        runnable = false;
        gw.network_count--;
        AlertWin.indicatorClose();
    }
    // プロフィールデータを送信
    public static IEnumerator setProfiles(){
        GameObject gwg = GameObject.Find("GlobalWork");
        GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
        gw.network_count++;
        runnable = true;
        // ネットワーク通信できるか調べる
        if (AlertWin.netConnectCheck(true) == true) {
            // The ZID test is nested inside the connectivity check rather than combined with it.
            // Both failures end the same way, with NET_ERROR set and nothing sent.
            if(gw.ZID.CompareTo(string.Empty)!=0){
                AlertWin.indicatorMake();
                print("ZID = "+gw.ZID);
		        // Every value is URL-escaped; an empty ICON_URL or GAID is still sent as an empty
		        // parameter.
		        string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"setProfiles/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&nickname="+WWW.EscapeURL(gw.NICKNAME)+"&icon_url="+WWW.EscapeURL(gw.ICON_URL)+"&gaid="+WWW.EscapeURL(gw.GAID);
                print("wwwurl = "+wwwurl);
                WWW www = new WWW(wwwurl);
                yield return www;
		    
                if (www.error != null) {
                    AlertWin.alertWin("通信に失敗しました。",www.error);
                    gw.NET_ERROR = true;
                } else {
                    XMLParser parser = new XMLParser();
                    XMLNode node = parser.Parse(www.text);
                    XMLNode node_data = node.GetNode("data>0");
                    string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                    print("server resp. "+respons);
                    if(respons.CompareTo("0")==0){
                        // Success only triggers a local save; no values from the reply are copied
                        // back.
                        gw.SaveDataSave();
                        gw.NET_ERROR = false;
                    } else {
                        AlertWin.alertWin("通信に失敗しました。",respons);
                        gw.NET_ERROR = true;
                    }
                }
            } else {
                gw.NET_ERROR = true;
            }
        } else {
            gw.NET_ERROR = true;
		}
        runnable = false;
        gw.network_count--;
        AlertWin.indicatorClose();
    }

    // ゲームステータスを取得
    public static IEnumerator getGameStatus(string game_id){
        // Fetches one game's status for the given id string. syvelio_z is stored for any id, but
        // count is kept only for 4 (RHYTHM_COUNT) and 7 (RHYTHM_SP_COUNT), so other ids update
        // SYVELIO_Z alone.
        GameObject gwg = GameObject.Find("GlobalWork");
        GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
        gw.network_count++;
        runnable = true;
        // ネットワーク通信できるか調べる
        if (AlertWin.netConnectCheck(true) == true && gw.ZID.CompareTo(string.Empty)!=0) {
            print("ZID = "+gw.ZID);
            AlertWin.indicatorMake();
		    string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"getGameStatus/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&game_id="+WWW.EscapeURL(game_id);
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    gw.SYVELIO_Z = int.Parse(node_data.GetValue("syvelio_z>0>_text"));
                    print("syvelio_z. "+gw.NEXT_ML);
                    // game_id is parsed only after a successful reply, and int.Parse throws there
                    // if the id string is not a number.
                    if(int.Parse(game_id)==4){
                        gw.RHYTHM_COUNT = int.Parse(node_data.GetValue("count>0>_text"));
                    }else
                    if(int.Parse(game_id)==7){
                        gw.RHYTHM_SP_COUNT = int.Parse(node_data.GetValue("count>0>_text"));
                    }


                    gw.NET_ERROR = false;
                } else {
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        } else {
            gw.NET_ERROR = true;
		}
        runnable = false;
        gw.network_count--;
        AlertWin.indicatorClose();
    }
    /// <summary>
    /// Encrypts a location name with AES-128 in CBC mode and returns a Base64 variant that playGame
    /// puts into the playGameAr query.
    /// </summary>
    static public string LocationEnc(string locnam){
        string key = "YOUR_AES_KEY_16B";
		
        print(locnam);
        RijndaelManaged r = new RijndaelManaged();
        r.Mode = CipherMode.CBC;
        r.Padding = PaddingMode.PKCS7;
        r.KeySize = 128;  //AESと同じ
        r.BlockSize = 128;
		
	    //バイト型配列に文字コードを指定して暗号化したい文字列をいれる
        byte[] content = System.Text.Encoding.UTF8.GetBytes(locnam);
        // The key string's UTF-8 bytes are copied into a 16-byte array. Longer input is cut at 16
        // bytes and shorter input leaves the rest zero, so the key is always 128 bits.
        byte[] workkey = System.Text.Encoding.UTF8.GetBytes(key);
        byte[] keyBytes = new byte[16];
        int len = workkey.Length;
        if (len > keyBytes.Length) len = keyBytes.Length;
        System.Array.Copy(workkey, keyBytes, len);
        r.Key = keyBytes;
        r.IV = keyBytes;
        // PKCS7 pads to whole 16-byte blocks. A 6-byte UTF-8 name, such as two 3-byte characters,
        // becomes one block of 16 ciphertext bytes, while exactly 16 input bytes become 32.
        byte[] b = r.CreateEncryptor().TransformFinalBlock(content, 0, content.Length);
		
        string st = System.Convert.ToBase64String(b);
        // Replacing '/' and '+' with '-' and '_' and dropping '=' lets the string go into the
        // query without escaping. For example, 16 ciphertext bytes give 24 Base64 characters
        // ending in "==", so 22 characters are returned.
        st = st.Replace("/","-");
        st = st.Replace("+","_");
        st = st.Replace("=",string.Empty);
        print(st);
        return st;
	}

    /// <summary>
    /// Records a finished game locally, then reports it to the server. The Score argument drives
    /// only the local high scores, while the query sends the static GlobalWork.Score.
    /// </summary>
    public static IEnumerator playGame(int Score, int game_id){
        GameObject gwg = GameObject.Find("GlobalWork");
        GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
        gw.network_count++;
        runnable = true;
        // Game id 10 is not counted in PLAY_COUNT.
        if(game_id !=10)
            gw.PLAY_COUNT++;
        // High scores are kept for ids 4, 5, 6, 7 and 8 and are only ever raised; ids 9 and 10
        // change none. For example, RHYTHM_HISCORE 120 with Score 95 stays at 120.
        if(game_id==4){
            if(gw.RHYTHM_HISCORE<Score){
                gw.RHYTHM_HISCORE = Score;
            }
        }else
        if(game_id==5){
            if(gw.GUITAR_HISCORE<Score){
                gw.GUITAR_HISCORE = Score;
            }
        }else
        if(game_id==8){
            if(gw.GUITAR_AR_HISCORE<Score){
                gw.GUITAR_AR_HISCORE = Score;
            }
        }else
        if(game_id==7){
            // For game 7 the last score comes from the static GlobalWork.Score, not from the Score
            // argument.
            gw.LAST_SCORE = GlobalWork.Score;
            if(gw.RHYTHM_SP_HISCORE<Score){
                gw.RHYTHM_SP_HISCORE = Score;
            }
        }else
        if(game_id==6){
            if(gw.JUMP_HISCORE<Score){
                gw.JUMP_HISCORE = Score;
            }
        }
        
        // Saved before the connectivity check, so the play count and high scores persist even when
        // offline or when the request fails.
        gw.SaveDataSave();
        // ネットワーク通信できるか調べる
        if (AlertWin.netConnectCheck(true) == true && gw.ZID.CompareTo(string.Empty)!=0) {
            AlertWin.indicatorMake();
            print("ZID = "+gw.ZID);
            string wwwurl=string.Empty;
            // Game 8 with a non-empty LOCATION uses playGameAr with the encrypted location.
            // Otherwise, game 10 or a connectCount of 0 or below uses playGame, and any other case
            // uses playGameWith with friends set to connectCount. For example, game 5 with
            // connectCount 2 sends friends=2, and game 8 with an empty LOCATION and connectCount 0
            // goes to playGame.
            if(game_id!=8 || gw.LOCATION.CompareTo(string.Empty)==0){
                if(game_id==10 || bumpControl.connectCount<=0){
                    wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"playGame/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&game_id="+game_id+"&get_syvelio_z="+GlobalWork.Score;
                }else{
                    wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"playGameWith/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&game_id="+game_id+"&friends="+bumpControl.connectCount+"&get_syvelio_z="+GlobalWork.Score;
                }
            }else{
                wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"playGameAr/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&game_id="+game_id+"&get_syvelio_z="+GlobalWork.Score+"&location="+LocationEnc(gw.LOCATION);
            }
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                print(www.text);
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    gw.SYVELIO_Z = int.Parse(node_data.GetValue("syvelio_z>0>_text"));
                    print("syvelio_z. "+gw.NEXT_ML);
                    if(game_id==4){
                        // TryParse writes 0 into the count on a missing or non-numeric value
                        // instead of throwing. The counts for games 6 and 10 are not updated here.
                        int.TryParse(node_data.GetValue("count>0>_text"),out gw.RHYTHM_COUNT);
                    }else if(game_id==7){
                        int.TryParse(node_data.GetValue("count>0>_text"),out gw.RHYTHM_SP_COUNT);
                    }else if(game_id==5){
                        int.TryParse(node_data.GetValue("count>0>_text"),out gw.GUITAR_COUNT);
                    }else if(game_id==8){
                        int.TryParse(node_data.GetValue("count>0>_text"),out gw.GUITAR_AR_COUNT);
                    }else if(game_id==9){
                        int.TryParse(node_data.GetValue("count>0>_text"),out gw.KANPAI_COUNT);
                    }
                    // This second save stores SYVELIO_Z and the count just read.
                    gw.SaveDataSave();
                    // After a located game 8 run the reply carries the play order and any bonus.
                    // For example, order 3 with bonus 50 shows the bonus alert, and bonus 0 shows
                    // only the order.
                    if(game_id==8 && gw.LOCATION.CompareTo(string.Empty)!=0){
                        int bonus=0;int order=0;
                        int.TryParse(node_data.GetValue("bonus>0>_text"),out bonus);
                        int.TryParse(node_data.GetValue("order>0>_text"),out order);
                        if(bonus>0){
                            AlertWin.alertWin("ボーナス",gw.LOCATION+"で\n"+order.ToString()+"番目にプレイした！\n"+bonus.ToString()+"ml ＧＥＴ！");
                        }else{
                            AlertWin.alertWin(string.Empty,gw.LOCATION+"で\n"+order.ToString()+"番目にプレイした！");
                        }
                        // Cleared only on success, so after a failed report LOCATION stays set and
                        // the next game 8 report again goes to playGameAr.
                        gw.LOCATION=string.Empty;
                    }
                    gw.NET_ERROR = false;
                } else {
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        } else {
            gw.NET_ERROR = true;
		}
        gw.network_count--;
        runnable = false;
        AlertWin.indicatorClose();
    }
    // Zero変換を行う
    public static IEnumerator changeZero(){
        // Requires both ZID and GAID, and uses netConnectCheckPlayMode instead of
        // netConnectCheck(true).
        GameObject gwg = GameObject.Find("GlobalWork");
        GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
        gw.network_count++;
        runnable = true;
        // ネットワーク通信できるか調べる
        if (AlertWin.netConnectCheckPlayMode() == true && gw.ZID.CompareTo(string.Empty)!=0 && gw.GAID.CompareTo(string.Empty)!=0) {
            AlertWin.indicatorMake();
		    string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"changeZero/"+"?zid="+WWW.EscapeURL(gw.ZID)+"&gaid="+WWW.EscapeURL(gw.GAID);
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    // The reply's syvelio_g replaces SYVELIO_Z. get_syvelio_g is parsed only for
                    // the log and is not stored, and nothing is saved here.
                    gw.SYVELIO_Z = int.Parse(node_data.GetValue("syvelio_g>0>_text"));
                    print("syvelio_z. "+gw.NEXT_ML);
                    int get_syvelio_g = int.Parse(node_data.GetValue("get_syvelio_g>0>_text"));
                    print("get park g. "+get_syvelio_g);

                    gw.NET_ERROR = false;
                } else {
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        } else {
            gw.NET_ERROR = true;
		}
        runnable = false;
        gw.network_count--;
        AlertWin.indicatorClose();
    }
    // アイコンURLを取得
    public static IEnumerator getIconUrl(){
        // Looks up the icon URL for the current GAID alone; ZID is not needed.
        GameObject gwg = GameObject.Find("GlobalWork");
        GlobalWork gw = gwg.GetComponent<GlobalWork>();
		
        gw.network_count++;
        runnable = true;
        // ネットワーク通信できるか調べる
        if (AlertWin.netConnectCheckPlayMode() == true && gw.GAID.CompareTo(string.Empty)!=0) {
            print ("Icon URL Load");
            AlertWin.indicatorMake();
		    string wwwurl = "http://"+gw.HOST+"/rest/wapi_zero_app/"+"getIconUrl/"+"?gaid="+WWW.EscapeURL(gw.GAID);
            print("wwwurl = "+wwwurl);
            WWW www = new WWW(wwwurl);
            yield return www;
		    
            if (www.error != null) {
                AlertWin.alertWin("通信に失敗しました。",www.error);
                gw.NET_ERROR = true;
            } else {
                XMLParser parser = new XMLParser();
                XMLNode node = parser.Parse(www.text);
                XMLNode node_data = node.GetNode("data>0");
                string respons = (node_data ?? new XMLNode()).GetValue("response_code>0>_text") ?? string.Empty;
                print("server resp. "+respons);
                if(respons.CompareTo("0")==0){
                    gw.CP_ICON_URL = node_data.GetValue("icon_url>0>_text");
                    // IconLoad.LoadIcon reads ICON_URL, so the new icon appears only on its next
                    // run; neither field is saved here.
                    gw.ICON_URL = gw.CP_ICON_URL;
                    print("get icon url. "+gw.CP_ICON_URL);
                    gw.NET_ERROR = false;
                } else {
                    AlertWin.alertWin("通信に失敗しました。",respons);
                    gw.NET_ERROR = true;
                }
            }
        } else {
            // Reached when offline or when GAID is empty; the existing ICON_URL is left as is.
            gw.NET_ERROR = true;
		}
        runnable = false;
        gw.network_count--;
        AlertWin.indicatorClose();
    }
}
