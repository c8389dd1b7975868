/*
 * Drives the AR scene's scripts frame by frame through EngineHost. Ar builds the tracking handler
 * with a marker and a child model. Each test then feeds marker status changes through
 * OnTrackerUpdate and counts frames with Step before checking which signs show and which level is
 * loaded. The guide and camera tests set the OS version, platform and screen size before building,
 * then read sizes, visibility and orientation after one frame. Time.deltaTime is not set here, so
 * frames run at its default of 1/60 s and 120 frames are two seconds.
 */
using UnityEngine;
using Xunit;

// AR guitar on the QCAR stand-in: the camera reports the marker's status to the handler.
public class ARTests
{
    static (TrackableEventHandler handler, TrackableBehaviour marker, Renderer model) Ar(string osVer = null)
    {
        Scene.Boot();
        Scene.Env("CCZ_OS_VER", osVer);
        var handler = Scene.Build<TrackableEventHandler>();
        var marker = handler.gameObject.AddComponent<TrackableBehaviour>();
        marker.TrackableName = "coke";
        var model = EngineHost.Make("model");
        model.transform.parent = handler.transform;
        var r = model.AddComponent<Renderer>();
        // Both OK signs are switched off before the first frame, so a later assert that one is on
        // shows the handler turned it on.
        handler.ar_ok.enabled = handler.ar_ok_r.enabled = false;
        // One Step runs Awake and Start on the new objects, after which the model must start
        // hidden.
        EngineHost.Step();
        Assert.False(r.enabled);
        return (handler, marker, r);
    }

    [Fact]
    public void MarkerFound_TintFadesIn_OkSignAfterTwoSeconds_GuitarAfterFour()
    {
        var (h, marker, model) = Ar();
        // DETECTED straight after setup, without the 20 frames the other cases wait first, leaves
        // the handler off track for 300 frames and the level unchanged.
        marker.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
        EngineHost.Step(300);
        Assert.False(h.onTrack);
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);

