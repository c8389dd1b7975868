/*
 * Plays the rhythm, guitar and jump games and their effects through EngineHost, with Touch,
 * Release, drags and Input.acceleration standing in for the player. Each helper boots a scene,
 * fixes Time.deltaTime so frame counts map to game time, builds the main script and waits with
 * RunUntil for play to begin. The tests then step exact frame counts and check GlobalWork's great
 * count, OK count and score, and the level loaded when the game ends. Score multipliers by game
 * and peer count, menu navigation and effect fade timings are checked the same way.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Rhythm, guitar, jump, and the bubbles and effects they rest on; played with touches, drags and shakes.
public class GameTests
{
    /// <summary>
    /// At 0.01 s a frame, 100 frames make a second of game time; the BGM lasts 2 s. The closing
    /// Release ends the touch, and its released flag lasts only for the next frame.
    /// </summary>
    static RhythmMain Rhythm(string game = "4")
    {
        var gw = Scene.Boot();
        gw.GAME_ID = game;
        Time.deltaTime = 0.01f;
        var rm = Scene.Build<RhythmMain>();
        rm.awaPut = null;
        rm.touchPlay = true;
        rm.BgmSource.length = 2;
        Assert.True(EngineHost.RunUntil(() => rm.play));
        EngineHost.Release();
        return rm;
    }

    /// <summary>
    /// The touch is made after frames - 1 steps and is seen by the frames-th one. For example,
    /// TapAfter(41) taps on frame 41, 0.41 s at 0.01 s a frame. Release lets the following frame
    /// see the lift.
    /// </summary>
    static void TapAfter(int frames)
    {
        EngineHost.Step(frames - 1);
        EngineHost.Touch(100, 100);
        EngineHost.Step();
        EngineHost.Release();
    }

    [Fact]
    public void Rhythm_TapsAreJudgedAgainstTheBeat_ThenShakeScene()
    {
        var rm = Rhythm();
        // Frame 41 is Great (5 points), 47 frames later is OK (+1), 25 later counts for nothing,
        // and 82 later is Great again: 6 + 5 = 11 on the score board.
        TapAfter(41);
        Assert.Equal((1, 0, 5), (GlobalWork.GreatCount, GlobalWork.OKCount, GlobalWork.Score));
        TapAfter(47);
        Assert.Equal((1, 1, 6), (GlobalWork.GreatCount, GlobalWork.OKCount, GlobalWork.Score));
        TapAfter(25);
        Assert.Equal((1, 1, 6), (GlobalWork.GreatCount, GlobalWork.OKCount, GlobalWork.Score));
        TapAfter(82);
        Assert.Equal(2, GlobalWork.GreatCount);
        Assert.Equal(11, rm.scoreBoad.Score);
        Assert.True(rm.splashLing.splash);

        // A score of 2000 comes out as 1500 after one frame.
        GlobalWork.Score = 2000;
        EngineHost.Step();
        Assert.Equal(1500, GlobalWork.Score);
        Assert.True(EngineHost.RunUntil(() => rm.over));
        // 30 frames after over the level is still TitleScene, and the 31st loads ShakeScene;
        // LoadLevel takes effect at the end of the frame that calls it.
        EngineHost.Step(30);
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);
        EngineHost.Step();
        Assert.Equal("ShakeScene", EngineHost.LoadedLevel);
    }

    [Fact]
    public void Rhythm_ScoreMultiplier_ByGameAndPeers()
    {
        // Game 4 pays 5 per great and 1 per OK times peers + 1: 10 and 2 with one peer, 15 and 3
        // with two. Game 7 pays 15 and 3 with no peers.
        foreach (var (game, peers, great, ok) in new[] { ("7", 0, 15, 3), ("4", 0, 5, 1), ("4", 1, 10, 2), ("4", 2, 15, 3) })
        {
            var rm = Rhythm(game);
            // connectCount is set after the helper's frames, so only the scoring calls below see
            // it.
            bumpControl.connectCount = peers;
            rm.gameObject.SendMessage("greatScoreAdd");
            rm.gameObject.SendMessage("okScoreAdd");
            Assert.Equal(great + ok, GlobalWork.Score);
            // An instance of grpref must be in the scene, named with the (Clone) suffix that
            // EngineHost.Clone adds.
            Assert.NotNull(GameObject.Find("grpref(Clone)"));
        }
    }

    [Fact]
    public void RhythmMenus_ToggleTheBeatFlashAndNavigate()
    {
        Scene.Boot();
        var title = Scene.Build<TestTitle>();
        // RhythmInd set before the first frame shows as toggle state 1. TgrOff at state 0 clears
        // it, and GamePlay at state 1 sets it again and loads RhythmScene at the end of the next
        // frame.
        RhythmMain.RhythmInd = true;
        EngineHost.Step();
        Assert.Equal(1, title.tbtn.StateNum);
        title.tbtn.SetToggleState(0);
        title.TgrOff();
        Assert.False(RhythmMain.RhythmInd);
        title.tbtn.SetToggleState(1);
        title.GamePlay();
        Assert.True(RhythmMain.RhythmInd);
        EngineHost.Step();
        Assert.Equal("RhythmScene", EngineHost.LoadedLevel);

        var tuto = Scene.Add<tutoMain>();
        // BackHome resets PlayListStart from 2 to 0 and goes to the play list.
        PlistMain.PlayListStart = 2;
        tuto.BackHome();
        EngineHost.Step();
        Assert.Equal(("PlayListScene", 0), (EngineHost.LoadedLevel, PlistMain.PlayListStart));
        Scene.Add<tutoMain>().GoNext();
        EngineHost.Step();
        Assert.Equal("RhythmScene", EngineHost.LoadedLevel);
    }

    /// <summary>
    /// At 0.005 s a frame, 200 frames make a second; the BGM lasts 3 s. The two WaveMove prefabs
    /// stay out of the scene and are handed to waveControl, and the bottle rests at y 200. tutoOK
    /// hides the back button at once.
    /// </summary>
    static (GuitarMain main, GuitarBottle bottle) Guitar()
    {
        var gw = Scene.Boot();
        gw.GAME_ID = "5";
        Time.deltaTime = 0.005f;
        var main = Scene.Build<GuitarMain>();
        main.touchPlay = true;
        main.BgmSource.length = 3;
        var small = Scene.Prefab<WaveMove>("small");
        var large = Scene.Prefab<WaveMove>("large");
        large.large = true;
        main.waveControl.waveSmall = small.gameObject;
        main.waveControl.waveLarge = large.gameObject;
        var bottle = Scene.Add<GuitarBottle>();
        bottle.transform.position = new Vector3(0, 200);
        EngineHost.Step();
        main.gameObject.SendMessage("tutoOK");
        Assert.True(main.backBtn.hidden);
        Assert.True(EngineHost.RunUntil(() => main.play));
        return (main, bottle);
    }

    /// <summary>
    /// A touch at y 500 then a drag to 440 moves the bottle down by the same 60, from 200 to 140.
    /// The touch is left held.
    /// </summary>
    static void Pull(GuitarBottle bottle)
    {
        EngineHost.Touch(0, 500);
        EngineHost.Step();
        EngineHost.Touch(0, 440);
        EngineHost.Step(2);
        Assert.Equal(140f, bottle.transform.position.y);
    }

    [Fact]
    public void Guitar_PullOnALargeWaveIsGreat_ALittleOffOk_ShakeSceneWhenTheBottleIsBack()
    {
        var (main, bottle) = Guitar();
        // The first wave must have moved left after one frame.
        var wave = main.waveControl.transform.GetComponentsInChildren<WaveMove>().First();
        float x = wave.transform.position.x;
        EngineHost.Step();
        Assert.True(wave.transform.position.x < x);

        // A pull while the wave's centre is under 8 is Great, worth 15 in game 5; Release puts the
        // bottle back at 200 within one frame.
        Assert.True(EngineHost.RunUntil(() => WaveControl.lastWaveCenter < 8));
        Pull(bottle);
        Assert.Equal((1, 0, 15), (GlobalWork.GreatCount, GlobalWork.OKCount, GlobalWork.Score));
        EngineHost.Release();
        EngineHost.Step();
        Assert.Equal(200f, bottle.transform.position.y);

        // Waiting for the centre to pass 100 moves on to the next wave; a pull once it drops below
        // 34 counts as OK, worth 4 here (15 + 4 = 19).
        Assert.True(EngineHost.RunUntil(() => WaveControl.lastWaveCenter > 100));
        Assert.True(EngineHost.RunUntil(() => WaveControl.lastWaveCenter < 34));
        Pull(bottle);
        Assert.Equal((1, 1, 19), (GlobalWork.GreatCount, GlobalWork.OKCount, GlobalWork.Score));

        // 5 frames after over the level is still TitleScene. The second pull's touch is then
        // released, and ShakeScene loads within 2 frames.
        Assert.True(EngineHost.RunUntil(() => main.over));
        EngineHost.Step(5);
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);
        EngineHost.Release();
        EngineHost.Step(2);
        Assert.Equal("ShakeScene", EngineHost.LoadedLevel);
    }

    [Fact]
    public void Guitar_BackHome_ReturnsToThePlayList()
    {
        var (main, _) = Guitar();
        main.gameObject.SendMessage("BackHome");
        EngineHost.Step();
        // Going home from the guitar game sets PlayListStart to 3.
        Assert.Equal(("PlayListScene", 3), (EngineHost.LoadedLevel, PlistMain.PlayListStart));
    }

    /// <summary>
    /// At 0.002 s a frame, 500 frames make a second, so the closing Step(1500) is three seconds of
    /// game time after the countdown shows. uzomuzo is added before the first frame, so it awakes
    /// with the pepo objects.
    /// </summary>
    static JumpMain Jump(int peers)
    {
        Scene.Boot();
        Time.deltaTime = 0.002f;
        var jump = Scene.Build<JumpMain>();
        jump.touchPlay = true;
        foreach (var p in new[] { jump.pepo1, jump.pepo2, jump.pepo3 }) p.AddComponent<uzomuzo>();
        EngineHost.Step();
        bumpControl.connectCount = peers;
        // The countdown is hidden first, so the RunUntil below waits for the game to show it again
        // after tutoOK.
        jump.cdown.Hide(true);
        jump.tutoOK();
        Assert.True(EngineHost.RunUntil(() => !jump.cdown.hidden));
        EngineHost.Step(1500);
        return jump;
    }

    [Fact]
    public void Jump_ScoredByTimingAndPeers_ThenShakeScene()
    {
        var jump = Jump(0);
        float y = jump.pepo1.transform.position.y;
        EngineHost.Touch(1, 1);
        EngineHost.Step();
        // A touch at this point is Great, scoring from 156 to 160.
        Assert.InRange(GlobalWork.Score, 156, 160);
        Assert.Equal(1, GlobalWork.GreatCount);
        EngineHost.Step(5);
        Assert.True(jump.pepo1.transform.position.y > y);
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("grpref(Clone)") != null));
        Assert.True(jump.splashLing.splash);
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);
        Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevel == "ShakeScene"));

        // Seven frames (0.014 s) later, a shake of -1.5 on x is judged OK instead, scoring 100 to
        // 108.
        Jump(0);
        EngineHost.Step(7);
        Input.acceleration = new Vector3(-1.5f, 0);
        EngineHost.Step();
        Assert.InRange(GlobalWork.Score, 100, 108);
        Assert.Equal((0, 1), (GlobalWork.GreatCount, GlobalWork.OKCount));

        // With two peers the same touch pays three times as much: 468 to 480 against 156 to 160.
        Jump(2);
        EngineHost.Touch(1, 1);
        EngineHost.Step();
        Assert.InRange(GlobalWork.Score, 468, 480);
    }

    [Fact]
    public void Effects_BurstFadeSplashFlashAndDrift()
    {
        Scene.Boot();
        // The prefabs are set on AwaPut's public fields by name. With putRate 0 and effect on, one
        // frame bursts 64 bubbles with lives from 10 up to 20 and clears effect.
        var put = Scene.Add<AwaPut>();
        foreach (var f in new[] { "awaL", "awaM", "awaS" })
        {
            var p = Scene.Prefab<AwaMove>(f);
            p.gameObject.AddComponent<PackedSprite>();
            typeof(AwaPut).GetField(f).SetValue(put, p);
        }
        put.putRate = 0;
        put.enable = put.effect = true;
        EngineHost.Step();
        // Components counts only live scene objects, so the three prefabs are not among the 64.
        var bubbles = EngineHost.Components<AwaMove>();
        Assert.Equal(64, bubbles.Length);
        Assert.All(bubbles, b => Assert.True(b.effect && b.AwaLife >= 10 && b.AwaLife < 20));
        Assert.False(put.effect);

        var bubble = Scene.Add<AwaMove>();
        var ps = bubble.gameObject.AddComponent<PackedSprite>();
        bubble.effect = true;
        bubble.AwaLife = 10;
        // The fade drops 0.06 a frame: 0.6 after 15 frames and 0.06 after 24. After the 25th the
        // bubble is destroyed, so its bool test is false.
        EngineHost.Step(15);
        Assert.Equal(0.6f, ps.Color.a, 3);
        EngineHost.Step(9);
        Assert.Equal(0.06f, ps.Color.a, 3);
        EngineHost.Step();
        Assert.False(bubble);

        var ring = Scene.Add<SplashLing>();
        var rs = ring.gameObject.AddComponent<PackedSprite>();
        EngineHost.Step();
        // splash is set after the ring's first frame; 15 frames later the ring is mostly opaque at
        // scale 0.75, and once splash clears, scl is back to 0.
        ring.splash = true;
        EngineHost.Step(15);
        Assert.True(rs.Color.a > 0.7f);
        Assert.Equal(0.75f, ring.transform.localScale.x, 3);
        Assert.True(EngineHost.RunUntil(() => !ring.splash));
        Assert.Equal(0f, ring.scl.x);

        var flash = Scene.Add<RhythmFlush>();
        var fs = flash.gameObject.AddComponent<SimpleSprite>();
        EngineHost.Step();
        // The flash lasts 5 frames: by then alpha is 0.5 and flush is already cleared, and 4
        // frames later it has faded out.
        flash.flush = true;
        EngineHost.Step(5);
        Assert.Equal(0.5f, fs.Color.a);
        Assert.False(flash.flush);
        EngineHost.Step(4);
        Assert.Equal(0f, fs.Color.a);

        var og = Scene.Add<OGMove>();
        var os = og.gameObject.AddComponent<PackedSprite>();
        // OGMove rises and fades by itself: fully opaque at y 24 after 8 frames, at alpha 0.05
        // after 27, and destroyed by 29.
        EngineHost.Step(8);
        Assert.Equal(1f, os.Color.a);
        Assert.Equal(24f, og.transform.position.y, 3);
        EngineHost.Step(19);
        Assert.Equal(0.05f, os.Color.a, 3);
        EngineHost.Step(2);
        Assert.False(og);
    }
}
