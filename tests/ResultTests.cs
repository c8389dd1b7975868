/*
 * Follows a play from the shake screen through drinking to the result screen and its exits, and
 * checks the toast result with its scrolling board. Scenes hand values to each other through
 * statics: GlobalWork score and counts, bumpControl peer lists, resultMain.reslutFirst,
 * PlistMain.PlayListStart and GNavi.GNaviState. Tests set these before building a component and
 * read them after stepping. Frame counts matter: the shake screen's scene change and the result
 * report both wait until the tenth frame.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// Shake, drink, result.
public class ResultTests
{
    [Fact]
    public void Shake_RanksByThresholdsAndPeers_BadgesARecord_ThenDrinkScene()
    {
        // Each tuple is (GAME_ID, peers, score, rank frame, new record). A score of 90 beats the
        // normal high of 50. A score of 400 with two peers reaches rank 4 and sets SPL_RANK_S. A
        // score of 200 on game 7 stays under that game's high of 500.
        foreach (var (game, peers, score, rank, record) in new[] { ("4", 0, 90, 2, true), ("4", 2, 400, 4, true), ("7", 0, 200, 1, false) })
        {
            var gw = Scene.Boot();
            gw.GAME_ID = game;
            gw.RHYTHM_HISCORE = 50;
            gw.RHYTHM_SP_HISCORE = 500;
            bumpControl.connectCount = peers;
            GlobalWork.Score = score;
            var shake = Scene.Build<ShakeMain>();
            // The record badge starts at x 0 so its move shows up: it goes to 112 when shown and
            // 512 when parked.
            shake.newRecord.transform.position = new Vector3(0, 0);
            EngineHost.Step();
            Assert.Equal(rank, shake.rank.anim);
            Assert.Equal(record ? 112f : 512f, shake.newRecord.transform.position.x);
            Assert.Equal(rank == 4 ? 1 : 0, gw.SPL_RANK_S);
            Assert.Equal(score, shake.score.Score);
        }
        // Tilting past the shake threshold starts the move to DrinkScene, which loads on the tenth
        // frame and marks the result as its first showing.
        Input.acceleration = new Vector3(0, 1.5f);
        EngineHost.Step(9);
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);
        EngineHost.Step();
        Assert.Equal("DrinkScene", EngineHost.LoadedLevel);
        Assert.True(resultMain.reslutFirst);
    }

    [Fact]
    public void Drink_TiltedPast60AfterNomOkDrains_ThenOkAndResultScene()
    {
        var gw = Scene.Boot();
        gw.GAME_ID = "6";
        var drink = Scene.Build<DrinkMain>();
        var coke = Scene.Build<Coke>();
        var bubble = Scene.Prefab<AwaMove2>("awa");
        bubble.gameObject.AddComponent<PackedSprite>();
        coke.awa = bubble.gameObject;
        coke.transform.position = new Vector3(0, 330);
        var glass = Scene.Build<CokeBase>();
        var info = Scene.Add<NomInfo>();
        info.coke = coke;
        // An x tilt of 0.9 turns the glass to 81 degrees (0.9 × 90) and spawns five bubbles. The
        // coke level stays at 330 until NomOk is called.
        Input.acceleration = new Vector3(0.9f, 0, 0);
        EngineHost.Step(5);
        Assert.Equal(3, drink.header.anim);
        Assert.Equal(330f, coke.transform.position.y);
        Assert.Equal(81f, glass.transform.eulerAngles.z, 3);
        Assert.Equal(5, coke.transform.GetComponentsInChildren<AwaMove2>().Length);

        info.NomOk();
        // A tilt of 0.5 does not drain the coke. Back at 0.9, drinking starts with audio and the
        // level drops by 1.8 to 328.2 within two frames.
        Input.acceleration = new Vector3(0.5f, 0, 0);
        EngineHost.Step(2);
        Assert.Equal(330f, coke.transform.position.y);
        Input.acceleration = new Vector3(0.9f, 0, 0);
        EngineHost.Step(2);
        Assert.True(coke.audio.isPlaying && coke.drinkStart);
        Assert.Equal(328.2f, coke.transform.position.y, 3);
        // Over 200 frames the live bubble children must match awaCount on every frame and peak at
        // awaMax, and drinking must end.
        int most = 0;
        for (int frame = 0; frame < 200; frame++)
        {
            EngineHost.Step();
            int live = coke.transform.GetComponentsInChildren<AwaMove2>().Length;
            Assert.Equal(live, coke.awaCount);
            most = System.Math.Max(most, live);
        }
        Assert.True(coke.drinkEnd);
        Assert.Equal(coke.awaMax, most);
        // Disabling Coke stops new bubbles, so awaCount falls to zero and the OK button moves on
        // screen to x 0.
        coke.enabled = false;
        Assert.True(EngineHost.RunUntil(() => coke.awaCount == 0));
        Assert.Equal(0f, coke.okBtn.transform.position.x);

        int loads = 0;
        EngineHost.LevelLoaded += l => loads++;
        // Calling GoNext twice loads resultScene only once.
        drink.GoNext();
        drink.GoNext();
        EngineHost.Step(3);
        Assert.Equal(("resultScene", 1), (EngineHost.LoadedLevel, loads));

        Scene.Boot();
        // On Android the y tilt slides the glass sideways by 40 units per unit of tilt: -0.5 gives
        // -20 and 0.5 gives 20.
        Application.platform = RuntimePlatform.Android;
        var tilted = Scene.Build<CokeBase>();
        foreach (var (y, x) in new[] { (-0.5f, -20f), (0.5f, 20f) })
        {
            Input.acceleration = new Vector3(0.5f, y, 0);
            EngineHost.Step(5);
            Assert.Equal(x, tilted.transform.position.x, 3);
        }
    }

    [Fact]
    public void Result_ShowsTheRankAndReportsThePlayTenFramesIn()
    {
        var gw = ServerCallTests.Registered();
        gw.GAME_ID = "4";
        GlobalWork.Score = 95;
        GlobalWork.GreatCount = 3;
        GlobalWork.OKCount = 2;
        resultMain.reslutFirst = true;
        var result = Scene.Build<resultMain>();
        // A score of 95 with three greats and two oks gives rank frame 2. The first showing plays
        // exactly one sound and clears reslutFirst.
        EngineHost.Step(9);
        Assert.Equal((2, 3, 2), (result.rank.anim, result.great.Num, result.okscr.Num));
        Assert.Equal("  95", Scene.Shown(result.score));
        Assert.Single(result.audio.played);
        Assert.False(resultMain.reslutFirst);
        Assert.False(GetStatus.runnable);
        // The play report becomes runnable only on the tenth frame. Once it settles, the high
        // score and play count update and the high score is saved.
        EngineHost.Step();
        Assert.True(GetStatus.runnable);
        Scene.Settle();
        Assert.Equal((95, 1), (gw.RHYTHM_HISCORE, gw.RHYTHM_COUNT));
        Assert.Equal(95, PlayerPrefs.GetInt("RHYTHM_HISCORE"));

        // Game 7 with a score of 400 reaches rank frame 4 and opens the special-rank window.
        gw.GAME_ID = "7";
        GlobalWork.Score = 400;
        var special = Scene.Build<resultMain>();
        EngineHost.Step();
        Assert.Equal(4, special.rank.anim);
        Assert.True(special.rankSwin.isEnable);
    }

    [Fact]
    public void Result_NavigationResetsThePeers()
    {
        // Each tuple is (button, level, PlayListStart, GNaviState). Every exit also resets
        // connectCount from 2 to 0.
        foreach (var (button, level, start, navi) in new[] { ("BackHome", "PlayListScene", 0, -1), ("OneMoreClick", "PlayListScene", 3, -1),
            ("ouboClick", "PresentScene", -1, -1), ("GoPresent", "PresentScene", -1, 2), ("GoSetting", "SettingScene", -1, 3) })
        {
            Scene.Boot().GAME_ID = "4";
            var result = Scene.Build<resultMain>();
            EngineHost.Step();
            PlistMain.PlayListStart = -1;
            GNavi.GNaviState = -1;
            bumpControl.connectCount = 2;
            result.gameObject.SendMessage(button);
            EngineHost.Step();
            Assert.Equal((level, start, navi, 0), (EngineHost.LoadedLevel, PlistMain.PlayListStart, GNavi.GNaviState, bumpControl.connectCount));
        }
    }

    [Fact]
    public void Toasts_ShowTheToastsLeftAndThePartner_ScrollBlocksButtons()
    {
        // Game 9 with one partner shows the toast window at x 0 and parks the board at 512. The
        // toast count and partner name are set on the first frame.
        var gw = Scene.Boot();
        gw.GAME_ID = "9";
        gw.KANPAI_COUNT = 1;
        string icon = "http://127.0.0.1:" + Scene.Port + "/icon/p.png";
        bumpControl.connectCount = 1;
        bumpControl.nameList = new ArrayList { "alice" };
        bumpControl.iurlList = new ArrayList { icon };
        var result = Scene.Build<resultMain>();
        var toast = Scene.Build<kanpaiResult>();
        EngineHost.Step();
        Assert.Equal(0f, result.kanpaiWin.transform.position.x);
        Assert.Equal(512f, result.resultBoard.transform.position.x);
        Assert.Equal(1, toast.kcount.Num);
        Assert.Equal("alice", toast.bumpText.text);
        // The partner icon URL is still empty after 39 frames and is assigned on the 40th.
        EngineHost.Step(38);
        Assert.Equal("", toast.loadIcon.ImgUrl);
        EngineHost.Step();
        Assert.Equal(icon, toast.loadIcon.ImgUrl);

        var scroll = Scene.Build<ResultScroll>();
        EngineHost.Step();
        // A 60-unit drag moves the board to 60 and blocks buttons. After release the block holds
        // for 30 frames and lifts on the 31st, and a new touch without a drag leaves input free.
        EngineHost.Touch(0, 100);
        EngineHost.Step();
        EngineHost.Touch(0, 160);
        EngineHost.Step();
        Assert.True(scroll.uIManager.blockInput);
        Assert.Equal(60f, scroll.transform.position.y);
        EngineHost.Release();
        EngineHost.Step(30);
        Assert.True(scroll.uIManager.blockInput);
        EngineHost.Step();
        Assert.False(scroll.uIManager.blockInput);
        EngineHost.Touch(0, 100);
        EngineHost.Step(2);
        Assert.False(scroll.uIManager.blockInput);
    }
}
