/*
 * Tests the profile and settings flows: linking Facebook or Twitter, typing names, choosing an
 * icon, toggling reminders and leaving the screen. It also drives a small Facebook button screen.
 * Facebook.User scripts the account that sign-in returns, while PlayerPrefs and the TwitterControl
 * statics carry Twitter state. Results land in GlobalWork fields such as FB_USER_ID, ICON_URL,
 * SNSSETTING and NICKNAME. The tests step exact frame counts to reach delayed work, such as the
 * user fetch a frame after the token arrives and the icon reload after ICON_URL changes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Profile and SNS link, settings, the Facebook test screen; Facebook through its stand-in.
public class ProfileTests
{
    static string LocalIcon => "http://127.0.0.1:" + Scene.Port + "/icon/me.png";

    /// <summary>
    /// Sign-in works by setting the user record Facebook hands back. The test that skips this
    /// expects an Authorize Error alert.
    /// </summary>
    static void SignIn() => Facebook.User = new() { ["id"] = "100", ["first_name"] = "Hana", ["name"] = "Hana K" };

    [Fact]
    public void FacebookLink_SetsTheUserClearsTwitterAndReloadsTheIcon()
    {
        var gw = Scene.Boot();
        // The empty token forces goFaceBook to authorise afresh. After twelve frames there is a
        // token but no user id yet, and the next frame fills the id, nickname, input text and icon
        // URL.
        gw._facebook.accessToken = string.Empty;
        PlayerPrefs.SetString("TWITTER_USER_ID", "tw");
        SignIn();
        var pro = Scene.Build<ProMain>();
        EngineHost.Step();
        pro.goFaceBook();
        EngineHost.Step(12);
        Assert.NotEqual("", gw.FB_ACCESS_TOKEN);
        Assert.Equal("", gw.FB_USER_ID);
        EngineHost.Step();
        Assert.Equal("100", gw.FB_USER_ID);
        Assert.Equal("Hana", gw.NICKNAME);
        Assert.Equal("Hana", pro.inpkey.input_str);
        Assert.Equal("https://graph.facebook.com/100/picture", gw.ICON_URL);
        // SNSSETTING 2 marks Facebook as the linked service, and linking clears the stored Twitter
        // id.
        Assert.Equal(2, gw.SNSSETTING);
        Assert.Equal("", PlayerPrefs.GetString("TWITTER_USER_ID"));

        // The profile icon picks up a new ICON_URL on the ninth frame, so after eight frames its
        // image URL is still empty.
        gw.ICON_URL = LocalIcon;
        EngineHost.Step(8);
        Assert.Equal("", pro.userIcon.ImgUrl);
        EngineHost.Step();
        Assert.Equal(LocalIcon, pro.userIcon.ImgUrl);

        // A second goFaceBook while a token is already held leaves the Facebook token equal to the
        // stored one.
        string token = gw.FB_ACCESS_TOKEN;
        pro.goFaceBook();
        EngineHost.Step(3);
        Assert.Equal(token, gw._facebook.accessToken);
    }

    [Fact]
    public void FacebookLink_CancelledAlerts_TwitterGoesToItsScene()
    {
        var gw = Scene.Boot();
        var pro = Scene.Build<ProMain>();
        EngineHost.Step();
        pro.goFaceBook();
        EngineHost.Step(3);
        // With no user scripted, linking fails: an alert is printed and no token is stored.
        Assert.Contains("alert Facebook: Authorize Error", Scene.Printed());
        Assert.Equal("", gw.FB_ACCESS_TOKEN);

        pro.goTwitter();
        EngineHost.Step();
        Assert.Equal("twitterOAuthScene", EngineHost.LoadedLevel);
        Assert.Equal("Profile", TwitterControl.returnScene);
    }

    [Fact]
    public void ManualNames_SetTheIconUrl_AndIconLoadDownloadsOrDefaults()
    {
        var gw = Scene.Boot();
        gw.NetDebug = false;
        // GoMain builds the icon URL from the typed name. The Facebook path sets SNSSETTING to 2.
        // The Twitter path sets it to 1, takes the name as the nickname and clears the saved
        // Facebook token.
        gw.FB_ACCESS_TOKEN = "fb";
        var fb = Scene.Build<LoadFaceBookIcon>();
        fb.promain = null;
        fb.setmain = null;
        fb.sprtxt.Text = "hana";
        fb.GoMain();
        Assert.Equal("https://graph.facebook.com/hana/picture", gw.ICON_URL);
        Assert.Equal(2, gw.SNSSETTING);
        var tw = Scene.Build<LoadTwiterIcon>();
        tw.promain = null;
        tw.setmain = null;
        tw.sprtxt.Text = "taro";
        tw.GoMain();
        Assert.Equal("http://img.tweetimag.es/i/taro_b", gw.ICON_URL);
        Assert.Equal("taro", gw.NICKNAME);
        Assert.Equal(1, gw.SNSSETTING);
        Assert.Equal("", PlayerPrefs.GetString("FB_ACCESS_TOKEN"));

        gw.ICON_URL = LocalIcon;
        var icon = Scene.Build<IconLoad>();
        icon.gameObject.AddComponent<Renderer>();
        Assert.True(EngineHost.RunUntil(() => icon.renderer.material.mainTexture != null));
        Assert.Equal(LocalIcon, icon.renderer.material.mainTexture.name);
        // An empty ICON_URL makes LoadIcon fall back to defIcon. The assertion runs straight after
        // StartCoroutine, so this path sets the texture without waiting a frame.
        gw.ICON_URL = "";
        icon.StartCoroutine(icon.LoadIcon());
        Assert.Equal("defIcon", icon.renderer.material.mainTexture.name);
    }

    /// <summary>
    /// Adds a renderer to the settings icon so its texture can be inspected, then steps once so the
    /// screen initialises.
    /// </summary>
    static SettingMain Settings()
    {
        var s = Scene.Build<SettingMain>();
        s.userIcon.gameObject.AddComponent<Renderer>();
        EngineHost.Step();
        return s;
    }

    [Fact]
    public void Settings_ReminderToggleReschedules_SnsTogglesKeepOne()
    {
        var gw = Scene.Boot();
        gw._facebook.accessToken = string.Empty;
        var s = Settings();
        // Counting earlier cancel lines isolates the one added by toggling the 30-minute reminder.
        // After two frames only NOTIF_30M is on.
        int cancels = Scene.Printed().Count(l => l == "notif cancel");
        s.btn30m.SetToggleState(1);
        EngineHost.Step(2);
        Assert.Equal(cancels + 1, Scene.Printed().Count(l => l == "notif cancel"));
        Assert.Equal((0, 1, 0, 0), (gw.NOTIF_1H, gw.NOTIF_30M, gw.NOTIF_5M, gw.NOTIF_1M));

        // A user record without an id still fails authorisation. The user id stays empty and
        // SNSSETTING stays 0.
        Facebook.User = new() { ["first_name"] = "Hana" };
        s.btnfb.SetToggleState(1);
        s.gameObject.SendMessage("fbChange");
        EngineHost.Step(6);
        Assert.Contains("alert Facebook: Authorize Error", Scene.Printed());
        Assert.Equal(("", 0), (gw.FB_USER_ID, gw.SNSSETTING));

        SignIn();
        // Turning Facebook on clears the Twitter id immediately, before any frame passes. Six
        // frames later the Facebook user is linked.
        TwitterControl.TWITTER_USER_ID = "tw";
        s.btnfb.SetToggleState(1);
        s.gameObject.SendMessage("fbChange");
        Assert.Equal("", TwitterControl.TWITTER_USER_ID);
        EngineHost.Step(6);
        Assert.Equal("100", gw.FB_USER_ID);
        Assert.Equal(2, gw.SNSSETTING);
        gw.ICON_URL = LocalIcon;
        EngineHost.Step(10);
        Assert.Equal(LocalIcon, s.userIcon.ImgUrl);

        // Switching Facebook off clears both the stored and the live token and resets SNSSETTING
        // to 0.
        s.btnfb.SetToggleState(0);
        s.gameObject.SendMessage("fbChange");
        Assert.Equal("", gw.FB_ACCESS_TOKEN);
        Assert.Equal("", gw._facebook.accessToken);
        Assert.Equal(0, gw.SNSSETTING);

        TwitterControl.TWITTER_USER_ID = "tw";
        s.btntw.SetToggleState(0);
        s.gameObject.SendMessage("twChange");
        Assert.Equal("", PlayerPrefs.GetString("TWITTER_USER_ID"));
        // Switching Twitter off clears the saved id, while switching it on goes to the OAuth scene
        // with SettingScene as the return target.
        s.btntw.SetToggleState(1);
        s.gameObject.SendMessage("twChange");
        EngineHost.Step();
        Assert.Equal("twitterOAuthScene", EngineHost.LoadedLevel);
        Assert.Equal("SettingScene", TwitterControl.returnScene);
    }

    [Fact]
    public void IconChoices_SetTheUrlAndReload()
    {
        var gw = Scene.Boot();
        var s = Settings();
        var sel = Scene.Add<iconSelect>();
        sel.smain = s;
        // Each selection sets ICON_URL and reloads the settings icon. Before any Twitter or
        // Facebook user id is set in this test, those choices give an empty URL and the default
        // icon.
        gw.CP_ICON_URL = LocalIcon;
        sel.SelRalroNo();
        Assert.Equal(LocalIcon, gw.ICON_URL);
        Assert.True(EngineHost.RunUntil(() => s.userIcon.renderer.material.mainTexture?.name == LocalIcon));
        sel.SelTwitter();
        Assert.Equal("", gw.ICON_URL);
        Assert.Equal("defIcon", s.userIcon.renderer.material.mainTexture.name);
        sel.SelFacebook();
        Assert.Equal("", gw.ICON_URL);

        // With userIcon null the selections still set the URL, built from TW_USER_ID or
        // FB_USER_ID. SelDefault clears the URL and shows the main page.
        s.userIcon = null;
        gw.TW_USER_ID = "taro";
        gw.FB_USER_ID = "100";
        sel.SelTwitter();
        Assert.Equal("http://img.tweetimag.es/i/taro_b", gw.ICON_URL);
        sel.SelFacebook();
        Assert.Equal("https://graph.facebook.com/100/picture", gw.ICON_URL);
        sel.SelDefault();
        Assert.Equal("", gw.ICON_URL);
        Assert.True(s.mainPage.isEnable);

        s.GoSignUp();
        Assert.Contains("url " + gw.SIGN_UP_URL, Scene.Printed());
    }

    [Fact]
    public void Leaving_SavesTheNicknameUploadsTheProfileAndLoadsTenFramesLater()
    {
        // Each tuple is (button, final level, expected PlayListStart). A second BackHome sent
        // right after must not change the outcome, and the server must see exactly one setProfiles
        // call.
        foreach (var (button, level, start) in new[] { ("BackHome", "PlayListScene", 0), ("GoPlay", "PlayListScene", 3), ("GoPresent", "PresentScene", -1) })
        {
            var gw = ServerCallTests.Registered();
            var s = Settings();
            PlistMain.PlayListStart = -1;
            s.inpkey.input_str = "renamed";
            int calls = Scene.Server.Calls.Count;
            s.gameObject.SendMessage(button);
            s.gameObject.SendMessage("BackHome");
            Assert.Equal("renamed", gw.NICKNAME);
            Assert.Equal(start, PlistMain.PlayListStart);
            // The profile upload runs asynchronously, so the test waits up to five seconds for the
            // server call count to rise.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => Scene.Server.Calls.Count > calls, 5000));
            // The level stays at TitleScene for nine frames and switches to the target on the
            // tenth.
            EngineHost.Step(9);
            Assert.Equal("TitleScene", EngineHost.LoadedLevel);
            EngineHost.Step();
            Assert.Equal(level, EngineHost.LoadedLevel);
            Assert.Equal("setProfiles", Scene.Server.Calls.Skip(calls).Single());
        }
    }

    [Fact]
    public void FacebookTestScreen_ButtonsReachFacebook()
    {
        Scene.Boot();
        SignIn();
        Scene.Add<GuiController>();
        EngineHost.Step();
        // The buttons are hit at x 320 using GUI y values, which count from the top, so each y is
        // flipped against Screen.height. Two frames let each Facebook call finish.
        void Click(float guiY)
        {
            Scene.Click(320, Screen.height - guiY);
            EngineHost.Step(2);
        }
        var fb = Facebook.GetFacebook();
        // In order, the four buttons log in, show the user's name, post a feed message and log
        // out.
        Click(364);
        Assert.NotEqual("", fb.accessToken);
        Assert.Contains("completed", EngineHost.Labels);
        Click(412);
        Assert.Contains("Hana K", EngineHost.Labels);
        Click(460);
        Assert.Equal("test message.", fb.Feed.Last());
        Click(508);
        Assert.Equal("", fb.accessToken);
        Assert.Contains("logout", EngineHost.Labels);
    }
}
