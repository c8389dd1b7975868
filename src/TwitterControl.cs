/*
 * Runs a PIN-based OAuth sign-in and tweet posting, keeping the user's id, screen name, token and
 * secret in static fields that are mirrored to PlayerPrefs. TwitterAuthStart requests a token, and
 * OnRequestTokenCallback opens the PIN page through the native plugin. Update polls for the PIN
 * and hands it to GetAccessToken, then OnAccessTokenCallback stores the result, copies it into
 * GlobalWork and loads returnScene. The int tw_mode carries the stage from one frame and callback
 * to the next. PostTweet signs with whatever the static fields hold, so Start's load or a finished
 * sign-in has to come first.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Twitter;

public class TwitterControl : MonoBehaviour
{
    public bool autoStart = false;
	/// <summary>
	/// Static, so the value held when TwitterAuthStart, GetAccessToken or PostTweet runs is the one
	/// every request uses.
	/// </summary>
	public static string	consumerKey		= "YOUR_CONSUMER_KEY";				// コンシューマーキー
	public static string	consumerSecret	= "YOUR_CONSUMER_SECRET";			// コンシューマーシークレット
	/// <summary>
	/// {0} is filled with the request token in OnRequestTokenCallback to build the page opened for
	/// PIN entry.
	/// </summary>
	private static readonly string	AuthorizationURL = "https://api.twitter.com/oauth/authorize?oauth_token={0}";	// 2. PIN取得画面を表示する
    /// <summary>
    /// Set only once the PIN page has been opened, so Update's stage-1 case does not poll the
    /// plugin before a request token exists.
    /// </summary>
    bool pinget_mode;
    public int errCode;
    /// <summary>
    /// Stages: 0 idle, 1 waiting for the PIN, 2 reading the PIN after a delay, 3 exchanging it, 4
    /// signed in or post finished, 5 posting, 99 exchange failed; Update acts only on 1 and 2.
    /// </summary>
    public int tw_mode;

    /// <summary>
    /// Kept between callbacks because GetAccessToken reads the request token from it, so
    /// OnRequestTokenCallback must have succeeded before a PIN is sent.
    /// </summary>
    public static RequestTokenResponse m_RequestTokenResponse;
    public static AccessTokenResponse m_AccessTokenResponse;
    

    /// <summary>
    /// Scene loaded when the flow ends on success, on failure, on a null PIN or through PinClose;
    /// it starts empty, so a caller sets it before starting.
    /// </summary>
    public static string returnScene = string.Empty;

    /// <summary>
    /// SaveDataLoad and SaveDataSave move these four fields to and from PlayerPrefs under keys
    /// equal to their names.
    /// </summary>
    public static string TWITTER_USER_ID = string.Empty;
    public static string TWITTER_USER_SCREEN_NAME = string.Empty;
    public static string TWITTER_USER_TOKEN = string.Empty;
    public static string TWITTER_USER_TOKEN_SECRET = string.Empty;

    
    /// <summary>
    /// Entry points in the native mgstwitter library: the code passes the authorization page to
    /// _TwitterPinStart, polls _TwitterPinGet each frame until it returns true, and treats
    /// _TwitterPin's string as the PIN.
    /// </summary>
    [DllImport("mgstwitter", EntryPoint="_TwitterPinStart")]			private static extern bool   _TwitterPinStart(string url);
    [DllImport("mgstwitter", EntryPoint="_TwitterPinGet")]				private static extern bool   _TwitterPinGet();
    [DllImport("mgstwitter", EntryPoint="_TwitterPin")]					private static extern string _TwitterPin();
    [DllImport("mgstwitter", EntryPoint="_TwitterOAuthStart")]			private static extern void _TwitterOAuthStart();

    /// <summary>
    /// Plain managed methods rather than imports; the close call does nothing here.
    /// </summary>
    private static void _TwitterPinClose(){	}
    private static bool _TwitterPinError(){ return false; }
    private static string _TwitterPinGetERROR() {return string.Empty;}

    /// <summary>
    /// Calls the native PIN getter and discards the returned string.
    /// </summary>
    public static void twitterTouch()
    {
        _TwitterPin();
    }

    /// <summary>
    /// PlayerPrefs.GetString returns an empty string for a missing key, so on a first run all four
    /// fields come back empty.
    /// </summary>
    public static void SaveDataLoad()
    {
        TWITTER_USER_ID = PlayerPrefs.GetString("TWITTER_USER_ID");
        TWITTER_USER_SCREEN_NAME = PlayerPrefs.GetString("TWITTER_USER_SCREEN_NAME");
        TWITTER_USER_TOKEN = PlayerPrefs.GetString("TWITTER_USER_TOKEN");
        TWITTER_USER_TOKEN_SECRET = PlayerPrefs.GetString("TWITTER_USER_TOKEN_SECRET");

        string log = "Toke Load ";
        log = log + "\nUserId:" + TWITTER_USER_ID;
        log = log + "\nScreenName:" + TWITTER_USER_SCREEN_NAME;
        print(log);
    }
    
    /// <summary>
    /// Writes under the same keys SaveDataLoad reads; ClearTwitter relies on this to persist the
    /// emptied values.
    /// </summary>
    public static void SaveDataSave()
    {
        string log = "Toke Save ";
        log = log + "\nUserId:" + TWITTER_USER_ID;
        log = log + "\nScreenName:" + TWITTER_USER_SCREEN_NAME;
        print(log);

        PlayerPrefs.SetString("TWITTER_USER_ID", TWITTER_USER_ID);
        PlayerPrefs.SetString("TWITTER_USER_SCREEN_NAME", TWITTER_USER_SCREEN_NAME);
        PlayerPrefs.SetString("TWITTER_USER_TOKEN", TWITTER_USER_TOKEN);
        PlayerPrefs.SetString("TWITTER_USER_TOKEN_SECRET", TWITTER_USER_TOKEN_SECRET);
    }

	public string errStr = string.Empty;
	// 初期化
	void Start()
	{
		tw_mode = 0;
        pinget_mode = false;
        // Load first so the access token response built below starts from the saved user data.
        SaveDataLoad();

        m_AccessTokenResponse = new AccessTokenResponse();
        m_AccessTokenResponse.UserId = TWITTER_USER_ID;
        m_AccessTokenResponse.ScreenName = TWITTER_USER_SCREEN_NAME;
        m_AccessTokenResponse.Token = TWITTER_USER_TOKEN;
        m_AccessTokenResponse.TokenSecret = TWITTER_USER_TOKEN_SECRET;

        string log = "Load";
        log = log + "\nUserId:" + m_AccessTokenResponse.UserId;
        log = log + "\nScreenName:" + m_AccessTokenResponse.ScreenName;
        print(log);
        
		// With autoStart, the busy indicator is shown and the native OAuth start runs before the
		// token request. Without it, the component stays at stage 0 until TwitterAuthStart is
		// called.
		if(autoStart)
		{
            tw_mode = 0;
            AlertWin.indicatorMake();
			_TwitterOAuthStart();
        	TwitterAuthStart();
		}else{
			tw_mode = 0;
		}
	}

    public string pin_code = string.Empty;
    int wait = 100;

    void Update()
    {
		switch(tw_mode)
		{
		case 0:
			break;
        case 1:
				// Only after OnRequestTokenCallback has set pinget_mode; once a PIN is reported,
				// the stage moves to 2 with a 30-frame delay.
				if(pinget_mode && _TwitterPinGet())		// OAu	th取得
				{
					tw_mode = 2;
                    wait = 30;
				}
			break;
		case 2:
			// wait counts down once per frame, and from 30 it takes 31 decrements to reach -1, so
			// the PIN is read on the 32nd frame after entering stage 2.
			if(wait < 0)
			{
                String pin = _TwitterPin();
                _TwitterPinClose();
                pin_code = pin;

                // A null PIN ends the flow at stage 0 and returns to returnScene, while an empty
                // string is still sent on.
                if(pin != null)
                {
                    print("send PIN = " + pin);
                    AlertWin.indicatorMake();
                    // GetAccessToken sets stage 3, which Update has no case for, so this branch
                    // runs once.
                    GetAccessToken(pin);
                }else{
                    print("pin = null");
                    tw_mode = 0;
                    Application.LoadLevel(returnScene);
                }
			}else{
				wait--;
			}
			break;
		}
    }

    /// <summary>
    /// True only at stage 4, which both a successful exchange and a finished post set; during a
    /// post (stage 5) it reads false.
    /// </summary>
    public bool TwitterAuthOK()
    {
        if (tw_mode == 4)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts the request-token coroutine and moves to stage 1 at once; Update waits for the
    /// callback to set pinget_mode before polling.
    /// </summary>
    public void TwitterAuthStart()
    {
        print("ConsumewKey : " + consumerKey);
        StartCoroutine(API.GetRequestToken(consumerKey, consumerSecret, new RequestTokenCallback(OnRequestTokenCallback)));
        tw_mode = 1;
    }

	/// <summary>
	/// Lets a PIN entered in the game skip the Update polling path; it still needs
	/// m_RequestTokenResponse from a successful request-token step.
	/// </summary>
	public void PinSend(string m_PIN)
	{
		AlertWin.indicatorMake();
		GetAccessToken(m_PIN);
	}

	/// <summary>
	/// Cancels sign-in by emptying and saving the user data, then returns to returnScene.
	/// </summary>
	public void PinClose()
	{
		ClearTwitter();
		_TwitterPinClose();
		Application.LoadLevel(returnScene);
	}

	/// <summary>
	/// On success keeps the request token for the later exchange and opens the PIN page. On failure
	/// it records the prefixed error text and code, empties the in-memory user data without writing
	/// PlayerPrefs, and returns to returnScene.
	/// </summary>
	private void OnRequestTokenCallback(bool success, RequestTokenResponse response, string err, int errcode)
	{
		if (success)
		{
            AlertWin.indicatorClose();
			m_RequestTokenResponse = response;

			// PINコード取得画面を表示
			_TwitterPinStart(string.Format(AuthorizationURL, response.Token));
            // From here on, Update's stage-1 case polls the plugin for a PIN.
            pinget_mode = true;
		}
		else
		{
			print("OnRequestTokenCallback-failed.");
			errStr = "RequestToken\n"+err;
			print("err : " + err);
			errCode = errcode;
            TWITTER_USER_ID = string.Empty;
            TWITTER_USER_SCREEN_NAME = string.Empty;
            TWITTER_USER_TOKEN = string.Empty;
            TWITTER_USER_TOKEN_SECRET = string.Empty;
            AlertWin.indicatorClose();
            Application.LoadLevel(returnScene);
		}
	}

	public void GetAccessToken(string m_PIN)
	{
		print("GAT pin = " + m_PIN);
		// Exchanges the request token and PIN for an access token; the result arrives in
		// OnAccessTokenCallback.
		StartCoroutine(API.GetAccessToken(consumerKey, consumerSecret, m_RequestTokenResponse.Token, m_PIN, new AccessTokenCallback(OnAccessTokenCallback)));
		tw_mode = 3;
	}

	/// <summary>
	/// On success stores the four values in the static fields and PlayerPrefs, copies the screen
	/// name into GlobalWork, sets SNSSETTING to 1, empties FB_ACCESS_TOKEN and saves GlobalWork
	/// before returning to returnScene.
	/// </summary>
	private void OnAccessTokenCallback(bool success, AccessTokenResponse response, string err, int errcode)
	{
        
		if (success)
		{
            m_AccessTokenResponse = response;
			string log = "OnAccessTokenCallback-succeeded";
            log = log + "\nUserId:" + m_AccessTokenResponse.UserId;
            log = log + "\nScreenName:" + m_AccessTokenResponse.ScreenName;
            print(log);

            TWITTER_USER_ID = m_AccessTokenResponse.UserId;
            TWITTER_USER_SCREEN_NAME = m_AccessTokenResponse.ScreenName;
            TWITTER_USER_TOKEN = m_AccessTokenResponse.Token;
            TWITTER_USER_TOKEN_SECRET = m_AccessTokenResponse.TokenSecret;
            
			SaveDataSave();

			// GameObject.Find returns null when no object named GlobalWork exists, so this path
			// needs one in the scene.
			GameObject gwg = GameObject.Find("GlobalWork");
			GlobalWork gw = gwg.GetComponent<GlobalWork>();

            print("twitter id = " + TWITTER_USER_ID);
			gw.NICKNAME = TWITTER_USER_SCREEN_NAME;
			gw.ICON_URL = "http://img.tweetimag.es/i/" + TWITTER_USER_SCREEN_NAME + "_b";
			
			gw.SNSSETTING = 1;
			gw.FB_ACCESS_TOKEN = string.Empty;
			// TW_USER_ID receives the screen name, not the numeric user id.
			gw.TW_USER_ID = TWITTER_USER_SCREEN_NAME;
			
			gw.SaveDataSave();

            AlertWin.indicatorClose();        
			// LoadLevel does not end this method, so the stage change and the logout coroutine
			// below still run in this call.
			Application.LoadLevel(returnScene);

			tw_mode = 4;
            StartCoroutine(API.TwitterLogout(consumerKey, consumerSecret, m_AccessTokenResponse));
		}
		else
		{
			print("OnAccessTokenCallback-failed.");

            // This branch never writes PlayerPrefs, so the previously saved sign-in stays stored;
            // stage 99 has no case in Update.
            TWITTER_USER_ID = string.Empty;
            TWITTER_USER_SCREEN_NAME = string.Empty;
            TWITTER_USER_TOKEN = string.Empty;
            TWITTER_USER_TOKEN_SECRET = string.Empty;
            AlertWin.indicatorClose();
            Application.LoadLevel(returnScene);
			tw_mode = 99;
		}
	}

	/// <summary>
	/// Rebuilds the credentials from the static fields rather than reusing the last response, so
	/// they come from SaveDataLoad or the latest successful exchange.
	/// </summary>
	public void PostTweet(string m_Tweet)
	{
        m_AccessTokenResponse = new AccessTokenResponse();
        m_AccessTokenResponse.UserId = TWITTER_USER_ID;
        m_AccessTokenResponse.ScreenName = TWITTER_USER_SCREEN_NAME;
        m_AccessTokenResponse.Token = TWITTER_USER_TOKEN;
        m_AccessTokenResponse.TokenSecret = TWITTER_USER_TOKEN_SECRET;

        StartCoroutine(API.PostTweet(m_Tweet, consumerKey, consumerSecret, m_AccessTokenResponse, new PostTweetCallback(OnPostTweet)));
        tw_mode = 5;
	}

	/// <summary>
	/// Both outcomes return to stage 4, so TwitterAuthOK reads true again after any post; only the
	/// log line tells them apart.
	/// </summary>
	private void OnPostTweet(bool success, string err, int errcode)
	{
		if (success)
		{
            tw_mode = 4;
		}
		else
		{
            tw_mode = 4;
		}
		print("OnPostTweet-" + ((success)? "succedded." : "failed."));
	}
    

	
	/// <summary>
	/// Empties and saves the four values, so the next SaveDataLoad finds no user; the GlobalWork
	/// fields set at sign-in are left unchanged.
	/// </summary>
	public static void ClearTwitter()
	{
        TWITTER_USER_ID = string.Empty;
        TWITTER_USER_SCREEN_NAME = string.Empty;
        TWITTER_USER_TOKEN = string.Empty;
        TWITTER_USER_TOKEN_SECRET = string.Empty;
            
        SaveDataSave();
	}
	
}
