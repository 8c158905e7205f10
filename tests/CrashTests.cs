/*
 * Tests what follows a crash: lives, game over and the score board, repair, pause, race items and
 * switching cars. Each test seeds PlayerPrefs values, then drives the game through Do with button
 * names, key presses and releases, and waits in seconds. It checks
 * Screen_ID_Manager.Active_Screen_Id, where the asserts use 8 in a race, 4 for pause, 5 for game
 * over, 7 for the shop and 0 for the menu.
 */
using System.Linq;
using CALBEVIK;
using UnityEngine;
using Xunit;

public class CrashTests : GameTest
{
    float Player_Z => Scene.Car_To_Be_Follow.position.z - 10;

    /// <summary>Buys the last car, which has three lives, and starts a race with it.</summary>
    void Race_With_Three_Lives()
    {
        Seed("Avail_Coin", 10000);
        Restart();
        Do("Action_Start_Play_Button");
        // Four presses of Next select the fifth car, read back as Scene.Cars[4]. The 3.5-second
        // wait matches the 0.7 + 2.8 seconds that the replay checks wait after a race begins.
        for (int i = 0; i < 4; i++) Do("Action_Car_Selection_Next_Button");
        Do("Action_Car_Selection_Button", "Action_Game_Play_Button", "wait 3.5");
    }

    /// <summary>
    /// The tests rely on steering left for 1.2 seconds to put the car into the wall, then wait
    /// about 3 to 4 seconds for the outcome.
    /// </summary>
    void Into_The_Wall() => Do("press LeftArrow", "wait 1.2", "release LeftArrow");

    [Fact]
    public void A_crash_costs_a_life_and_the_race_resumes_until_the_last_one()
    {
        Race_With_Three_Lives();
        var car = Scene.Cars[4];
        Assert.Equal(3, PlayerPrefs.GetInt("Car_Life_Prefs"));
        Assert.All(Enumerable.Range(1, 3), i => Assert.True(Get<Renderer>("Life_On_" + i).enabled));
        Do("press LeftArrow");
        while (InputX.enabled) Do("wait 0.016");
        float crashed_at = Time.time;
        Do("release LeftArrow");
        Assert.False(Scene.Speed_Manager_Obj.activeSelf);
        Assert.Equal("Rolling", Sound_Manager_Script.Instance.Game_AudioSource[1].lastOneShot.name);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.NotEqual(Vector3.zero, car.GetComponent<Rigidbody>().addedForce);
        Assert.NotEqual(Vector3.zero, car.GetComponent<Rigidbody>().addedTorque);
        while (PlayerPrefs.GetInt("Car_Life_Prefs") == 3) Do("wait 0.016");
        // The life is taken about 3 seconds after the crash; xUnit rounds both values to one
        // decimal place before comparing them.
        Assert.Equal(3f, Time.time - crashed_at, 1);
        Assert.Equal(2, PlayerPrefs.GetInt("Car_Life_Prefs"));
        Assert.False(Get<Renderer>("Life_On_3").enabled);
        Assert.True(Get<Renderer>("Life_On_2").enabled);
        Assert.Equal(8, Screen_ID_Manager.Active_Screen_Id);
        Assert.True(InputX.enabled && Scene.Speed_Manager_Obj.activeSelf && Scene.Main_Cam.gameObject.activeSelf);
        Assert.False(Scene.UI_Cam.gameObject.activeSelf);
        Assert.Equal(0f, car.localPosition.x, 1);
        // Each AI car i is reset ahead of the player. For i = 2, its z must be 189 to 220 beyond
        // Player_Z, which is the followed point less 10.
        for (int i = 0; i < 7; i++) Assert.InRange(Scene.AI_Cars[i].position.z - Player_Z, 50 + 70 * i - 1, 80 + 70 * i);

        var traffic = Scene.AI_Cars[2];
        // A traffic car placed 3.2 ahead in the player's lane makes the next frames count a
        // collision. That crashes the player and pushes the traffic car about 8 forward within 0.8
        // seconds.
        traffic.position = new Vector3(0, 1.25f, car.position.z + 3.2f);
        Do("wait 0.05");
        Assert.False(InputX.enabled);
        float hit_z = traffic.position.z;
        Do("wait 0.8");
        Assert.Equal(hit_z + 8, traffic.position.z, 0);
        // Waits of 0.05 + 0.8 + 2.3 seconds carry this crash past the same 3-second delay, which
        // takes the second life.
        Do("wait 2.3");
        Assert.Equal(1, PlayerPrefs.GetInt("Car_Life_Prefs"));
        Assert.Equal(8, Screen_ID_Manager.Active_Screen_Id);

        Into_The_Wall();
        // With the last life gone, the race is still on screen 8 after 3 seconds and turns to game
        // over, screen 5, by 4 seconds.
        Do("wait 3");
        Assert.Equal(8, Screen_ID_Manager.Active_Screen_Id);
        Do("wait 1");
        Assert.Equal(5, Screen_ID_Manager.Active_Screen_Id);
        Assert.False(Get<Renderer>("Life_On_1").enabled);
    }

