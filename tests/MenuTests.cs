/*
 * Drives the home, car selection, shop, options and language menus through the named button
 * actions that Do forwards to the host. It checks both what each screen shows and what PlayerPrefs
 * keeps. Screen_ID_Manager.Active_Screen_Id tells the screens apart: 0 is home, 1 car selection, 2
 * options, 3 scores, 6 achievements, 7 the shop and 8 the race. Each test that needs a stored
 * value first Seeds it and then calls Restart, so the game reads the value at startup as a fresh
 * launch would.
 */
using System.Linq;
using CALBEVIK;
using CALBEVIK.Ads;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void The_game_starts_on_the_home_screen_with_its_music_and_services()
    {
        // The needle rotation is read before any frame runs, so the later comparison shows that
        // the home screen animation has moved it.
        var needle = Object("Start_Speedo_Meter_Arrow_Empty").transform;
        float needle_before = needle.rotation.z;
        Do("wait 1.2");
        Assert.Equal(0, Screen_ID_Manager.Active_Screen_Id);
        Assert.True(Scene.Screens[0].activeSelf);
        Assert.All(Scene.Screens.Skip(1), s => Assert.False(s.activeSelf));
        var music = Sound_Manager_Script.Instance.Game_AudioSource[0];
        Assert.True(music.isPlaying && music.loop);
        Assert.Equal("Menu_Music", music.clip.name);
        Assert.Equal("Title_English", Get<Renderer>("Main_Screen_Title").material.mainTexture.name);
        Assert.NotEqual(needle_before, needle.rotation.z);
        Assert.True(Get<Renderer>("Start_Car_Light").enabled);
        // The start car light is on at 1.2 s and off 0.4 s later, so it blinks rather than staying
        // lit.
        Do("wait 0.4");
        Assert.False(Get<Renderer>("Start_Car_Light").enabled);
        Assert.True(AISExitPopupInteraction.HomeViewShowing);
        Assert.Same(Get<Renderer>("AIS_More_Button"), MoreButtonManager.instance.MoreButton);
        Assert.Contains("Hurry Up!!: We have a crazy bonus today, come and join us now", AndroidNotificationManager.instance.Scheduled);
    }

    [Fact]
    public void The_wallet_shows_on_the_car_selection_coin_label_from_the_start()
    {
        // The seeded wallet reaches the label only because Restart makes the game read PlayerPrefs
        // again at startup; the car selection screen is never opened.
        Seed("Avail_Coin", 1234);
        Restart();
        Assert.Equal("1234", Get<TextMesh>("Car_Selection_Coins").text);
    }

    [Fact]
    public void Each_menu_button_leads_to_its_screen_and_back_home()
    {
        // Each screen sits at its own x position and the UI camera is moved onto it, so the camera
        // x is compared with the x of the screen's root object.
        var ui_cam = Scene.UI_Cam.transform;
        (string open, string back, int screen)[] menus =
        {
            ("Action_Start_Option_Button", "Action_Option_Back_Button", 2),
            ("Action_Score_Button", "Action_Score_Back_Button", 3),
            ("Action_Achievement_Button", "Action_Achievements_Back_Button", 6),
            ("Action_Start_Play_Button", "Action_Car_Selection_Back_Button", 1),
        };
        foreach (var (open, back, screen) in menus)
        {
            Do(open);
            Assert.Equal(screen, Screen_ID_Manager.Active_Screen_Id);
            Assert.True(Scene.Screens[screen].activeSelf);
            Assert.Equal(Scene.Screens[screen].transform.position.x, ui_cam.position.x);
            Do(back);
            Assert.Equal(0, Screen_ID_Manager.Active_Screen_Id);
            Assert.Equal(Scene.Screens[0].transform.position.x, ui_cam.position.x);
        }
        // The shop opened from car selection returns to car selection (id 1), not to home.
        Do("Action_Start_Play_Button", "Action_Car_Selection_Coin_Button");
        Assert.Equal(7, Screen_ID_Manager.Active_Screen_Id);
        Do("Action_Shop_Back_Button");
        Assert.Equal(1, Screen_ID_Manager.Active_Screen_Id);
        Do("Action_Car_Selection_Back_Button", "Action_Bug_Button");
        Assert.True(Object("Bug_Reporter_Screen").activeInHierarchy);
        // The rating and more buttons open pages outside the game; the test sees them only as the
        // Application.OpenURL lines written to the captured console output.
        Do("Action_Bug_Reporter_Close_Button", "Action_Rating_Button", "Action_More_Button");
        Assert.False(Object("Bug_Reporter_Screen").activeSelf);
        Assert.Contains("Application.OpenURL: https://www.google.co.in/", Output.ToString());
        Assert.Contains("Application.OpenURL: http://www.moregames.example/", Output.ToString());
    }

    [Fact]
    public void Escape_does_what_each_screen_says()
    {
        // Escape on the home screen opens the exit popup instead of changing screen; on options,
        // scores and car selection it goes straight home, and in the shop it steps back to car
        // selection.
        Do("tap Escape");
        Assert.True(Object("Exit_Popup").activeInHierarchy);
        foreach (var open in new[] { "Action_Start_Play_Button", "Action_Start_Option_Button", "Action_Score_Button" })
        {
            Do(open, "tap Escape");
            Assert.Equal(0, Screen_ID_Manager.Active_Screen_Id);
        }
        Do("Action_Start_Play_Button", "Action_Car_Selection_Coin_Button", "tap Escape");
        Assert.Equal(1, Screen_ID_Manager.Active_Screen_Id);
        // Right after Escape on the paused race the id is still 4, and about 0.3 s later the race
        // screen id 8 is back.
        Do("Action_Game_Play_Button", "wait 3.5", "Action_Race_Pause_Button", "tap Escape");
        Assert.Equal(4, Screen_ID_Manager.Active_Screen_Id);
        Do("wait 0.3");
        Assert.Equal(8, Screen_ID_Manager.Active_Screen_Id);
        // Steering left for 6 s ends the race, and Escape on the screen that follows returns home.
        Do("press LeftArrow", "wait 6", "tap Escape");
        Assert.Equal(0, Screen_ID_Manager.Active_Screen_Id);
    }

    [Fact]
    public void Play_opens_the_cars_tab_with_the_idle_sound_of_the_car_in_view()
    {
        Do("Action_Start_Play_Button");
        Assert.Equal(1, Screen_ID_Manager.Active_Screen_Id);
        // Pressing Play also asks the ad manager for exactly one interstitial.
        Assert.Equal(1, AISAdmanager.Instance.InterstitialsRequested);
        Assert.True(Object("Car_Menu_Empty").activeSelf);
        Assert.False(Object("Items_Menu_Empty").activeSelf);
        // The idle sound follows the car in view: after one Next press the music source loops the
        // second car's idle clip.
        Do("Action_Car_Selection_Next_Button");
        var idle = Sound_Manager_Script.Instance.Game_AudioSource[0];
        Assert.Equal("Idle_Car_2", idle.clip.name);
        Assert.True(idle.isPlaying && idle.loop);
    }

    [Fact]
    public void The_arrows_walk_the_five_cars_and_stop_at_the_ends()
    {
        Do("Action_Start_Play_Button", "Action_Car_Selection_Next_Button", "Action_Car_Selection_Next_Button");
        // With the third car in view, two of its three life bars and one of its three deceleration
        // bars are lit.
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(1, 3).Select(i => Get<Renderer>("Life_Red_Line_" + i).enabled));
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(1, 3).Select(i => Get<Renderer>("Deceleration_Blue_Line_" + i).enabled));
        // Four more Next presses from index 2 would reach 6, but the index stops at 4, the fifth
        // car, and the Next arrow is dimmed to alpha 0.4 with its collider off.
        for (int i = 0; i < 4; i++) Do("Action_Car_Selection_Next_Button");
        Assert.Equal(4, UI_Manager.selected_car_number);
        Assert.True(Object("Car_Name_5").activeSelf);
        Assert.False(Object("Car_Name_4").activeSelf);
        Assert.Equal(0.4f, Get<Renderer>("Next_Arrow").material.color.a);
        Assert.False(Get<Collider>("Next_Button").enabled);
        // Six Previous presses from 4 stop at 0 in the same way, and reaching the first car turns
        // the Next collider back on.
        for (int i = 0; i < 6; i++) Do("Action_Car_Selection_Previous_Button");
        Assert.Equal(0, UI_Manager.selected_car_number);
        Assert.True(Object("Car_Model_1").activeSelf);
        Assert.Equal(0.4f, Get<Renderer>("Previous_Arrow").material.color.a);
        Assert.False(Get<Collider>("Previous_Button").enabled);
        Assert.True(Get<Collider>("Next_Button").enabled);
    }

    [Fact]
    public void A_car_is_bought_once_with_enough_coins_and_stays_owned()
    {
        // With 1200 coins, selecting the first car costs nothing and buying the second leaves 200,
        // so the second car costs 1000.
        Seed("Avail_Coin", 1200);
        Restart();
        Do("Action_Start_Play_Button", "Action_Car_Selection_Button");
        Assert.True(Object("Car_Selection_Icon").activeSelf);
        Do("Action_Car_Selection_Next_Button", "Action_Car_Selection_Button");
        Assert.Equal(200, Score_Manager.Instance.Total_Coin());
        Assert.Equal("200", Get<TextMesh>("Car_Selection_Coins").text);
        Assert.Equal(1, PlayerPrefs.GetInt("Purchased_Car_Prefs_1"));
        Assert.Equal(1, UI_Manager.car_number_final);
        Assert.True(Scene.Cars[1].gameObject.activeSelf);
        Assert.False(Scene.Cars[0].gameObject.activeSelf);
        // After a restart the stored purchase flag makes selecting the second car free: the wallet
        // stays 200 and no alert opens.
        Restart();
        Do("Action_Start_Play_Button", "Action_Car_Selection_Next_Button", "Action_Car_Selection_Button");
        Assert.Equal(1, UI_Manager.car_number_final);
        Assert.Equal(200, Score_Manager.Instance.Total_Coin());
        Assert.False(Object("Alert_Screen").activeSelf);
    }

    [Fact]
    public void A_car_short_of_its_price_opens_the_alert()
    {
        // 2499 coins fall short of the third car's price, so the alert opens and the wallet, the
        // chosen car and the purchase flag are all left as they were.
        Seed("Avail_Coin", 2499);
        Restart();
        Do("Action_Start_Play_Button", "Action_Car_Selection_Next_Button", "Action_Car_Selection_Next_Button", "Action_Car_Selection_Button");
        Assert.True(Object("Alert_Screen").activeInHierarchy);
        Assert.Equal(2499, Score_Manager.Instance.Total_Coin());
        Assert.Equal(0, UI_Manager.car_number_final);
        Assert.Equal(0, PlayerPrefs.GetInt("Purchased_Car_Prefs_2"));
        // After declining the alert, Play still starts with the chosen car and stores
        // Car_Life_Prefs as 1.
        Do("Action_Get_More_No_Button", "Action_Game_Play_Button");
        Assert.Equal(1, PlayerPrefs.GetInt("Car_Life_Prefs"));
    }

    [Fact]
    public void Items_are_bought_with_coins_and_their_counts_kept()
    {
        // 2800 coins buy one of each item and leave 50, so the three cost 2750 together; the
        // seeded fog count of 2 shows when the shop opens and rises to 3.
        Seed("Avail_Coin", 2800);
        Seed("Fog_Counter_Prefs", 2);
        Restart();
        Do("Action_Start_Shop_Button");
        Assert.Equal("2", Get<TextMesh>("Fog_Counter_Text").text);
        Do("Action_Item_1_Buy_Button", "Action_Item_2_Buy_Button", "Action_Item_3_Buy_Button");
        Assert.Equal(new[] { 3, 1, 1 }, new[] { "Fog", "Protect", "Repair" }.Select(i => PlayerPrefs.GetInt(i + "_Counter_Prefs")));
        Assert.Equal("1", Get<TextMesh>("Repair_Counter_Text").text);
        Assert.Equal(50, Score_Manager.Instance.Total_Coin());
        // With 50 coins a further fog purchase opens the alert and leaves the fog count at 3.
        Do("Action_Item_1_Buy_Button");
        Assert.True(Object("Alert_Screen").activeInHierarchy);
        Assert.Equal(3, PlayerPrefs.GetInt("Fog_Counter_Prefs"));
        Do("Action_Get_More_No_Button");
        Assert.False(Object("Alert_Screen").activeSelf);
        // Accepting the alert closes it and leaves the player on the shop screen, id 7.
        Do("Action_Item_2_Buy_Button", "Action_Get_More_Yes_Button");
        Assert.False(Object("Alert_Screen").activeSelf);
        Assert.Equal(7, Screen_ID_Manager.Active_Screen_Id);
    }

    [Fact]
    public void Options_change_and_come_back_at_the_next_start_without_a_click()
    {
        // After these presses music and sound are off, the accelerometer intensity is 30 and the
        // left-hand layout is chosen.
        Do("Action_Start_Option_Button", "Action_Music_Button", "Action_Sound_Button", "Action_Pro_Button", "Action_Left_Hand_Button");
        Assert.False(Sound_Manager_Script.Instance.Game_AudioSource[0].isPlaying);
        Assert.True(Object("Sound_Off_Text_Pause").activeSelf);
        Assert.Equal(30, Speed_Manager_Script.Accelerometer_intensity);
        // The fog button's x in the left-hand layout is kept, to compare with where the pause
        // button lands after the restart.
        float left_x = Object("Race_Fog_Button").transform.position.x;
        // The restart reloads every option from PlayerPrefs: both volumes are 0, the off labels
        // show, and with sound off no engine clip is loaded on the car source.
        Restart();
        Assert.False(UI_Manager.isMusic_Status);
        Assert.Equal(0f, Sound_Manager_Script.Instance.Game_AudioSource[0].volume);
        Assert.False(UI_Manager.isSound_Status);
        Assert.Equal(0f, Sound_Manager_Script.Instance.Break_AudioSource.volume);
        Assert.True(Object("Sound_Off_Text").activeSelf);
        Assert.True(Get<Renderer>("Pro_Renderer").enabled);
        Assert.Equal(30, Speed_Manager_Script.Accelerometer_intensity);
        Assert.Equal(left_x, Object("Race_Pause_Button").transform.position.x, 3);
        Assert.True(left_x > 0);
        Assert.Null(Sound_Manager_Script.Instance.Game_AudioSource[1].clip);
        // Restore defaults turns every option back on, returns the intensity to 26, moves the
        // pause button to negative x and restarts the music.
        Do("Action_Start_Option_Button", "Action_Option_Restore_Default_Button");
        Assert.True(UI_Manager.isMusic_Status && UI_Manager.isSound_Status && UI_Manager.isNovice_Status && UI_Manager.isRight_Hand_Status);
        Assert.Equal(26, Speed_Manager_Script.Accelerometer_intensity);
        Assert.True(Object("Race_Pause_Button").transform.position.x < 0);
        Assert.True(Sound_Manager_Script.Instance.Game_AudioSource[0].isPlaying);
        Restart();
        Assert.Equal(1, Sound_Manager_Script.Instance.Game_AudioSource[0].volume);
        Assert.True(Object("Sound_On_Text").activeSelf);
    }

    [Fact]
    public void Choosing_a_language_changes_the_title()
    {
        Assert.False(Scene.Language_Menu.activeSelf);
        // MutliLangauge opens the language menu, which is hidden at start.
        Do("MutliLangauge");
        Assert.True(Scene.Language_Menu.activeInHierarchy);
        Do("Action_Language_Button German");
        Assert.False(Scene.Language_Menu.activeSelf);
        Assert.Equal("Title_German", Get<Renderer>("Main_Screen_Title").material.mainTexture.name);
        // Choosing a language closes the menu, so a second choice made without reopening it leaves
        // the German title in place.
        Do("Action_Language_Button Spanish");
        Assert.Equal("Title_German", Get<Renderer>("Main_Screen_Title").material.mainTexture.name);
    }
}
