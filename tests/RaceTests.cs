/*
 * Tests the race itself. Each test reaches the end of the countdown, then drives with keys, the
 * mouse or a tilt through Do, and checks speed, steering, audio, fog and track pieces.
 * Place_Player moves the followed target straight to a chosen distance along z, so events tied to
 * distance are reached in a fraction of a second. Car_Audio is audio source 1, which carries the
 * countdown, engine and button sounds.
 */
using System.Linq;
using CALBEVIK;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    AudioSource Car_Audio => Sound_Manager_Script.Instance.Game_AudioSource[1];
    Speed_Manager_Script Speed => Scene.Speed_Manager_Obj.GetComponent<Speed_Manager_Script>();

    void Place_Player(float z) => Scene.Car_To_Be_Follow.position = new Vector3(0, 0, z);

    [Fact]
    public void Game_play_starts_the_race_after_a_held_countdown()
    {
        Seed("Fog_Counter_Prefs", 2);
        Seed("Protect_Counter_Prefs", 1);
        Restart();
        Do("Action_Start_Play_Button", "Action_Game_Play_Button");
        Assert.Equal(8, Screen_ID_Manager.Active_Screen_Id);
        Assert.True(Scene.Main_Cam.gameObject.activeSelf && Scene.Race_UI_Cam.gameObject.activeSelf);
        Assert.False(Scene.UI_Cam.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, Assert.Single(Scene.Tracks, t => t.activeSelf).transform.position);
        Assert.Equal("2", Get<TextMesh>("Race_Fog_Counter_Text").text);
        Assert.Equal("1", Get<TextMesh>("Race_Protect_Counter_Text").text);
        // The countdown shows 3 at 0.7 s, 2 at 1.7 s and 1 at 2.5 s, and by 3.7 s the race is
        // released.
        Do("wait 0.7");
        Assert.True(Get<Renderer>("Digit_Text_3").enabled);
        Assert.Equal("Countdown", Car_Audio.lastOneShot.name);
        float traffic_z = Scene.AI_Cars[0].position.z;
        // Up is held during the countdown to show that neither the player car nor the traffic
        // moves before it ends.
        Do("press UpArrow", "wait 1");
        Assert.True(Get<Renderer>("Digit_Text_2").enabled);
        Assert.False(InputX.enabled || Track_Manager_Script.isAI_Move);
        Assert.Equal(traffic_z, Scene.AI_Cars[0].position.z);
        Assert.Equal(0f, Scene.Car_To_Be_Follow.position.z);
        Do("wait 0.8");
        Assert.True(Get<Renderer>("Digit_Text_1").enabled);
        Do("wait 1.2");
        Assert.True(InputX.enabled && Track_Manager_Script.isAI_Move);
        Assert.Equal("Engine_Car_1", Car_Audio.clip.name);
        Assert.True(Car_Audio.isPlaying && Car_Audio.loop);
        Do("wait 0.5");
        Assert.True(Scene.Car_To_Be_Follow.position.z > 5);
        Assert.True(Scene.AI_Cars[0].position.z > traffic_z);
    }

    [Fact]
    public void Holding_up_speeds_the_car_and_raises_the_engine_and_letting_go_slows_it()
    {
        StartRace();
        Do("press UpArrow", "wait 0.2");
        Assert.True(Scene.Cars[0].GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Scene.Cars[0].GetChild(1).GetComponent<ParticleSystem>().isPlaying);
        // While accelerating, the camera starts more than 23 behind and closes to 22 at top speed,
        // where the engine pitch reaches 2.
        Assert.True(Cam_Smooth_Follow.distance > 23);
        Do("wait 5.5");
        Assert.Equal(22f, Cam_Smooth_Follow.distance, 1);
        Assert.Equal(2f, Car_Audio.pitch, 2);
        Assert.Equal(Speed.Max_Speed, Speed.Current_Speed, 0);
        // The score label is the distance driven, cut to an integer, plus
        // Score_Manager.final_score.
        Assert.Equal(((int)Scene.Car_To_Be_Follow.position.z + Score_Manager.final_score).ToString(), Get<TextMesh>("Game_Score_Counter_Text").text);
        Do("release UpArrow", "wait 3.5");
        Assert.False(Scene.Cars[0].GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(1f, Car_Audio.pitch, 1);
        Assert.Equal(Speed.Min_Speed, Speed.Current_Speed, 0);
        // Holding the mouse button down at 400, 240 accelerates the car as Up does, with particles
        // and a rising pitch.
        Do("mouse down 400 240", "wait 1");
        Assert.True(Scene.Cars[0].GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Speed.Current_Speed > Speed.Min_Speed + 1);
        Assert.True(Car_Audio.pitch > 1.1f);
    }

    [Fact]
    public void Speed_ups_come_at_doubling_distances_until_past_70()
    {
        StartRace();
        // The places lie just past 500, 1000, 2000, 4000 and 8000: the top speed rises by 8 at
        // each, from 48 to 72, and once it is past 70 the last step adds nothing; the low speed
        // stays 5 under the top.
        float[] expected = { 48, 56, 64, 72, 72 };
        float[] at = { 505, 1005, 2005, 4005, 8005 };
        for (int i = 0; i < at.Length; i++)
        {
            Place_Player(at[i]);
            Do("wait 0.1");
            Assert.Equal(expected[i], Speed.Max_Speed);
            Assert.Equal(expected[i] - 5, Speed.Min_Speed);
        }
    }

    [Fact]
    public void Arrows_and_tilt_steer_and_the_alert_line_shows_off_the_lanes()
    {
        StartRace();
        // Half a second of Left moves the car 2 to 4 units left, still inside the lanes, so the
        // alert line stays hidden.
        Do("press LeftArrow", "wait 0.5", "release LeftArrow");
        float x = Scene.Cars[0].localPosition.x;
        Assert.True(x < -2 && x > -4);
        Assert.False(Object("Alert_Line").activeSelf);
        Do("press RightArrow", "wait 0.5", "release RightArrow");
        Assert.True(Scene.Cars[0].localPosition.x > x + 2);
        Do("tilt -0.3", "wait 0.2");
        // A tilt of -0.3 turns the car to -4.5 degrees of yaw, which eulerAngles reports as 355.5.
        Assert.Equal(360f - 4.5f, Scene.Cars[0].eulerAngles.y, 1);
        Assert.False(Sound_Manager_Script.Instance.Break_AudioSource.isPlaying);
        // A stronger tilt carries the car past x 4, off the lanes, which starts the brake sound
        // and shows the alert line.
        Do("tilt 0.6", "wait 0.5");
        Assert.True(Sound_Manager_Script.Instance.Break_AudioSource.isPlaying);
        Assert.True(Scene.Cars[0].localPosition.x > 4);
        Assert.True(Object("Alert_Line").activeSelf);
    }

    [Fact]
    public void Fog_fades_in_past_3000()
    {
        StartRace();
        Place_Player(2990);
        Do("wait 0.1");
        Assert.False(Object("Fake_Fog").activeSelf);
        // Past 3000 the fog turns on, and 2 s later its alpha is still between 0.05 and 0.15, so
        // it fades in rather than appearing at once.
        Place_Player(3005);
        Do("wait 2");
        Assert.True(Speed_Manager_Script.isFog);
        Assert.True(Object("Fake_Fog").activeSelf);
        Assert.InRange(Get<Renderer>("Fake_Fog").material.color.a, 0.05f, 0.15f);
    }

    [Fact]
    public void Crossing_a_piece_end_moves_another_piece_672_past_it()
    {
        StartRace();
        // Each piece is 672 long: passing 609 into piece n moves a different piece to 672 × (n +
        // 1), and Current_Track_Number becomes the index of the piece just left plus one.
        for (int n = 0; n < 25; n++)
        {
            var current = Scene.Tracks.Single(t => t.activeSelf && t.transform.position.z == 672 * n);
            Place_Player(672 * n + 609);
            Do("wait 0.1");
            var next = Scene.Tracks.Single(t => t.activeSelf && t.transform.position.z == 672 * (n + 1));
            Assert.NotSame(current, next);
            Assert.Equal(System.Array.IndexOf(Scene.Tracks, current) + 1, Track_Manager_Script.Current_Track_Number);
        }
    }

    [Fact]
    public void Menu_and_race_cues_play_on_their_sources()
    {
        var music = Sound_Manager_Script.Instance.Game_AudioSource[0];
        Do("Action_Start_Option_Button");
        Assert.Equal("Button", Car_Audio.clip.name);
        Assert.True(Car_Audio.isPlaying && !Car_Audio.loop);
        Do("Action_Option_Back_Button", "Action_Start_Play_Button");
        Assert.Equal("Idle_Car_1", music.clip.name);
        // Play stops the menu music on source 0 and starts the car source; pausing the race stops
        // it and sets its pitch back to 1.
        Do("wait 1.1", "Action_Game_Play_Button");
        Assert.False(music.isPlaying);
        Assert.True(Car_Audio.isPlaying);
        Do("wait 3.5", "press UpArrow", "wait 1", "Action_Race_Pause_Button");
        Assert.False(Car_Audio.isPlaying);
        Assert.Equal(1f, Car_Audio.pitch);
    }
}
