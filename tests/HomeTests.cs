/*
 * Drives the home and play-list components through the scene and engine helpers, then asserts on
 * widget flags, GlobalWork fields and printed output. Each test boots or registers first, builds
 * its components with Scene.Build or Scene.Add, and advances time with EngineHost.Step so that
 * frame-counted behaviour can be checked at exact frames. Shared statics such as
 * PlistMain.PlayListStart and GetStatus.runnable are set before the build and read after stepping.
 * The order of set, build and step therefore matters.
 */
using System;
using UnityEngine;
using Xunit;

// Home and play list.
public class HomeTests
{
    [Fact]
    public void PlayList_FetchesTenFramesIn_ThenShowsTheHomePage_BlockingInputMeanwhile()
    {
        var gw = ServerCallTests.Registered();
        var plist = Scene.Build<PlistMain>();
        var man = Scene.Build<UIManMan>();
        // After nine frames the status fetch is not yet runnable, and the next frame makes it
        // runnable, which pins the fetch to the tenth frame.
        EngineHost.Step(9);
        Assert.False(GetStatus.runnable);
        EngineHost.Step();
        Assert.True(GetStatus.runnable);
        // Input stays blocked while the fetch is in flight. Scene.Settle lets the fetch finish,
        // and one more frame lifts the block and shows the home pages.
        EngineHost.Step();
        Assert.True(man.uiman.blockInput);
        Scene.Settle();
        EngineHost.Step();
        Assert.False(man.uiman.blockInput);
        Assert.True(plist.HomeTop.isEnable && plist.Home1.isEnable);
        Assert.False(plist.PlayList.isEnable);
        Assert.True(gw.PARTICIPANTS > 0);
        // The countdown shows whole hours including days on hh and minutes on mm. For example, 1
        // day and 3 hours left shows 27 on hh.
        var left = gw.NextSpecialTime();
        Assert.Equal(left.Days * 24 + left.Hours, plist.hh.Score);
        Assert.Equal(left.Minutes, plist.mm.Num);
    }

    [Fact]
    public void PlayListStart_PicksThePanel()
    {
        // Each tuple is (PlayListStart, GAME_ID, special day is today). Start 2 picks a panel by
        // game, and any other start shows the play list.
        foreach (var (start, game, special) in new[] { (1, "4", false), (2, "4", false), (2, "7", true), (2, "7", false), (3, "4", false) })
        {
            var gw = Scene.Boot();
            // A stored date of today marks the special day. Yesterday's date makes game 7 show the
            // no-special panel.
            var day = special ? DateTime.Today : DateTime.Today.AddDays(-1);
            gw.fab12dt_y = day.Year; gw.fab12dt_m = day.Month; gw.fab12dt_d = day.Day;
            gw.GAME_ID = game;
            PlistMain.PlayListStart = start;
            var plist = Scene.Build<PlistMain>();
            EngineHost.Step();
            Assert.Equal(start != 2, plist.PlayList.isEnable);
            Assert.Equal(start == 2 && game == "4", plist.Nomal.isEnable);
            Assert.Equal(start == 2 && game == "7" && special, plist.Special.isEnable);
            Assert.Equal(start == 2 && game == "7" && !special, plist.NoSpecial.isEnable);
            // playMode is 0 only for start 1. The test expects PlayListStart to be reset to 0 once
            // it has been read.
            Assert.Equal(start == 1 ? 0 : 1, plist.playMode);
            Assert.Equal(0, PlistMain.PlayListStart);
        }
    }

