/*
 * Runs the pairing screen against peers supplied through the CCZ_BUMP_PEERS variable, then checks
 * who is counted and where navigation leads. The Pairing helper wires bumpGui and bumpControl to
 * each other and to their sprites. It parks the window off screen at x 2048, sets the next and
 * return scenes, then sends OnBumpStart and steps once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Pairing, through the cczplugin stand-in.
public class PairingTests
{
    static (bumpGui gui, bumpControl control) Pairing(string peers)
    {
        var gw = Scene.Boot();
        gw.GAME_ID = "4";
        gw.NICKNAME = "me";
        // Peers are semicolon-separated entries of the form name|game|icon URL.
        Scene.Env("CCZ_BUMP_PEERS", peers);
        var control = Scene.Add<bumpControl>("bump");
        var gui = Scene.Add<bumpGui>();
        gui.bumpc = control;
        control.bgui = gui;
        gui.bumpText = Scene.Add<SpriteText>();
        gui.loadIcon = Scene.Add<loadIcon2>();
        gui.loadIcon.gameObject.AddComponent<Renderer>();
        gui.header = Scene.Add<PackedSprite>();
        gui.bumpbg = Scene.Add<PackedSprite>();
        gui.window = EngineHost.Make("window");
        gui.window.transform.position = new Vector3(2048, 0);
        bumpGui.nextScene = "rhythmTutoScene";
        bumpGui.returnScene = "PlayListScene";
        EngineHost.Step();
        gui.gameObject.SendMessage("OnBumpStart");
        EngineHost.Step();
        return (gui, control);
    }

    [Fact]
    public void APeerOfTheSameGameCounts_RepeatsAndOtherGamesDoNot_NextStopsPairing()
    {
        string icon = "http://127.0.0.1:" + Scene.Port + "/icon/alice.png";
        // Of the three entries only one counts, which gives connectCount 1. The first plays game
        // 6, not the booted game 4, and the third repeats the second. The match's name and icon
        // appear on screen and the window moves to x 0.
        var (gui, _) = Pairing("bob|6|" + icon + ";alice|4|" + icon + ";alice|4|" + icon);
        Assert.Equal(1, bumpControl.connectCount);
        Assert.Equal(new[] { "alice" }, bumpControl.nameList.Cast<string>());
        Assert.Contains("alice", gui.bumpText.Text);
        Assert.Equal(icon, gui.loadIcon.ImgUrl);
        Assert.Equal(0f, gui.window.transform.position.x);

        // NextScene leaves the level at TitleScene while the partner icon is still loading. Once
        // the texture arrives and ten more frames pass, NextScene loads rhythmTutoScene and the
        // last printed line stops pairing.
        gui.gameObject.SendMessage("NextScene");
        EngineHost.Step();
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);
        Assert.True(EngineHost.RunUntil(() => gui.loadIcon.renderer.material.mainTexture != null));
        EngineHost.Step(10);
        gui.gameObject.SendMessage("NextScene");
        EngineHost.Step();
        Assert.Equal("rhythmTutoScene", EngineHost.LoadedLevel);
        Assert.Equal("bump stop", Scene.Printed().Last());
    }

    [Fact]
    public void Back_ReturnsAndStopsPairing()
    {
        var (gui, _) = Pairing("");
        Assert.Equal(0, bumpControl.connectCount);
        // With no peers, BackScene returns to bumpGui.returnScene and prints the stop of pairing.
        EngineHost.Step(30);
        gui.gameObject.SendMessage("BackScene");
        EngineHost.Step();
        Assert.Equal("PlayListScene", EngineHost.LoadedLevel);
        Assert.Contains("bump stop", Scene.Printed());
    }
}