        (h, marker, model) = Ar();
        EngineHost.Step(20);
        marker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
        // TRACKED shows the model, starts the particles and plays one sound inside the call
        // itself, before any frame is stepped.
        Assert.True(model.enabled && h.part.emit);
        Assert.Single(h.audio.played);
        EngineHost.Step(30);
        Assert.Equal(0.3f, h.coke.renderer.material.GetColor("_TintColor").a, 2);
        // 30 + 80 makes 110 frames since TRACKED, so the OK sign is still off; 10 more make 120,
        // the two-second mark, and it shows.
        EngineHost.Step(80);
        Assert.False(h.ar_ok.enabled);
        EngineHost.Step(10);
        Assert.True(h.ar_ok.enabled && !h.ar_ok_r.enabled && !h.ar_center.enabled);
        Assert.Equal(0.6f, h.coke.renderer.material.GetColor("_TintColor").a, 3);
        // 120 + 110 makes 230 frames, short of the 240 that four seconds take, so the level has
        // not changed yet; RunUntil then allows one real second for GuitarScene.
        EngineHost.Step(110);
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);
        Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevel == "GuitarScene", 1));
    }

    [Fact]
    public void MarkerLost_EarlyResets_LateGoesOn()
    {
        var (h, marker, model) = Ar();
        // Losing the marker 60 frames after TRACKED, before the 120 at which the OK sign comes,
        // turns everything off and brings back the centre guide.
        EngineHost.Step(20);
        marker.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
        EngineHost.Step(60);
        marker.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.False(h.onTrack || h.part.emit || model.enabled);
        Assert.True(h.ar_center.enabled);
        EngineHost.Step(300);
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);

        (h, marker, _) = Ar("8");
        // On OS 8 the OK sign is ar_ok_r. 125 frames after DETECTED is past the two-second mark,
        // so losing the marker then keeps onTrack and the guitar scene still loads.
        EngineHost.Step(20);
        marker.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
        EngineHost.Step(125);
        Assert.True(h.ar_ok_r.enabled && !h.ar_ok.enabled);
        marker.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
        Assert.True(h.onTrack);
        Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevel == "GuitarScene", 3));
    }

    [Fact]
    public void Guide_SizedToTheScreenAndSidedByOs_BackGoesToThePlayList()
    {
        // Each case boots afresh on a 480x800 screen: OS 9 gives a 40-wide guide and shows
        // comment, OS 8 a 45-wide one and shows comment_r, both 660 high.
        foreach (var (os, width, shown) in new[] { ("9", 40f, "comment"), ("8", 45f, "comment_r") })
        {
            Scene.Boot();
            Scene.Env("CCZ_OS_VER", os);
            Screen.width = 480;
            Screen.height = 800;
            var gui = Scene.Build<testGUI>();
            EngineHost.Step();
            Assert.Equal(width, gui.comment.pixelInset.width, 3);
            Assert.Equal(660f, gui.comment.pixelInset.height, 3);
            Assert.Equal(shown == "comment", gui.comment.enabled);
            Assert.Equal(shown == "comment_r", gui.comment_r.enabled);
        }
        // The loop ends on OS 8, where a click at the OS 9 back button's spot leaves TitleScene
        // loaded. The y is written as screen height minus 650, turning a top-down GUI position
        // into a bottom-up mouse one.
        Scene.Click(40, 800 - 650);
        Assert.Equal("TitleScene", EngineHost.LoadedLevel);

        Scene.Env("CCZ_OS_VER", "9");
        Scene.Build<testGUI>();
        EngineHost.Step();
        Scene.Click(40, 800 - 650);
        Assert.Equal("PlayListScene", EngineHost.LoadedLevel);

        Scene.Build<testGUI>();
        EngineHost.Step();
        // The level load clears the scene at the end of the frame, so a fresh testGUI is built.
        // Escape stays in keysDown for only the next frame, which is also that object's first.
        Application.LoadLevel("ARScene");
        EngineHost.Step();
        Scene.Build<testGUI>();
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.Equal("PlayListScene", EngineHost.LoadedLevel);

        Scene.Env("CCZ_OS_VER", "8");
        Screen.height = 1136;
        Application.LoadLevel("ARScene");
        EngineHost.Step();
        Scene.Build<testGUI>();
        EngineHost.Step();
        // On OS 8 with a 1136-high screen, the back button answers at x 440, 130 from the top.
        Scene.Click(440, 1136 - 130);
        Assert.Equal("PlayListScene", EngineHost.LoadedLevel);
    }

    [Fact]
    public void ArCamera_TurnsByOsAndSizesOnAndroid_TurnOffStripsTheMesh()
    {
        // Orientation follows the OS version, LandscapeLeft for 8 and LandscapeRight for 9. The
        // iPhone case keeps size 5, against 240 and 250 on Android.
        foreach (var (os, platform, height, orientation, size) in new[] {
            ("8", RuntimePlatform.Android, 800, ScreenOrientation.LandscapeLeft, 240f),
            ("9", RuntimePlatform.Android, 1280, ScreenOrientation.LandscapeRight, 250f),
            ("9", RuntimePlatform.IPhonePlayer, 1280, ScreenOrientation.LandscapeRight, 5f) })
        {
            Scene.Boot();
            Scene.Env("CCZ_OS_VER", os);
            Application.platform = platform;
            Screen.height = height;
            var cam = Scene.Add<Camera>();
            Scene.Add<CameraAjust2>();
            EngineHost.Step();
            Assert.Equal(orientation, Screen.orientation);
            Assert.Equal(size, cam.orthographicSize);
        }
        var off = EngineHost.Make("mesh");
        off.AddComponent<MeshRenderer>();
        off.AddComponent<MeshFilter>();
        off.AddComponent<TurnOffBehaviour>();
        // One Step lets TurnOffBehaviour strip both mesh components; a component removed by
        // EngineHost leaves the object's list, so GetComponent then gives null.
        EngineHost.Step();
        Assert.Null(off.GetComponent<MeshRenderer>());
        Assert.Null(off.GetComponent<MeshFilter>());
    }
}
