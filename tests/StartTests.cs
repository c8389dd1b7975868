using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Start and save data, title, disclaimer, screen fitting and small controls.
public class StartTests
{
    [Fact]
    public void Boot_LoadsSavedDataSchedulesRemindersAndLoadsStartScene()
    {
        // The callback runs before the first frame, so these saved values are in place when
        // GlobalWork starts.
        var gw = Scene.Boot(g =>
        {
            PlayerPrefs.SetString("ZID", "Z000042");
            PlayerPrefs.SetString("NICKNAME", "saved");
            PlayerPrefs.SetInt("SNSSETTING", 2);
            PlayerPrefs.SetString("FB_ACCESS_TOKEN", "fbtoken");
            PlayerPrefs.SetString("FB_ACCESS_EXPIRES", "1700000000");
            PlayerPrefs.SetString("TWITTER_USER_ID", "77");
            PlayerPrefs.SetInt("NOTIF_1H", 1);
            PlayerPrefs.SetInt("NOTIF_1M", 1);
        });
        Assert.Equal("Z000042", gw.ZID);
        Assert.Equal("saved", gw.NICKNAME);
        Assert.Equal(2, gw.SNSSETTING);
        Assert.Equal("77", TwitterControl.TWITTER_USER_ID);
        Assert.Equal("fbtoken", gw._facebook.accessToken);
        Assert.Equal(1700000000L, gw._facebook.accessExpires);
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);

        // The reminders switched on, for the next weekly date after today, when still ahead.
        var next = new DateTime(2012, 2, 12);
        while (next <= DateTime.Today) next = next.AddDays(7);
        // next is the first weekly date after today, so ahead is always positive but can fall
        // under an hour near midnight; each reminder is expected only when its lead time is still
        // ahead of now.
        var ahead = (next - DateTime.Now).TotalMinutes;
        var set = Scene.Printed().Where(l => l.StartsWith("notif set")).ToList();
        // Reminder 0 is set an hour before the date and reminder 3 a minute before; 1 and 2 stay
        // unset.
        Assert.Equal(ahead > 60, set.Any(l => l.StartsWith("notif set 0 " + next.AddHours(-1).ToString("yyyy/MM/dd HH:mm:ss"))));
        Assert.Equal(ahead > 1, set.Any(l => l.StartsWith("notif set 3 " + next.AddMinutes(-1).ToString("yyyy/MM/dd HH:mm:ss"))));
        Assert.DoesNotContain(set, l => l.StartsWith("notif set 1") || l.StartsWith("notif set 2"));