    [Fact]
    public void Game_over_files_the_score_and_replay_or_restart_start_afresh()
    {
        Seed("Avail_Coin", 40);
        Restart();
        foreach (var again in new[] { "Action_Replay_Button", "Action_Restart_Game_Button" })
        {
            // Only the first pass starts a race here. The second pass runs the race that the
            // replay button started at the end of the first pass.
            if (again == "Action_Replay_Button") StartRace();
            Do("press UpArrow", "wait 2", "release UpArrow");
            Into_The_Wall();
            // The wallet is read before game over, so it must grow by exactly the race's
            // coin_counter once screen 5 shows.
            int wallet = Score_Manager.Instance.Total_Coin();
            Do("wait 4");
            Assert.Equal(5, Screen_ID_Manager.Active_Screen_Id);
            Assert.Equal(wallet + Coin_Manager_Script.coin_counter, Score_Manager.Instance.Total_Coin());
            Assert.Equal(Speed_Manager_Script.game_score.ToString(), Get<TextMesh>("Game_Over_Score_Text").text);
            // Accepts the new score as either the first or the second saved entry, since an
            // earlier run's score may sort above it.
            Assert.Equal(Speed_Manager_Script.game_score, PlayerPrefs.GetInt("Score_Value_0") == Speed_Manager_Script.game_score ? Speed_Manager_Script.game_score : PlayerPrefs.GetInt("Score_Value_1"));
            Assert.Equal("Falcon", PlayerPrefs.GetString("Score_Name_0"));
            Do(again);
            Assert.Equal(8, Screen_ID_Manager.Active_Screen_Id);
            Assert.Equal(0, Score_Manager.final_score);
            Assert.Equal(0, Coin_Manager_Script.coin_counter);
            Assert.Equal(0f, Scene.Car_To_Be_Follow.position.z);
            // A fresh start resets the followed point to z 0, puts the car 10 behind it, and moves
            // the third AI car back to the AI_Car_Pos_3 marker.
            Assert.Equal(new Vector3(0, 1.9f, -10), Scene.Cars[0].localPosition);
            Assert.Equal(Object("AI_Car_Pos_3").transform.position, Scene.AI_Cars[2].position);
            Assert.True(Get<Renderer>("Life_On_1").enabled);
            Do("wait 0.7");
            Assert.True(Get<Renderer>("Digit_Text_3").enabled);
            Do("wait 2.8");
        }
        Do("wait 1");
        Into_The_Wall();
        Do("wait 4.1", "Action_Game_Over_Shop_Button");
        Assert.Equal(7, Screen_ID_Manager.Active_Screen_Id);
        Do("Action_Shop_Back_Button", "Action_Car_Selection_Back_Button", "Action_Score_Button");
        // Three races in this test end in game over (before replay, before restart, and the last
        // one), so three Falcon entries fill the board and the fourth row is empty.
        Assert.StartsWith("1. Falcon  ", Get<TextMesh>("Score_Board_Text_1").text);
        Assert.StartsWith("2. Falcon  ", Get<TextMesh>("Score_Board_Text_2").text);
        Assert.StartsWith("3. Falcon  ", Get<TextMesh>("Score_Board_Text_3").text);
        Assert.Equal("", Get<TextMesh>("Score_Board_Text_4").text);
    }

