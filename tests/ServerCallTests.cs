using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// Server calls and registration, against the server stand-in.
public class ServerCallTests
{
    /// <summary>Runs a call as a screen's coroutine until it ends.</summary>
    public static void Run(IEnumerator call)
    {
        // A bare object is enough to host the coroutine; Settle throws TimeoutException if the two
        // flags never clear.
        Scene.Add<MonoBehaviour>("runner").StartCoroutine(call);
        Scene.Settle();
    }

    /// <summary>
    /// Boot resets the engine and PlayerPrefs, so a GlobalWork returned by an earlier call is no
    /// longer the live one.
    /// </summary>
    public static GlobalWork Registered(string nickname = "player")
    {
        var gw = Scene.Boot();
        gw.NICKNAME = nickname;
        Run(applyApp.ApplyApp());
        Assert.False(gw.NET_ERROR);
        return gw;
    }

    /// <summary>
    /// Last throws if no alert was printed since the boot.
    /// </summary>
    static string LastAlert() => Scene.Printed().Last(l => l.StartsWith("alert"));

    [Fact]
    public void Registration_TypedNicknameIsCutAndRegistered()
    {
        var gw = Scene.Boot();
        gw.NetDebug = false;
        var key = Scene.Add<inputKey>();
        key.sprtxt = Scene.Add<SpriteText>();
        var btn = Scene.Add<AppyBtn>();
        btn.NextScene = "PlayListScene";
        EngineHost.Step();

        // With no nickname set, the push only alerts and starts no request.
        btn.gameObject.SendMessage("PushButton");
        Assert.Equal("alert : ニックネームを入力してください", LastAlert());
        Assert.False(applyApp.runnable);

        key.ShowKey();
        // 35 characters typed, 30 kept: the nickname is cut, and the text field shows the cut
        // value.
        EngineHost.Type(new string('n', 35));
        EngineHost.Step();
        Assert.Equal(new string('n', 30), gw.NICKNAME);
        Assert.Equal(gw.NICKNAME, key.sprtxt.Text);
        btn.gameObject.SendMessage("PushButton");
        Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevel == "PlayListScene"));
        Assert.StartsWith("Z", gw.ZID);
        Assert.Equal(gw.ZID, PlayerPrefs.GetString("ZID"));
    }

    [Fact]
    public void Registration_OfflineOrServerError_AlertsAndRearms()
    {
        var gw = Scene.Boot();
        gw.NICKNAME = "again";
        var btn = Scene.Add<AppyBtn>();
        btn.NextScene = "PlayListScene";
        EngineHost.Step();
        // The server's call count before the push, to prove the offline push never reached it.
        int calls = Scene.Server.Calls.Count;

        Scene.Env("CCZ_OFFLINE", "1");
        btn.gameObject.SendMessage("PushButton");
        EngineHost.Step(3);
        Assert.StartsWith("alert network", LastAlert());
        Assert.Equal(calls, Scene.Server.Calls.Count);
        Scene.Env("CCZ_OFFLINE", null);

        string host = gw.HOST;
        // A path the server doesn't serve, so the request gets a 404.
        gw.HOST = host + "/missing";
        btn.gameObject.SendMessage("PushButton");
        Scene.Settle();
        EngineHost.Step();
        Assert.True(gw.NET_ERROR);
        Assert.Contains("404", LastAlert());

        // This host answers 200 with a body that holds no registration; it still counts as an
        // error, and network_count is back to 0.
        gw.HOST = Scene.Answering("<result/>");
        btn.gameObject.SendMessage("PushButton");
        Scene.Settle();
        EngineHost.Step();
        Assert.Equal((true, 0), (gw.NET_ERROR, gw.network_count));

        // After three failures the same button still registers once the working host is back.
        gw.HOST = host;
        btn.gameObject.SendMessage("PushButton");
        Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevel == "PlayListScene"));
        Assert.NotEqual("", gw.ZID);
    }

    [Fact]
    public void StatusAndPlays_FollowTheServer()
    {
        var gw = Registered();
        Run(GetStatus.getStatus());
        int total = gw.TOTAL_ML;
        Assert.Equal(0, gw.USER_ML);
        Assert.True(gw.PARTICIPANTS > 0);

        GlobalWork.Score = 120;
        // Game id 4 feeds the rhythm fields: after 120 and 80 the hiscore is 120, the count 2, and
        // SYVELIO_Z sums them to 200.
        Run(GetStatus.playGame(120, 4));
        GlobalWork.Score = 80;
        Run(GetStatus.playGame(80, 4));
        Assert.Equal(120, gw.RHYTHM_HISCORE);
        Assert.Equal(2, gw.RHYTHM_COUNT);
        Assert.Equal(200, gw.SYVELIO_Z);
        Assert.Equal(2, gw.PLAY_COUNT);

        // With connectCount 2 the report goes out as playGameWith; game id 6 feeds the jump
        // fields.
        bumpControl.connectCount = 2;
        GlobalWork.Score = 30;
        Run(GetStatus.playGame(30, 6));
        Assert.Equal("playGameWith", Scene.Server.Calls.Last());
        Assert.Equal(30, gw.JUMP_HISCORE);

        // Zeroed locally so the asserts below pass only if getStatusAll reloads them; 120 + 80 +
        // 30 gives the 230 added to the total.
        gw.RHYTHM_COUNT = gw.JUMP_COUNT = 0;
        Run(GetStatus.getStatusAll());
        Assert.False(gw.NET_ERROR);
        Assert.Equal(total + 230, gw.TOTAL_ML);
        Assert.Equal(230, gw.USER_ML);
        Assert.Equal(2, gw.RHYTHM_COUNT);
        Assert.Equal(1, gw.JUMP_COUNT);

        Run(GetStatus.getGameStatus("7"));
        Assert.Equal(0, gw.RHYTHM_SP_COUNT);
        Assert.Equal(230, gw.SYVELIO_Z);

        gw.NICKNAME = "renamed";
        Run(GetStatus.setProfiles());
        Assert.False(gw.NET_ERROR);
        Assert.Equal("renamed", PlayerPrefs.GetString("NICKNAME"));
    }

    [Fact]
    public void ArPlay_BonusForTheFirstAtALocation_ThenTheOrder()
    {
        var place = "駅前" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
        var gw = Registered();
        gw.LOCATION = place;
        GlobalWork.Score = 10;
        // Game id 8 is the AR guitar play: the first player at the place gets 100 on top of the
        // score 10, giving 110, and LOCATION is cleared.
        Run(GetStatus.playGame(10, 8));
        Assert.Contains("alert ボーナス: " + place + "で\n1番目にプレイした！\n100ml ＧＥＴ！", string.Join("\n", Scene.Printed()));
        Assert.Equal("", gw.LOCATION);
        Assert.Equal(110, gw.SYVELIO_Z);
        Assert.Equal(10, gw.GUITAR_AR_HISCORE);
        Assert.Equal((0, 1), (gw.GUITAR_COUNT, gw.GUITAR_AR_COUNT));

        // A second player at the same place is second in order and gets no bonus, so SYVELIO_Z is
        // just the score.
        var other = Registered("second");
        other.LOCATION = place;
        GlobalWork.Score = 10;
        Run(GetStatus.playGame(10, 8));
        Assert.Contains("2番目にプレイした！", string.Join("\n", Scene.Printed()));
        Assert.Equal(10, other.SYVELIO_Z);
    }

    [Fact]
    public void ChangeZeroAndIconUrl_UseTheGaid()
    {
        var gw = Registered();
        GlobalWork.Score = 40;
        Run(GetStatus.playGame(40, 5));
        Assert.Equal(40, gw.SYVELIO_Z);
        gw.GAID = "gaid-1";
        // changeZero zeroes SYVELIO_Z; the icon address is then built from the host and the GAID.
        Run(GetStatus.changeZero());
        Assert.False(gw.NET_ERROR);
        Assert.Equal(0, gw.SYVELIO_Z);
        Run(GetStatus.getIconUrl());
        Assert.Equal("http://127.0.0.1:" + Scene.Port + "/icon/gaid-1.png", gw.ICON_URL);
        Assert.Equal(gw.ICON_URL, gw.CP_ICON_URL);
    }

    [Fact]
    public void UnknownZidOrHttpError_SetNetErrorAndAlert()
    {
        var gw = Scene.Boot();
        // Booted without registering, so the server doesn't know this ZID and the alert carries
        // code 1.
        gw.ZID = "Z-unknown";
        Run(GetStatus.getStatus());
        Assert.True(gw.NET_ERROR);
        Assert.Equal("alert 通信に失敗しました。: 1", LastAlert());

        var known = Registered();
        known.HOST += "/missing";
        Run(GetStatus.getGameStatus("4"));
        Assert.True(known.NET_ERROR);
        Assert.StartsWith("alert 通信に失敗しました。: 404", LastAlert());
        Assert.Equal(0, known.network_count);

        known.HOST = Scene.Answering("<result/>");
        // Cleared by hand, so only this getStatus can set it again.
        known.NET_ERROR = false;
        Run(GetStatus.getStatus());
        Assert.Equal((true, 0), (known.NET_ERROR, known.network_count));
    }
}
