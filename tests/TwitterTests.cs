using System.Linq;
using UnityEngine;
using Xunit;

// Twitter login and post, and the result's sharing, against the Twitter stand-in.
public class TwitterTests
{
    static TwitterControl OAuthScene(bool autoStart)
    {
        TwitterControl.returnScene = "Profile";
        var tc = Scene.Add<TwitterControl>();
        tc.autoStart = autoStart;
        // One frame runs Start; with autoStart set, the login begins at once.
        EngineHost.Step();
        return tc;
    }

    /// <summary>The user logs in on twitterOAuthScene with the PIN the page shows.</summary>
    public static void LogIn()
    {
        Scene.Env("TWITTER_PIN", Scene.Pin);
        OAuthScene(true);
        Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevel == "Profile"));
    }

    [Fact]
    public void PinLogin_SavesTheLoginAndReturns()
    {
        var gw = Scene.Boot();
        LogIn();
        Assert.Equal("4242", TwitterControl.TWITTER_USER_ID);
        Assert.Equal("tester", TwitterControl.TWITTER_USER_SCREEN_NAME);
        Assert.StartsWith("at", PlayerPrefs.GetString("TWITTER_USER_TOKEN"));
        Assert.Equal(TwitterControl.TWITTER_USER_TOKEN_SECRET, PlayerPrefs.GetString("TWITTER_USER_TOKEN_SECRET"));
        Assert.Equal("tester", gw.NICKNAME);
        Assert.Equal("tester", gw.TW_USER_ID);
        Assert.Equal(1, gw.SNSSETTING);
        Assert.EndsWith("tester_b", gw.ICON_URL);
        Assert.Contains(Scene.Printed(), l => l.StartsWith("twitter page https://api.twitter.com/oauth/authorize?oauth_token=rt"));
    }

    [Fact]
    public void WrongPin_ClearsTheLoginAndReturns_PinSendSendsTheGivenPin()
    {
        // A previous login is saved first, so the wrong PIN must clear it.
        Scene.Boot(g => PlayerPrefs.SetString("TWITTER_USER_ID", "old"));
        Scene.Env("TWITTER_PIN", "0000");
        OAuthScene(true);
        Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevel == "Profile"));
        Assert.Equal("", TwitterControl.TWITTER_USER_ID);

        Scene.Boot();
        var tc = OAuthScene(false);
        // Cleared so the wait below sees the new request token.
        TwitterControl.m_RequestTokenResponse = null;
        tc.TwitterAuthStart();
        Assert.True(EngineHost.RunUntil(() => TwitterControl.m_RequestTokenResponse != null));
        tc.PinSend(Scene.Pin);
        Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevel == "Profile"));
        Assert.Equal("4242", TwitterControl.TWITTER_USER_ID);
    }

    [Fact]
    public void PostTweet_PostsWithTheSavedLogin_PinCloseClearsIt()
    {
        Scene.Boot();
        LogIn();
        var tc = OAuthScene(false);
        // The port makes the text unique to this run of the persistent server.
        tc.PostTweet("hello " + Scene.Port);
        Assert.True(EngineHost.RunUntil(() => Scene.Server.Statuses.Contains("hello " + Scene.Port)));
        Assert.True(EngineHost.RunUntil(() => tc.TwitterAuthOK()));

        // PinClose drops the saved token and returns to Profile.
        tc.PinClose();
        EngineHost.Step();
        Assert.Equal("", PlayerPrefs.GetString("TWITTER_USER_TOKEN"));
        Assert.Equal("Profile", EngineHost.LoadedLevel);
    }

    static resultMain Result(GlobalWork gw, int sns)
    {
        // Game id 4 and score 321 feed the share message and the play report.
        gw.SNSSETTING = sns;
        gw.GAME_ID = "4";
        GlobalWork.Score = 321;
        Application.LoadLevel("resultScene");
        EngineHost.Step();
        var result = Scene.Build<resultMain>();
        EngineHost.Step();
        return result;
    }

    [Fact]
    public void Share_PostsTheScoreByTwitterOrFacebook_AndReportsTheBonus()
    {
        var gw = ServerCallTests.Registered();
        LogIn();
        var result = Result(gw, 1);
        string message = gw.SNS_MSG0 + 321 + gw.SNS_MSG1;
        int calls = Scene.Server.Calls.Count;
        // With SNSSETTING 1 the share prints a confirm, posts the tweet, then reports the play.
        result.gameObject.SendMessage("ShearClick");
        Assert.Contains("confirm シェア: " + message, Scene.Printed());
        // The call count taken above lets the wait end on the new play report.
        Assert.True(EngineHost.RunUntil(() => Scene.Server.Calls.Count > calls && !GetStatus.runnable));
        Assert.Equal(message, Scene.Server.Statuses.Last());
        Assert.Equal("playGame", Scene.Server.Calls.Last());

        // A Facebook user and token, with SNSSETTING 2, send the same message to the feed.
        Facebook.User = new() { ["id"] = "9", ["first_name"] = "Fumi", ["name"] = "Fumi F" };
        gw._facebook.accessToken = "fb";
        result = Result(gw, 2);
        calls = Scene.Server.Calls.Count;
        result.gameObject.SendMessage("ShearClick");
        Assert.True(EngineHost.RunUntil(() => Scene.Server.Calls.Count > calls && !GetStatus.runnable));
        Assert.Equal(message, gw._facebook.Feed.Last());

        Scene.Env("CCZ_CONFIRM", "1");
        result = Result(gw, 2);
        result.gameObject.SendMessage("ShearClick");
        EngineHost.Step();
        result.gameObject.SendMessage("ShearClick");
        // The count less 2 must equal 2: four confirm lines in all since the boot.
        Assert.Equal(2, Scene.Printed().Count(l => l.StartsWith("confirm")) - 2);
    }

    [Fact]
    public void ShareScreens_OpenTheirAddressesAndReturn()
    {
        var gw = Scene.Boot();
        GlobalWork.Score = 5;
        Scene.Add<OpenTwitter>();
        EngineHost.Step();
        Assert.Equal("twitter://post?message=" + WWW.EscapeURL(gw.SNS_MSG0 + 5 + gw.SNS_MSG1), EngineHost.OpenedUrls.Single());
        Assert.Equal("PlayListScene", EngineHost.LoadedLevel);

        Scene.Add<OpenFaceBook>();
        EngineHost.Step();
        // OpenFaceBook's address is the second one opened.
        Assert.Equal("fb://publish/?text=" + WWW.EscapeURL(gw.SNS_MSG), EngineHost.OpenedUrls[1]);

        OpenWeb.openUrl = "http://campaign.example/";
        OpenWeb.returnScene = "PresentScene";
        Scene.Add<OpenWeb>();
        // After nine frames OpenWeb has not changed the level; the tenth opens openUrl and loads
        // returnScene.
        EngineHost.Step(9);
        Assert.Equal("PlayListScene", EngineHost.LoadedLevel);
        EngineHost.Step();
        Assert.Equal("http://campaign.example/", EngineHost.OpenedUrls.Last());
        Assert.Equal("PresentScene", EngineHost.LoadedLevel);
    }
}