    [Fact]
    public void Games_LaunchWithTheirIdAndScene_ToastsRefusedPastTheMaximum()
    {
        // Each tuple maps a button message to the GAME_ID, level and bumpGui.nextScene it should
        // set. A null next skips the nextScene check.
        foreach (var (button, id, level, next) in new[] {
            ("GameStart", "4", "BumpScene", "rhythmTutoScene"), ("GuitarStart", "5", "BumpScene2", "GuitarScene"),
            ("JumpStart", "6", "BumpScene", "JumpScene"), ("ARStart", "8", "ARScene", null), ("KanpaiStart", "9", "KanpaiScene", null) })
        {
            var gw = Scene.Boot();
            var plist = Scene.Build<PlistMain>();
            EngineHost.Step();
            plist.gameObject.SendMessage(button);
            EngineHost.Step();
            Assert.Equal(id, gw.GAME_ID);
            Assert.Equal(level, EngineHost.LoadedLevel);
            if (next != null) Assert.Equal(next, bumpGui.nextScene);
        }

        var full = Scene.Boot();
        // When the toast count reaches its maximum, KanpaiStart refuses. The level stays at
        // TitleScene and an alert is printed instead of loading KanpaiScene.
        full.KANPAI_COUNT = full.KANPAI_MAX;
        var refused = Scene.Build<PlistMain>();
        EngineHost.Step();
        refused.KanpaiStart();
        EngineHost.Step();
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);
        Assert.StartsWith("alert 乾杯", Array.Find(Scene.Printed(), l => l.StartsWith("alert 乾杯")));
    }

    [Fact]
    public void HomeWidgets_ShowGlobalWork_TheCountdownWindowAndTheNetworkCheck()
    {
        var gw = Scene.Boot();
        gw.TOTAL_ML = 250000000;
        gw.RHYTHM_COUNT = 12;
        gw.JUMP_HISCORE = 345;
        var home = Scene.Build<Home1Control>();
        EngineHost.Step();
        // A total of 250,000,000 gives bottle frame 2 and 600,000,000 gives frame 5. The total
        // text is padded to thirteen characters with thousands separators.
        Assert.Equal(2, home.Bottle.anim);
        Assert.Equal("  250,000,000", Scene.Shown(home.totML));
        Assert.Equal(12, home.SPlayCount.Score);
        Assert.Equal(345, home.JPlayHiScore.Score);
        gw.TOTAL_ML = 600000000;
        EngineHost.Step();
        Assert.Equal(5, home.Bottle.anim);

        var today = DateTime.Today.AddDays(-1);
        gw.fab12dt_y = today.Year; gw.fab12dt_m = today.Month; gw.fab12dt_d = today.Day;
        var win = Scene.Build<HomeWin>();
        EngineHost.Step();
        // The window is disabled first, so TVWinOpen has to enable it and place it at (1, -133,
        // 10). Its hours come from NextSpecialTime in the same way as the home countdown.
        win.TVWin.isEnable = false;
        win.TVWinOpen();
        EngineHost.Step();
        Assert.Equal(new Vector3(1, -133, 10).ToString(), win.TVWin.transform.localPosition.ToString());
        Assert.Equal(gw.NextSpecialTime().Days * 24 + gw.NextSpecialTime().Hours, win.TVWin.hh.Score);

        // Setting CCZ_OFFLINE to 1 makes the network check print an offline play-mode alert.
        Scene.Env("CCZ_OFFLINE", "1");
        Scene.Add<PlauNetCheck>();
        EngineHost.Step();
        Assert.Contains("alert network: offline (play mode)", Scene.Printed());
    }

    [Fact]
    public void HomeFlic_DragPastTheLimitPagesToTheOther()
    {
        Scene.Boot();
        var page1 = Scene.Add<PlayList>("Home1");
        page1.isFlic = true;
        page1.isEnable = true;
        var page2 = Scene.Add<PlayList>("Home2");
        page2.isFlic = true;
        var flic = page1.gameObject.AddComponent<HomeFlic>();
        flic.gamen = page1;
        flic.frend = page2.gameObject;
        flic.frendPlis = page2;
        EngineHost.Step();
        // Dragging from x 400 to 350 moves the page to -50 and its partner to 430, which keeps the
        // partner 480 to the right. The further drag to 200 passes the paging limit, and twenty
        // frames finish the swap.
        EngineHost.Touch(400, 300);
        EngineHost.Step();
        EngineHost.Touch(350, 300);
        EngineHost.Step();
        Assert.Equal(-50f, page1.transform.position.x);
        Assert.Equal(430f, page2.transform.position.x);
        EngineHost.Touch(200, 300);
        EngineHost.Step(20);
        Assert.False(page1.isEnable);
        Assert.True(page2.isEnable);
    }
}
