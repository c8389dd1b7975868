/*
 * Exercises the present screen: the status fetch, prize unlocks by total volume, prize pages
 * around the deadline, the sign-up and login links, and the point exchange. The Presents helper
 * builds PresentMain, steps ten frames and settles server calls. Each test therefore starts after
 * the initial fetch has completed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Presents.
public class PresentTests
{
    static PresentMain Presents(GlobalWork gw)
    {
        var main = Scene.Build<PresentMain>();
        EngineHost.Step(10);
        Scene.Settle();
        return main;
    }

    [Fact]
    public void Status_IsFetched_AndPrizesUnlockByTotal()
    {
        var gw = ServerCallTests.Registered();
        // A negative total marks the value as unset, so a non-negative total afterwards shows that
        // the fetch ran.
        gw.TOTAL_ML = -1;
        var main = Presents(gw);
        Assert.True(gw.TOTAL_ML >= 0);
        var top = main.preTop;
        Assert.False(top.btn100.controlIsEnabled);
        Assert.True(top.fab5.hidden && top.fab18.hidden);
        // A total of 250,000,000 unlocks the 100 and 200 prizes but not 300. It also sets bottle
        // frame 2, the same frame the home page shows for that total.
        gw.TOTAL_ML = 250000000;
        EngineHost.Step();
        Assert.True(top.btn100.controlIsEnabled && top.btn200.controlIsEnabled);
        Assert.False(top.btn300.controlIsEnabled);
        Assert.Equal(2, top.Bottle.anim);
        Assert.Equal(0f, top.transform.position.x);
    }

    [Fact]
    public void PrizePage_BeforeAndAfterTheDeadline_OpensOnceAndChecksTheLogin()
    {
        var gw = Scene.Boot();
        var main = Presents(gw);
        // simekiri holds an eight-digit date as a string. A far-future value opens page a with
        // animation 1, and a past value opens page b with animation 2 and closes a.
        main.simekiri = "20991231";
        main.preD2200();
        EngineHost.Step();
        Assert.True(main.preD2a.isEnable);
        Assert.Equal(1, main.preD2a.LastAnim);
        main.simekiri = "20000101";
        main.preD2300();
        EngineHost.Step();
        Assert.True(main.preD2b.isEnable && !main.preD2a.isEnable);
        Assert.Equal(2, main.preD2b.LastAnim);

        // Two back-to-back GoSignUp calls open the sign-up URL once, and a call after 39 frames is
        // still ignored. A call after the 40th frame opens it again, giving two in total.
        main.GoSignUp();
        main.GoSignUp();
        EngineHost.Step(39);
        main.GoSignUp();
        Assert.Single(Scene.Printed(), "url " + gw.SIGN_UP_URL);
        EngineHost.Step();
        main.GoSignUp();
        Assert.Equal(2, Scene.Printed().Count(l => l == "url " + gw.SIGN_UP_URL));

        // GetPresent opens the login prompt. Without a prize number chosen, GoLogin goes to
        // CokeLogin3.
        main.GetPresent();
        Assert.True(main.preD5.isEnable);
        main.GoLogin();
        EngineHost.Step();
        Assert.Equal("CokeLogin3", EngineHost.LoadedLevel);

        // With a different GAID and PreNumber 1, GoLogin opens the 200 present page and returns to
        // the play list.
        gw.GAID = "gaid-2";
        main = Presents(gw);
        main.PreNumber = 1;
        main.GoLogin();
        EngineHost.Step();
        Assert.Contains("url " + gw.PRESENT200_PAGE_URL, Scene.Printed());
        Assert.Equal("PlayListScene", EngineHost.LoadedLevel);
    }

    [Fact]
    public void ParkG_ExchangeMovesTheBalanceThenRefreshes()
    {
        var gw = ServerCallTests.Registered();
        // A game reported with score 70 leaves a balance. The first GetParkG shows preD6, and
        // after the GAID changes it shows preD3 with the 70 balance.
        GlobalWork.Score = 70;
        ServerCallTests.Run(GetStatus.playGame(70, 4));
        var main = Presents(gw);
        main.GetParkG();
        Scene.Settle();
        EngineHost.Step();
        Assert.True(main.preD6.isEnable);

        gw.GAID = "gaid-3";
        main.GetParkG();
        Scene.Settle();
        EngineHost.Step();
        Assert.True(main.preD3.isEnable);
        Assert.Equal(70, main.mili.Score);

        // The call count is taken before the exchange, so only the changeZero and the following
        // getGameStatus are compared. Afterwards the balance is 0, and a second GoGetParkG leaves
        // getParkG false.
        int calls = Scene.Server.Calls.Count;
        main.GoGetParkG();
        Scene.Settle();
        EngineHost.Step();
        Assert.True(main.preD4.isEnable);
        Scene.Settle();
        Assert.Equal(new[] { "changeZero", "getGameStatus" }, Scene.Server.Calls.Skip(calls));
        Assert.Equal(0, gw.SYVELIO_Z);
        main.GoGetParkG();
        Assert.False(main.getParkG);
    }
}
