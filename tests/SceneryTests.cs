/*
 * Checks the moving scenery by reading transforms after short waits and comparing them with the
 * formulas the effects follow, such as Mathf.PingPong of Time.time, per-frame damping and fixed
 * turning rates. Expected values built on 1/60 treat a wait of 0.016 as one frame of 1/60 s. Later
 * tests cover the frame-time label, lightmap baking, the achievements scroll bar and the ad
 * settings copy.
 */
using System.Linq;
using CALBEVIK.Ads;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    [Fact]
    public void The_race_camera_follows_from_behind_with_damped_height()
    {
        StartRace();
        Do("wait 1");
        var cam = Scene.Main_Cam.transform;
        var target = Scene.Car_To_Be_Follow;
        // The camera sits Cam_Smooth_Follow.distance behind the car, at a height of 30, and looks
        // straight at it.
        Assert.Equal(target.position.z - Cam_Smooth_Follow.distance, cam.position.z, 1);
        Assert.Equal(30f, cam.position.y, 1);
        Assert.True(Vector3.Dot(cam.forward, (target.position - cam.position).normalized) > 0.999f);
        // Dropping the camera to height 0 shows the height damping: one frame moves it 30 × 2 / 60
        // = 1 toward 30.
        cam.position = new Vector3(cam.position.x, 0, cam.position.z);
        Do("wait 0.016");
        Assert.Equal(30f * 2f / 60f, cam.position.y, 2);
        var helicopter = Object("Chase_Helicopter").transform;
        // The helicopter keeps 7 behind the car, and its height settles at 5.5.
        Assert.Equal(target.position.z - 7f, helicopter.position.z, 1);
        Assert.InRange(helicopter.position.y, 5.5f, 10f);
        Assert.Equal(5.5f, SmoothFollow_Height(helicopter), 1);
    }

    /// <summary>
    /// Runs 300 frames so that the damped height has settled, then returns it.
    /// </summary>
    static float SmoothFollow_Height(Transform t)
    {
        for (int i = 0; i < 300; i++) Engine.Frame();
        return t.position.y;
    }

    [Fact]
    public void The_start_car_eases_to_its_spot()
    {
        var car = Object("Start_Car").transform;
        var spot = Object("Start_Car_Spot").transform;
        float gap = spot.position.x - car.position.x;
        Do("wait 0.016");
        // Each frame closes 1/60 of the remaining gap, so one frame leaves gap × 59/60, and after
        // 8 s the gap is gone.
        Assert.Equal(gap * (1 - 1f / 60f), spot.position.x - car.position.x, 3);
        Do("wait 8");
        Assert.Equal(spot.position.x, car.position.x, 2);
    }

    [Fact]
    public void The_speedometer_needle_swings_back_then_sweeps_forward_faster()
    {
        var effect = Object("Start_Speedo_Meter_Effect_Manager_Script_Obj").GetComponent<Start_Speedo_Meter_Effect>();
        // The needle first swings back; once it turns forward its speed starts above 100 and keeps
        // growing, and on turning back the speed is reset to 100, with the needle still swinging
        // back 0.5 s later.
        Assert.True(effect.is_Backward);
        while (effect.is_Backward) Do("wait 0.016");
        float speed = effect.Speedo_Meter_Speed;
        Do("wait 0.1");
        Assert.True(effect.Speedo_Meter_Speed > speed && speed > 100f);
        while (!effect.is_Backward) Do("wait 0.016");
        Assert.Equal(100f, effect.Speedo_Meter_Speed);
        Do("wait 0.5");
        Assert.True(effect.is_Backward);
    }

    [Fact]
    public void Effects_bob_spin_and_move()
    {
        var label = Object("Play_Label").transform;
        var cloud = Object("Cloud").transform;
        var wheel = Object("Start_Wheel").transform;
        var plane = Object("Plane").transform;
        float plane_z = plane.position.z;
        Do("wait 1");
        // The label bobs between -0.2 and 0.2 at twice the time rate, the cloud swings 1 to either
        // side of x 105 at height 4, the wheel turns 10 degrees a second and the plane moves 0.5 a
        // second.
        Assert.Equal(Mathf.PingPong(Time.time * 2f, 0.4f) - 0.2f, label.localPosition.y, 3);
        Assert.Equal(100f + 5f + Mathf.PingPong(Time.time, 2f) - 1f, cloud.position.x, 3);
        Assert.Equal(4f, cloud.position.y, 3);
        Assert.Equal(10f, wheel.eulerAngles.z, 0);
        Assert.Equal(0.5f, plane.position.z - plane_z, 1);
        // Reversed, the wheel turns back 5 degrees in 0.5 s; the turntable does the same about y,
        // so 2 s back from 10 gives -10, reported as 350.
        wheel.GetComponent<PingPongRotation>().Forward = false;
        Do("wait 0.5");
        Assert.Equal(5f, wheel.eulerAngles.z, 0);
        Do("Action_Start_Play_Button", "wait 1");
        var turntable = Object("Turntable").transform;
        Assert.Equal(10f, turntable.eulerAngles.y, 0);
        turntable.GetComponent<YPingPongRotation>().Forward = false;
        Do("wait 2");
        Assert.Equal(350f, turntable.eulerAngles.y, 0);
    }

    [Fact]
    public void Effects_stop_off_screen_and_resume_in_phase()
    {
        var label = Object("Play_Label").transform;
        var cloud = Object("Cloud").transform;
        var cam = Scene.UI_Cam.transform;
        var home = cam.position;
        Do("wait 0.3");
        // Raising the UI camera by 50 takes the label off screen, which switches its bobbing off
        // and freezes both positions; once the camera is back they match the Time.time formulas
        // again, so no phase is lost.
        cam.position = home + new Vector3(0, 50, 0);
        Do("wait 0.016");
        float label_y = label.localPosition.y, cloud_x = cloud.position.x;
        Do("wait 0.7");
        Assert.False(label.GetComponent<Jumping_Effect>().enabled);
        Assert.Equal(label_y, label.localPosition.y);
        Assert.Equal(cloud_x, cloud.position.x);
        cam.position = home;
        Do("wait 0.05");
        Assert.Equal(Mathf.PingPong(Time.time * 2f, 0.4f) - 0.2f, label.localPosition.y, 3);
        Assert.Equal(105f + Mathf.PingPong(Time.time, 2f) - 1f, cloud.position.x, 3);
    }

    [Fact]
    public void The_fps_label_shows_at_the_top_left()
    {
        Do("wait 2");
        // Exactly one GUI label is drawn, at the top left, showing 16.7 ms per frame and 60 fps,
        // and the host's text dump lists it too.
        var (rect, text) = Assert.Single(GUI.Drawn);
        Assert.Equal("16.7 ms (60 fps)", text);
        Assert.Equal((0f, 0f), (rect.x, rect.y));
        Assert.Contains("GUI: 16.7 ms (60 fps)", Shown());
    }

    [Fact]
    public void The_lightmap_offset_is_baked_into_uv2_once()
    {
        var road = Scene.Tracks[0].transform.GetChild(0);
        Do("wait 0.5");
        // The baking component is gone and lightmapScaleOffset is back to 1, 1, 0, 0, so the
        // offset lives only in uv2 and cannot be applied a second time.
        Assert.Null(road.GetComponent<LightMapUV>());
        Assert.Equal(new Vector4(1, 1, 0, 0), road.GetComponent<Renderer>().lightmapScaleOffset);
        var uv = road.GetComponent<MeshFilter>().mesh.uv2;
        Assert.Equal((0.25f, 0.125f), (uv[0].x, uv[0].y));
        Assert.Equal((0.75f, 0.625f), (uv[3].x, uv[3].y));
    }

    [Fact]
    public void The_scroll_handle_drags_and_wheels_within_its_range_moving_the_content()
    {
        Do("Action_Achievement_Button", "wait 0.1");
        var handle = Object("Scroll_Handle").transform;
        var content = Object("Achievements_List").transform;
        // The handle runs from 3.99 down to -3.99 and the content moves 3 times as far the other
        // way: dragging to the middle puts both at 0, and dragging past the bottom stops at -3.99.
        Assert.Equal(3.99f, handle.position.y, 2);
        Do("mouse down 400 431", "wait 0.05", "mouse move 400 240", "wait 0.05");
        Assert.Equal(0f, handle.position.y, 1);
        Assert.Equal(-handle.position.y * 3f, content.position.y, 3);
        Do("mouse move 400 0", "wait 0.05");
        Assert.Equal(-3.99f, handle.position.y, 2);
        // The wheel is ignored while the handle is held; after release a wheel step of 1.5 lifts
        // the handle from -3.99 to -2.49, and with the pointer at x 1000 the wheel does nothing.
        Do("wheel 1", "wait 0.05");
        Assert.Equal(-3.99f, handle.position.y, 2);
        Do("mouse up 400 0", "wait 0.05", "wheel 1.5", "wait 0.05");
        Assert.Equal(-2.49f, handle.position.y, 2);
        Assert.Equal(2.49f * 3f, content.position.y, 2);
        Do("mouse move 1000 240", "wheel 1", "wait 0.05");
        Assert.Equal(-2.49f, handle.position.y, 2);
    }

    [Fact]
    public void Ad_settings_are_a_fresh_copy_of_the_defaults()
    {
        // GetInstance returns a new copy on each call, so a change made to one copy does not reach
        // the next.
        var first = AdMobSettings.GetInstance();
        first.Android_BannerID = "changed";
        var second = AdMobSettings.GetInstance();
        Assert.NotSame(first, second);
        Assert.Equal("ca-app-pub-0000000000000000/0000000002", second.Android_BannerID);
        Assert.Equal("ca-app-pub-0000000000000000/0000000003", second.Android_IntertitialID);
    }
}