    [Fact]
    public void The_score_board_keeps_the_five_best_first()
    {
        foreach (var (car, score) in new[] { ("Viper", 300), ("Cobra", 900), ("Storm", 100), ("Falcon", 900), ("Phantom", 500), ("Viper", 50), ("Cobra", 700) })
            Score_Manager.AddScore(car, score);
        Do("Action_Score_Button");
        // Ties keep the order they were added in, so Cobra's 900 stays above Falcon's. The two
        // lowest of the seven scores, Storm's 100 and Viper's 50, are dropped.
        Assert.Equal(new[] { "1. Cobra  900", "2. Falcon  900", "3. Cobra  700", "4. Phantom  500", "5. Viper  300" },
            Enumerable.Range(1, 5).Select(i => Get<TextMesh>("Score_Board_Text_" + i).text));
    }

    [Fact]
    public void Repair_takes_its_cost_and_the_race_coins_and_resumes_in_place()
    {
        Seed("Avail_Coin", 300);
        Restart();
        StartRace();
        Do("wait 1");
        Into_The_Wall();
        Do("wait 4");
        int coins = Coin_Manager_Script.coin_counter, wallet = Score_Manager.Instance.Total_Coin();
        float crash_z = Scene.Car_To_Be_Follow.position.z;
        Do("Action_Repair_Button");
        Assert.True(Object("Repair_Continue_Screen").activeInHierarchy);
        Do("Action_Repair_Continue_Yes_Button", "wait 0.25");
        // The wallet was read after game over had added this race's coins. Repair takes the 250
        // cost and those coins back, so 300 plus c coins drops to 50.
        Assert.Equal(wallet - 250 - coins, Score_Manager.Instance.Total_Coin());
        Assert.Equal(8, Screen_ID_Manager.Active_Screen_Id);
        Assert.True(Scene.Car_To_Be_Follow.position.z >= crash_z);
        Assert.Equal(0f, Scene.Cars[0].localPosition.x, 1);
        Assert.True(InputX.enabled && Scene.Speed_Manager_Obj.activeSelf);
        Assert.Equal("Engine_Car_1", Sound_Manager_Script.Instance.Game_AudioSource[1].clip.name);

        Do("wait 1");
        Into_The_Wall();
        // The second repair is refused with what is left after the first one plus this race's
        // coins. The game stays on screen 5 and shows the alert, whose Yes leads to the shop.
        Do("wait 4", "Action_Repair_Button", "Action_Repair_Continue_Yes_Button", "wait 0.25");
        Assert.Equal(5, Screen_ID_Manager.Active_Screen_Id);
        Assert.True(Object("Repair_Alert_Screen").activeInHierarchy);
        Do("Action_Get_Repair_More_Yes_Button");
        Assert.Equal(7, Screen_ID_Manager.Active_Screen_Id);
        Assert.False(Object("Repair_Alert_Screen").activeSelf);
    }

    [Fact]
    public void Pause_stops_the_race_and_keeps_the_traffic_until_it_resumes()
    {
        StartRace();
        Do("press UpArrow", "wait 1", "Action_Race_Pause_Button");
        Assert.True(Race_UI_Manager_Script.isPause);
        Assert.Equal(4, Screen_ID_Manager.Active_Screen_Id);
        Assert.True(Scene.UI_Cam.gameObject.activeSelf);
        Assert.Equal(Object("4_Game_Pause_Screen_Target").transform.position, Scene.UI_Cam.transform.position);
        float z = Scene.Car_To_Be_Follow.position.z;
        var traffic = Scene.AI_Cars.Select(a => a.position).ToArray();
        Do("wait 2");
        Assert.Equal(z, Scene.Car_To_Be_Follow.position.z);
        // Resuming is not instant: screen 4 still shows 0.1 seconds after Resume and screen 8
        // shows by 0.2 seconds. The traffic has not moved during the pause.
        Do("Action_Resume_Button", "wait 0.1");
        Assert.Equal(4, Screen_ID_Manager.Active_Screen_Id);
        Do("wait 0.1");
        Assert.Equal(8, Screen_ID_Manager.Active_Screen_Id);
        Assert.False(Race_UI_Manager_Script.isPause);
        Assert.Equal(traffic, Scene.AI_Cars.Select(a => a.position).ToArray());
        Do("wait 0.5");
        Assert.True(Scene.Car_To_Be_Follow.position.z > z);
        Do("Action_Race_Pause_Button", "Action_Menu_Button");
        Assert.Equal(0, Screen_ID_Manager.Active_Screen_Id);
        Assert.False(Race_UI_Manager_Script.isPause);
    }

