/*
 * Test screen for Facebook calls. Start gets the Facebook object, initializes it and registers
 * this GameObject's FacebookDelegate as the result callback. OnGUI draws buttons that start
 * authorization, a "me" request, a feed post or logout. Results arrive as strings in
 * FacebookDelegate and are shown in the label under the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuiController : MonoBehaviour
{
    private const string FACEBOOK_APPLICATION_ID = "YOUR_FACEBOOK_APP_ID";

    /// <summary>
    /// Set by StartRequestMe and cleared by the next callback, so whichever result arrives next is
    /// parsed as the "me" reply and its name field is shown.
    /// </summary>
    private bool req_me = false;
    private Facebook _facebook;
	private string _requestResult = string.Empty;

    void Start()
    {
        _facebook = Facebook.GetFacebook();
        _facebook.Initialize(FACEBOOK_APPLICATION_ID);
        _facebook.SetResultDelegate(gameObject.name, "FacebookDelegate");
    }

    void OnGUI()
    {

        // A 320x320 area centred on the screen, since each offset is half its size.
        GUILayout.BeginArea(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 160, 320, 320));
        GUILayout.BeginVertical();

        GUILayout.Label("Facebook Test");

        if (GUILayout.Button("Authorize", GUILayout.Height(48.0f)))
        {
            Debug.Log("Authorize");
            StartAuthorize();
        }

        if (GUILayout.Button("Request Me", GUILayout.Height(48.0f)))
        {
            Debug.Log("Request Me");
            StartRequestMe();
        }

        if (GUILayout.Button("Request Feed", GUILayout.Height(48.0f)))
        {
            Debug.Log("Request Feed");
            StartRequestFeed();
        }

        if (GUILayout.Button("Logout", GUILayout.Height(48.0f)))
        {
            Debug.Log("Logout");
            _facebook.Logout();
        }

        GUILayout.Label(_requestResult, GUILayout.Height(160.0f));

        GUILayout.EndVertical();
        GUILayout.EndArea();

    }

    private void Save()
    {
        var outToken = _facebook.accessToken;
        var outExpires = _facebook.accessExpires;
    }

    private void Load()
    {
        var inToken = string.Empty;
        var inExpires = 0L;

        _facebook.accessToken = inToken;
        _facebook.accessExpires = inExpires;
    }

    public void FacebookDelegate(string result)
    {
        Debug.Log("Unity Facebook Delegate : " + result);

        // Other results are shown raw; only whether a token is set is logged, never the token
        // itself.
        if (!req_me)
        {
            _requestResult = result;
            Debug.Log(result);

            // Debug : get the token
            var token = _facebook.accessToken;
            Debug.Log("token : " + (string.IsNullOrEmpty(token) ? "(none)" : "(set)"));
        }
        else
        {
            req_me = false;
            var id_name = MiniJsonExtensions.hashtableFromJson(result);
            _requestResult = id_name["name"] as string;
        }
    }

    private void StartAuthorize()
    {
        var parameters = new[] { "publish_stream", "read_stream", "offline_access" };
        StartCoroutine(_facebook.Authorize(parameters));
    }

    private void StartRequestMe()
    {
        req_me = true;
        StartCoroutine(_facebook.Request("me", null, "GET"));
    }

    private void StartRequestFeed()
    {
        var parameters = new Dictionary<string, string>
        {
            { "message", "test message." },
        };
        StartCoroutine(_facebook.Request("me/feed", parameters, "POST"));
    }
}