        // One GlobalWork is kept across level loads.
        Application.LoadLevel("PlayListScene");
        EngineHost.Step();
        Assert.Same(gw, GameObject.Find("GlobalWork").GetComponent<GlobalWork>());
        // A second GlobalWork made after the load is gone within two frames, the first one stays,
        // and the level does not change.
        EngineHost.Make("GlobalWork").AddComponent<GlobalWork>();
        EngineHost.Step(2);
        Assert.Same(gw, Assert.Single(EngineHost.Components<GlobalWork>()));
        Assert.Equal("PlayListScene", EngineHost.LoadedLevel);
    }

    [Fact]
    public void SaveDataInit_WritesTheFields_AndSceneDebugLoadsNothing()
    {
        // SaveDataInit writes the fields set here into PlayerPrefs; with SceneDebug no level is
        // loaded and no reminder cancel is printed.
        Scene.Boot(g => { g.SaveDataInit = true; g.SceneDebug = true; g.ZID = "Z7"; g.NICKNAME = "init"; });
        Assert.Equal("Z7", PlayerPrefs.GetString("ZID"));
        Assert.Equal("init", PlayerPrefs.GetString("NICKNAME"));
        Assert.DoesNotContain("notif cancel", Scene.Printed());
        Assert.Null(EngineHost.LoadedLevel);
    }

    [Fact]
    public void SpecialTime_OnAWeeklyDateAndBetweenTwo()
    {
        var gw = Scene.Boot();
        var today = DateTime.Today;
        gw.fab12dt_y = today.Year; gw.fab12dt_m = today.Month; gw.fab12dt_d = today.Day;
        Assert.True(gw.SpecialTime());
        // On the weekly date itself it is special time, and the next one is seven days from
        // today's midnight, counted from now, within a second.
        Assert.InRange((today.AddDays(7) - DateTime.Now - gw.NextSpecialTime()).TotalSeconds, -1, 1);

        // Three days into the week it is not special time, and the next one is 7 − 3 = 4 days off.
        var start = today.AddDays(-3);
        gw.fab12dt_y = start.Year; gw.fab12dt_m = start.Month; gw.fab12dt_d = start.Day;
        Assert.False(gw.SpecialTime());
        Assert.InRange((today.AddDays(4) - DateTime.Now - gw.NextSpecialTime()).TotalSeconds, -1, 1);
    }

    [Fact]
    public void Title_ReleaseThenTouch_GoesToProfileOrNext()
    {
        // An empty ZID leads to the prologue, a saved one to the play list.
        foreach (var (zid, expected) in new[] { ("", "Plologue"), ("Z1", "PlayListScene") })
        {
            var gw = Scene.Boot();
            gw.ZID = zid;
            Scene.Add<Title>();
            // A touch already held when the title starts does nothing; only a release and then a
            // new touch move on.
            EngineHost.Touch(10, 10);
            EngineHost.Step(2);
            Assert.Equal("TitleScene", EngineHost.LoadedLevel);
            EngineHost.Release();
            EngineHost.Step();
            EngineHost.Touch(10, 10);
            EngineHost.Step();
            Assert.Equal(expected, EngineHost.LoadedLevel);
        }
    }

    [Fact]
    public void Plologue_OnePressLoadsOnTheNextFrame()
    {
        Scene.Boot();
        var p = Scene.Add<plologue>();
        p.mensekiBtn = Scene.Add<UIButton>();
        p.mensekiScene = "mensekiScene";
        EngineHost.Step();
        Assert.True(p.mensekiBtn.hidden);
        int loads = 0;
        // Counts every level load, so a second load from the second press would show.
        EngineHost.LevelLoaded += l => loads++;
        p.gameObject.SendMessage("menseki");
        EngineHost.Step(3);
        p.gameObject.SendMessage("menseki");
        EngineHost.Step(3);
        Assert.Equal(1, loads);
        Assert.Equal("mensekiScene", EngineHost.LoadedLevel);
    }

    [Fact]
    public void CameraAndBottomBar_FitThePlatform_IndicatorCloses()
    {
        // Orthographic size per platform and screen: 640x960 on iPhone and 720x1280 on Android
        // give 360, 480x854 gives 420, 480x800 and the editor give 400.
        foreach (var (platform, w, h, size) in new[] {
            (RuntimePlatform.IPhonePlayer, 640, 960, 360f), (RuntimePlatform.Android, 480, 854, 420f),
            (RuntimePlatform.Android, 480, 800, 400f), (RuntimePlatform.Android, 720, 1280, 360f), (RuntimePlatform.OSXEditor, 640, 960, 400f) })
        {
            var gw = Scene.Boot();
            Application.platform = platform;
            Screen.width = w; Screen.height = h;
            var cam = Scene.Add<Camera>();
            Scene.Add<CameraAjust>();
            var bottom = Scene.Add<BottomAjust>();
            // With network_count at 1, no indicator close is printed in the first four frames and
            // exactly one on the fifth.
            gw.network_count = 1;
            EngineHost.Step(4);
            Assert.Equal(size, cam.orthographicSize);
            Assert.Equal(platform == RuntimePlatform.IPhonePlayer ? -360f : -400f, bottom.transform.position.y);
            Assert.DoesNotContain("indicator close", Scene.Printed());
            EngineHost.Step();
            Assert.Single(Scene.Printed(), "indicator close");
            gw.network_count = 0;
            // With the count back at 0, two more frames print two more closes, three in all; Boot
            // clears the log on each pass, so counts are per platform.
            EngineHost.Step(2);
            Assert.Equal(3, Scene.Printed().Count(l => l == "indicator close"));
        }
    }

    [Fact]
    public void CloseWindow_MovesOnce_AndNextButtonLoadsItsScene()
    {
        Scene.Boot();
        var w = Scene.Add<CloseWindow>();
        // Two pushes move the window only once, to y 2048.
        w.gameObject.SendMessage("PushButton");
        w.gameObject.SendMessage("PushButton");
        Assert.Equal(2048f, w.transform.position.y);

        var plain = Scene.Add<NextButton>();
        plain.NextScene = "Plain";
        // Without a runPrefab the scene loads on the next frame.
        plain.gameObject.SendMessage("PushButton");
        EngineHost.Step();
        Assert.Equal("Plain", EngineHost.LoadedLevel);

        var run = Scene.Add<NextButton>();
        run.NextScene = "AfterRun";
        run.runPrefab = EngineHost.Prefab("runner");
        EngineHost.Step();
        // With a runPrefab the push instantiates it at once and the load waits: still Plain after
        // 99 frames, AfterRun on the 100th.
        run.gameObject.SendMessage("PushButton");
        Assert.NotNull(GameObject.Find("runner(Clone)"));
        EngineHost.Step(99);
        Assert.Equal("Plain", EngineHost.LoadedLevel);
        EngineHost.Step();
        Assert.Equal("AfterRun", EngineHost.LoadedLevel);
    }
}