    [Fact]
    public void Race_items_are_used_only_while_one_is_stored()
    {
        Seed("Fog_Counter_Prefs", 1);
        Seed("Protect_Counter_Prefs", 1);
        Restart();
        StartRace();
        // At z 3005 a fog stretch is on after half a second; the single stored fog item clears it
        // and the counter reads 0.
        Scene.Car_To_Be_Follow.position = new Vector3(0, 0, 3005);
        Do("wait 0.5");
        Assert.True(Speed_Manager_Script.isFog);
        Do("Action_Race_Fog_Button");
        Assert.Equal(0, PlayerPrefs.GetInt("Fog_Counter_Prefs"));
        Assert.Equal("0", Get<TextMesh>("Race_Fog_Counter_Text").text);
        Assert.False(Speed_Manager_Script.isFog);
        Assert.False(Object("Fake_Fog").activeSelf);
        Scene.Car_To_Be_Follow.position = new Vector3(0, 0, 6505);
        // With no fog item left, the button leaves Fake_Fog on and the counter stays at 0 rather
        // than going below it.
        Do("wait 0.5", "Action_Race_Fog_Button");
        Assert.True(Object("Fake_Fog").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Fog_Counter_Prefs"));

        Do("Action_Race_Protect_Button");
        Assert.True(Race_UI_Manager_Script.isProtectEffect);
        Assert.True(Scene.Cars[0].Find_Particle("Protect_Particle").gameObject.activeSelf);
        Assert.True(Scene.Cars[0].Find_Particle("Protect_Particle").isPlaying);
        Assert.Equal("0", Get<TextMesh>("Race_Protect_Counter_Text").text);
        // A second protect press with none stored leaves the saved counter at 0.
        Do("Action_Race_Protect_Button");
        Assert.Equal(0, PlayerPrefs.GetInt("Protect_Counter_Prefs"));
        Assert.Equal("Button", Sound_Manager_Script.Instance.Race_Btn_Audio_Source.clip.name);
        Assert.True(Sound_Manager_Script.Instance.Race_Btn_Audio_Source.isPlaying);
    }

    [Fact]
    public void Cars_switched_between_races_collect_their_coins_and_are_repaired()
    {
        Seed("Avail_Coin", 1400);
        Restart();
        StartRace();
        Do("wait 1");
        Into_The_Wall();
        Do("wait 4.1", "Action_Game_Over_Menu_Button", "Action_Start_Play_Button", "Action_Car_Selection_Next_Button", "Action_Car_Selection_Button");
        Do("Action_Game_Play_Button", "wait 4.5");
        Assert.True(Coin_Manager_Script.coin_counter > 0);
        // The coin layout survives a car change: the second child of the strip's first group lies
        // 4 ahead of the strip's origin.
        Assert.Equal(Scene.Stright_Coin.position.z, Scene.Stright_Coin.GetChild(0).GetChild(1).position.z - 4);
        Into_The_Wall();
        Do("wait 4.1", "Action_Game_Over_Menu_Button", "Action_Start_Play_Button", "Action_Car_Selection_Previous_Button", "Action_Car_Selection_Button");
        Do("Action_Game_Play_Button", "wait 4.5");
        Into_The_Wall();
        Do("wait 4.1", "Action_Repair_Button", "Action_Repair_Continue_Yes_Button", "wait 0.25");
        Assert.Equal(8, Screen_ID_Manager.Active_Screen_Id);
        Assert.Equal(0f, Scene.Cars[0].localPosition.x, 1);
        // After switching to the second car and back and then repairing, the car is back at x 0
        // and its Rigidbody is kinematic again, though the crash had made it non-kinematic.
        Assert.True(Scene.Cars[0].GetComponent<Rigidbody>().isKinematic);
    }
}
