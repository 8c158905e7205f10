/*
 * Drives a race through the GameTest base class with Do commands and checks how traffic moves,
 * scores and respawns. Positions are measured against Player_Z, which sits 10 units behind the
 * followed car transform. Most tests move cars by hand, for example far behind and then ahead, to
 * force a pass or a respawn within a single Frame. Lane-change tests raise
 * Score_Manager.final_score above 2000, and a 2500 score is enough to allow a lane change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests : GameTest
{
    /// <summary>
    /// These are the x positions a respawned traffic car must land on.
    /// </summary>
    static readonly float[] Lanes = { -4, -2, 2, 4 };
    float Player_Z => Scene.Car_To_Be_Follow.position.z - 10;

    // Only AI_Manager's traffic scores in these tests.
    void Without_Lower_Road() => Object("Lower_Road_Traffic").SetActive(false);

    /// <summary>
    /// This advances about one frame at 60 fps.
    /// </summary>
    void Frame() => Do("wait 0.016");

    [Fact]
    public void Traffic_keeps_seven_tenths_of_the_speed_and_a_passed_car_scores_once_and_respawns()
    {
        Without_Lower_Road();
        StartRace();
        Do("press UpArrow", "wait 1");
        var car = Scene.AI_Cars[0];
        float car_z = car.position.z, follow_z = Scene.Car_To_Be_Follow.position.z;
        Do("wait 1");
        // Over the same second, the traffic car covers 0.7 of the followed car's distance, checked
        // to two decimal places.
        Assert.Equal(0.7f, (car.position.z - car_z) / (Scene.Car_To_Be_Follow.position.z - follow_z), 2);
        while (Score_Manager.final_score == 0) Frame();
        Assert.Equal(10, Score_Manager.final_score);
        // By the time it scores, the car is already more than 2 units behind the player.
        Assert.True(car.position.z < Player_Z - 2);
        var ten = Assert.Single(GameObject.FindGameObjectsWithTag("Ten"));
        Assert.Equal("+10", ten.GetComponent<TextMesh>().text);
        Do("wait 0.6");
        // After 0.6 s the "+10" label has reached the target position, and no Ten-tagged object
        // remains.
        Assert.Equal(Object("Ten_Score_Target").transform.position, ten.transform.position);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ten"));
        while (car.position.z < Player_Z) Frame();
        // The first car respawns 590 to 700 units ahead.
        Assert.InRange(car.position.z - Player_Z, 590, 700);
        Assert.Contains(car.position.x, Lanes);
        // The score staying at 10 shows that the pass scored only once.
        Assert.Equal(10, Score_Manager.final_score);
    }

    [Fact]
    public void Each_traffic_car_respawns_in_its_own_band()
    {
        (int min, int max)[] bands = { (600, 700), (100, 180), (220, 250), (290, 320), (360, 390), (430, 460), (510, 530) };
        StartRace();
        for (int i = 0; i < 7; i++)
        {
            // Only car i is active, so no other car can affect where it respawns.
            foreach (var other in Scene.AI_Cars) other.gameObject.SetActive(other == Scene.AI_Cars[i]);
            var car = Scene.AI_Cars[i];
            car.position = new Vector3(-2, 1.25f, Player_Z + 20);
            Frame();
            car.position = new Vector3(-2, 1.25f, Player_Z - 30);
            Frame();
            // A min of minus 1 allows for float error. For example, car 2 must land 219 to 250
            // units ahead.
            Assert.InRange(car.position.z - Player_Z, bands[i].min - 1, bands[i].max);
            Assert.Contains(car.position.x, Lanes);
        }
    }

    [Fact]
    public void A_car_with_traffic_right_ahead_in_its_lane_stays_where_it_is()
    {
        Without_Lower_Road();
        StartRace();
        // Only the first two cars stay active.
        foreach (var other in Scene.AI_Cars.Skip(2)) other.gameObject.SetActive(false);
        var (car, ahead) = (Scene.AI_Cars[0], Scene.AI_Cars[1]);
        car.position = new Vector3(-4, 1.25f, Player_Z + 20);
        ahead.position = new Vector3(-4, 1.25f, Player_Z + 40);
        Frame();
        car.position = new Vector3(-4, 1.25f, Player_Z - 30);
        // The second car now sits 10 units ahead in the same -4 lane.
        ahead.position = new Vector3(-4, 1.25f, Player_Z + 10);
        Frame();
        Assert.True(car.position.z < Player_Z);
    }

    [Fact]
    public void Traffic_changes_lane_with_its_indicator_only_above_2000()
    {
        Without_Lower_Road();
        StartRace();
        foreach (var other in Scene.AI_Cars.Skip(1)) other.gameObject.SetActive(false);
        var car = Scene.AI_Cars[0];
        var indicator = car.Find_Particle("Right_Indicator");
        // Forces a pass and then puts the car back 20 ahead in the -2 lane. It then reports
        // whether the right indicator is playing 1.1 s later.
        bool Shown_Again_Turns()
        {
            car.position = new Vector3(-2, 1.25f, Player_Z - 30);
            Frame();
            car.position = new Vector3(-2, 1.25f, Player_Z + 20);
            Do("wait 1.1");
            return indicator.isPlaying;
        }
        // At the starting score, twelve tries never light the indicator.
        Assert.DoesNotContain(Enumerable.Range(0, 12), _ => Shown_Again_Turns());
        Score_Manager.final_score = 2500;
        int tries = 0;
        while (!Shown_Again_Turns()) Assert.True(++tries < 60);
        // While indicating, the car is turned 3 degrees.
        Assert.Equal(3f, car.localEulerAngles.y, 1);
        Do("wait 0.3");
        Assert.True(car.position.x > -2);
        Do("wait 1.5");
        Assert.False(indicator.isPlaying);
        Assert.Equal(0f, car.localEulerAngles.y, 1);
    }

    [Fact]
    public void A_pending_lane_change_is_called_off_when_traffic_comes_alongside()
    {
        Without_Lower_Road();
        StartRace();
        foreach (var other in Scene.AI_Cars.Skip(2)) other.gameObject.SetActive(false);
        var (car, alongside) = (Scene.AI_Cars[0], Scene.AI_Cars[1]);
        var indicator = car.Find_Particle("Right_Indicator");
        Score_Manager.final_score = 2500;
        for (int i = 0; i < 16; i++)
        {
            car.position = new Vector3(-2, 1.25f, Player_Z - 30);
            alongside.position = new Vector3(4, 1.25f, Player_Z + 30);
            Frame();
            car.position = new Vector3(-2, 1.25f, Player_Z + 20);
            Frame();
            // Sits level with the car at x -0.6, on its right between the -2 and 2 lanes.
            alongside.position = new Vector3(-0.6f, 1.25f, car.position.z);
            Do("wait 1.1");
            Assert.False(indicator.isPlaying);
        }
    }

    [Fact]
    public void The_lower_road_moves_at_its_own_speed_and_its_passed_cars_jump_ahead()
    {
        StartRace();
        var car = Scene.Lower_Road_Cars[0];
        float z = car.position.z;
        Do("wait 1");
        // The lower road moves 10 units per second.
        Assert.Equal(10f, car.position.z - z, 1);
        Assert.Equal(0, Score_Manager.final_score);
        z = car.position.z;
        // Player_Z becomes z + 7, so the car is now passed.
        Scene.Car_To_Be_Follow.position = new Vector3(0, 0, z + 17);
        Frame();
        Assert.InRange(car.position.z - z, 30, 50);
        // Lower road lanes lie closer together than the main Lanes.
        Assert.Contains(car.position.x, new[] { -1.5f, -0.5f, 0.5f, 1.5f });
        Assert.Equal(10, Score_Manager.final_score);
        Assert.Single(GameObject.FindGameObjectsWithTag("Ten"));
    }
}

static class TransformExtensions
{
    /// <summary>
    /// Takes the first direct child whose name matches exactly; First throws if no child matches.
    /// </summary>
    public static ParticleSystem Find_Particle(this Transform t, string name) =>
        Enumerable.Range(0, t.childCount).Select(t.GetChild).First(c => c.name == name).GetComponent<ParticleSystem>();
}
