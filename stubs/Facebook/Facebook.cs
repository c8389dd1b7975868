// Stand-in for the Facebook plugin (a sign-in service). It holds the signed-in user that a run or a test sets;
// with no user set, a login is cancelled. Answers go to the delegate object's method by SendMessage at the
// next frame, as the plugin's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class Facebook
{
    static Facebook instance;

    /// <summary>The user who signs in (id, first_name, name); null: nobody does.</summary>
    public static Dictionary<string, string> User;
    public readonly List<string> Feed = new List<string>();

    public string accessToken = string.Empty;
    public long accessExpires;
    public string applicationId;
    string delegateObject, delegateMethod;

    public static Facebook GetFacebook() => instance ??= new Facebook();

    public void Initialize(string appId) => applicationId = appId;

    public void SetResultDelegate(string obj, string method)
    {
        delegateObject = obj;
        delegateMethod = method;
    }

    void Answer(string msg) => EngineHost.SendMessage(delegateObject, delegateMethod, msg);

    public IEnumerator Authorize(string[] permissions)
    {
        yield return null;
        if (User == null)
        {
            Answer("cancelled");
            yield break;
        }
        accessToken = "token-" + Guid.NewGuid().ToString("N");
        accessExpires = DateTimeOffset.UtcNow.AddDays(60).ToUnixTimeSeconds();
        Answer("completed");
    }

    public IEnumerator Request(string graphPath, Dictionary<string, string> parameters, string method)
    {
        yield return null;
        if (User == null || string.IsNullOrEmpty(accessToken))
            Answer("{\"error\":{\"message\":\"not signed in\"}}");
        else if (graphPath == "me")
            Answer(JsonSerializer.Serialize(User));
        else if (graphPath == "me/feed" && method == "POST")
        {
            Feed.Add(parameters["message"]);
            Answer("{\"id\":\"" + User["id"] + "_" + Feed.Count + "\"}");
        }
        else
            Answer("{\"error\":{\"message\":\"unknown request\"}}");
    }

    public void Logout()
    {
        accessToken = string.Empty;
        accessExpires = 0;
        Answer("logout");
    }
}
