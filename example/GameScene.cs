/*
 * Builds the whole game world as a tree of GameObjects, then gives each script the objects it
 * reads by assigning its public fields. Build creates the managers and audio, the three cameras,
 * the nine screen roots with their camera targets, and each menu screen's contents. It then adds
 * the race HUD and the play area with player cars, track pieces, coins and traffic. Locals made
 * early, such as the screen targets, counter texts and the shared +10 text, are handed to several
 * scripts later, most of them to the UI_Manager added at the end. The returned GameScene keeps
 * references to the objects a caller may need afterwards.
 */
using System.Linq;
using CALBEVIK;
using UnityEngine;

/// <summary>
/// The game's scene, built in code as the Unity scene would hold it: the nine screens, the play
/// area with its cars, track, coins and traffic, the race HUD, the cameras and the managers, with
/// every field the scripts read wired. Art and sounds are blank placeholders.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Parallel with Car_Prices: slot i names the car whose price is Car_Prices[i]. Both have five
    /// entries, matching the five models, price texts, name texts and player cars built in Build.
    /// </summary>
    public static readonly string[] Car_Names = { "Falcon", "Viper", "Cobra", "Storm", "Phantom" };
    /// <summary>
    /// A price of 0 is printed as "Free" on the selection screen, and any other price as, for
    /// example, "2500 coins". The same array is handed to UI_Manager as car_amount.
    /// </summary>
    public static readonly int[] Car_Prices = { 0, 1000, 2500, 5000, 10000 };
    /// <summary>
    /// Length of one track piece along z. The road is centred at Track_Length / 2 - 36 = 300, so it
    /// spans z -36 to 636. Each piece's trigger collider sits at Track_Length - 72 = 600.
    /// </summary>
    public const float Track_Length = 672f;

    /// <summary>
    /// The index is the screen number used in the names: 0 to 7 are menu screens and 8 is the play
    /// area.
    /// </summary>
    public GameObject[] Screens = new GameObject[9];
    public Camera UI_Cam, Main_Cam, Race_UI_Cam;
    public Transform Car_To_Be_Follow;
    public Transform[] Cars = new Transform[5];
    public GameObject[] Tracks = new GameObject[10];
    public Transform[] AI_Cars = new Transform[7];
    public Transform[] Lower_Road_Cars = new Transform[7];
    public GameObject Race_HUD, Speed_Manager_Obj, Magnet, Language_Menu;
    public Transform Stright_Coin, Curve_Coin;

    /// <summary>
    /// Every object Build makes goes through here. The position is local to the parent. With a null
    /// parent the object is a root, so the position is also its world position. Activity is set
    /// last, after parenting and placement.
    /// </summary>
    static GameObject Obj(string name, Transform parent, Vector3 position, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.localPosition = position;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Adds only a MeshRenderer with no mesh, so the result is something scripts can show, hide or
    /// recolour.
    /// </summary>
    static Renderer Shape(string name, Transform parent, Vector3 position, bool active = true)
    {
        return Obj(name, parent, position, active).AddComponent<MeshRenderer>();
    }

    /// <summary>
    /// The MeshRenderer is added before the TextMesh so that GetComponent&lt;Renderer&gt;() on a
    /// label finds it. Build hides labels through that renderer, and the host reads their
    /// visibility through it.
    /// </summary>
    static TextMesh Text(string name, Transform parent, Vector3 position, string text, bool active = true)
    {
        var g = Obj(name, parent, position, active);
        g.AddComponent<MeshRenderer>();
        var t = g.AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Trigger boxes are used here for coins, the magnet, AI cars and the track-end marker. Solid
    /// boxes are used for the arrow buttons, the scroll handle, player cars and the side walls.
    /// </summary>
    static BoxCollider Box(GameObject g, Vector3 size, bool trigger)
    {
        var b = g.AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }

    static ParticleSystem Particles(string name, Transform parent, bool active = true) =>
        Obj(name, parent, Vector3.zero, active).AddComponent<ParticleSystem>();

    /// <summary>
    /// Cameras are always root objects, so the position is in world space.
    /// </summary>
    static Camera MakeCamera(string name, Vector3 position, bool orthographic, float far, bool active)
    {
        var g = Obj(name, null, position, active);
        var c = g.AddComponent<Camera>();
        c.orthographic = orthographic;
        c.farClipPlane = far;
        return c;
    }

    public static GameScene Build()
    {
        var s = new GameScene();
        // The traffic loop looks this layer name up with LayerMask.NameToLayer, so layer 8 must be
        // named before that loop runs.
        LayerMask.Names[8] = "AI_Layer";
        // The order of this list matches the indices used below: 1 is Button, 2 is Brake and 14 is
        // Coin. The whole array also goes to Sound_Manager_Script as Game_AudioClip.
        var clips = new[] { "Menu_Music", "Button", "Brake", "Idle_Car_1", "Idle_Car_2", "Idle_Car_3", "Idle_Car_4", "Idle_Car_5",
            "Engine_Car_1", "Engine_Car_2", "Engine_Car_3", "Engine_Car_4", "Engine_Car_5", "Rolling", "Coin", "Countdown" }
            .Select(n => new AudioClip(n)).ToArray();

        // Managers.
        var manager = Obj("Game_Manager", null, Vector3.zero);
        manager.AddComponent<Screen_ID_Manager>();
        manager.AddComponent<Android_Notification_Script>();
        var score = manager.AddComponent<Score_Manager>();
        var sound = manager.AddComponent<Sound_Manager_Script>();
        // Each audio source lives on its own child of Game_Manager, named for its role.
        AudioSource Source(string name, AudioClip clip)
        {
            var a = Obj(name, manager.transform, Vector3.zero).AddComponent<AudioSource>();
            a.clip = clip;
            return a;
        }
        // Element 0 is the music source and element 1 the car source. Both start with no clip,
        // unlike the three sources below, which get fixed clips.
        sound.Game_AudioSource = new[] { Source("Music_Audio", null), Source("Car_Audio", null) };
        sound.Game_AudioClip = clips;
        sound.Coin_Audio_Source = Source("Coin_Audio", clips[14]);
        sound.Break_AudioSource = Source("Break_Audio", clips[2]);
        sound.Race_Btn_Audio_Source = Source("Race_Btn_Audio", clips[1]);

        // Cameras: the menu camera moves between the screens' targets; the race cameras show the road and the HUD.
        s.UI_Cam = MakeCamera("UI_Cam", new Vector3(100, 0, -1010), true, 50, true);
        // Both UI_Cam and Main_Cam carry the MainCamera tag, but only UI_Cam is active when the
        // scene starts.
        s.UI_Cam.gameObject.tag = "MainCamera";
        s.UI_Cam.gameObject.AddComponent<FPS>();
        // Main_Cam and Race_UI_Cam start inactive, so the first frames render the menus only.
        s.Main_Cam = MakeCamera("Main_Cam", new Vector3(0, 30, -22), false, 1000, false);
        s.Main_Cam.gameObject.tag = "MainCamera";
        // Sits 10 behind the HUD root at (0, 500, 0), well inside its far plane of 50.
        s.Race_UI_Cam = MakeCamera("Race_UI_Cam", new Vector3(0, 500, -10), true, 50, false);

        // Screens: menus stand side by side in front of the menu camera, the play area at the origin.
        string[] names = { "0_Start_Screen_Empty", "1_Car_Selection_Screen", "2_Option_Screen_Empty", "3_Score_Board_Screen_Empty",
            "4_Game_Pause_Screen_Empty", "5_Game_Over_Screen_Empty", "6_Achievements_Screen_Empty", "7_Shop_Screen_Empty", "8_Main_Play_Area_Screen_Empty" };
        // X positions of screens 0 to 7. Screen 6 (achievements) sits at x 0, and no screen uses
        // 700. Each menu root sits at z -1000 and its target at z -1010, the UI camera's depth. A
        // camera placed on a target therefore sees that screen 10 ahead. UI_Cam starts at (100, 0,
        // -1010), the start screen's target.
        float[] screen_x = { 100, 200, 300, 400, 500, 600, 0, 800 };
        var targets = new Transform[8];
        // The loop covers nine screens but makes only eight targets: the play area root goes to
        // the origin and gets no target.
        for (int i = 0; i < 9; i++)
        {
            s.Screens[i] = Obj(names[i], null, i < 8 ? new Vector3(screen_x[i], 0, -1000) : Vector3.zero);
            // Example: "0_Start_Screen_Empty" loses "Empty" and gains "Target", giving
            // "0_Start_Screen_Target" at (100, 0, -1010).
            if (i < 8) targets[i] = Obj(names[i].Replace("Empty", "") + "Target", null, new Vector3(screen_x[i], 0, -1010)).transform;
        }
        Transform ScreenRoot(int i) => s.Screens[i].transform;

        // Popups appear in front of the menu camera wherever it stands.
        var popups = s.UI_Cam.transform;
        // Popups are children of UI_Cam at local z 5, so they move with the camera to whichever
        // screen it shows. All of them start hidden except Language_Menu.
        var exit_popup = Obj("Exit_Popup", popups, new Vector3(0, 0, 5), false);
        Text("Exit_Text", exit_popup.transform, Vector3.zero, "Exit the game?");
        var bug = Obj("Bug_Reporter_Screen", popups, new Vector3(0, 0, 5), false);
        Text("Bug_Text", bug.transform, Vector3.zero, "Report a bug");
        var alert = Obj("Alert_Screen", popups, new Vector3(0, 0, 5), false);
        Text("Alert_Text", alert.transform, Vector3.zero, "Not enough coins. Get more?");
        var repair_continue = Obj("Repair_Continue_Screen", popups, new Vector3(0, 0, 5), false);
        Text("Repair_Continue_Text", repair_continue.transform, Vector3.zero, "Repair the car and continue?");
        var repair_alert = Obj("Repair_Alert_Screen", popups, new Vector3(0, 0, 5), false);
        Text("Repair_Alert_Text", repair_alert.transform, Vector3.zero, "Not enough coins to repair. Get more?");
        s.Language_Menu = Obj("Language_Menu", popups, new Vector3(0, 0, 5));
        s.Language_Menu.AddComponent<AISMultiLanguageMenu>();
        // One label lists every AISLanguage name, separated by spaces, in declaration order.
        Text("Language_List", s.Language_Menu.transform, Vector3.zero, string.Join(" ", System.Enum.GetNames(typeof(AISLanguage))));

        // 0: home.
        var home = ScreenRoot(0);
        home.gameObject.AddComponent<HomeView>();
        var title = Shape("Main_Screen_Title", home, new Vector3(0, 3, 0));
        var car_light = Shape("Start_Car_Light", home, new Vector3(-3, -2, 0));
        // The speedometer script sits on its own root object, apart from the arrow it is given on
        // the home screen. UI_Manager receives this root later.
        var speedo = Obj("Start_Speedo_Meter_Effect_Manager_Script_Obj", null, Vector3.zero);
        speedo.AddComponent<Start_Speedo_Meter_Effect>().Start_Speedo_Meter_Arrow_Empty = Shape("Start_Speedo_Meter_Arrow_Empty", home, new Vector3(4, -2, 0)).transform;
        Text("Play_Label", home, new Vector3(0, 0, 0), "Play").gameObject.AddComponent<Jumping_Effect>().Height = 0.2f;
        Text("Shop_Label", home, new Vector3(-3, -1, 0), "Shop");
        Text("Options_Label", home, new Vector3(3, -1, 0), "Options");
        Shape("Start_Wheel", home, new Vector3(-5, -3, 0)).gameObject.AddComponent<PingPongRotation>();
        Shape("Cloud", home, new Vector3(5, 4, 1)).gameObject.AddComponent<Move_In_X_Axis>();
        var start_car = Shape("Start_Car", home, new Vector3(-8, -3, 0)).transform;
        // The start car is both the host of the lerp component and its LerpObj. Its target spot is
        // 6 to its right on the same screen.
        var lerp = start_car.gameObject.AddComponent<CameraLerp1>();
        lerp.LerpObj = start_car;
        lerp.TargetLocation = Obj("Start_Car_Spot", home, new Vector3(-2, -3, 0)).transform;
        Shape("Plane", home, new Vector3(-6, 4.5f, 2)).gameObject.AddComponent<Move_In_Z_Axis>().speed = 0.5f;
        var more = Shape("AIS_More_Button", home, new Vector3(6, 3, 0));
        // ForUI is given the button's own renderer.
        more.gameObject.AddComponent<ForUI>().rand = more;
        // A root object at the button's world position: home root (100, 0, -1000) plus local (6,
        // 3, 0) gives (106, 3, -1000). Together with More_Selection_Pos, at world (194, 4, -1000)
        // on screen 1, it gives UI_Manager two positions for this button.
        var more_start = Obj("More_Start_Pos", null, more.transform.position).transform;

        // 1: car selection, with the Cars and Items tabs.
        var selection = ScreenRoot(1);
        var coins_label = Text("Car_Selection_Coins", selection, new Vector3(6, 4, 0), "0");
        var cars_tab = Text("Cars_Text", selection, new Vector3(-2, 4, 0), "Cars");
        var items_tab = Text("Items_Text", selection, new Vector3(2, 4, 0), "Items");
        var more_selection = Obj("More_Selection_Pos", selection, new Vector3(-6, 4, 0)).transform;
        var car_menu = Obj("Car_Menu_Empty", selection, Vector3.zero);
        // Car models hang under the turntable, so its rotation turns whichever model is active.
        var turntable = Obj("Turntable", car_menu.transform, new Vector3(0, 0, 1));
        turntable.AddComponent<YPingPongRotation>();
        var car_models = new GameObject[5];
        var car_price = new GameObject[5];
        var car_name = new TextMesh[5];
        // Only car 0 shows at start: its model and name are active and its price renderer is
        // enabled. The other price objects stay active but with their renderers off, while the
        // other models and names are inactive.
        for (int i = 0; i < 5; i++)
        {
            car_models[i] = Shape("Car_Model_" + (i + 1), turntable.transform, Vector3.zero, i == 0).gameObject;
            // For example, i = 0 gives "Free" and i = 3 gives "5000 coins".
            car_price[i] = Text("Car_Price_" + (i + 1), car_menu.transform, new Vector3(0, -2, 0), Car_Prices[i] == 0 ? "Free" : Car_Prices[i] + " coins").gameObject;
            car_price[i].GetComponent<Renderer>().enabled = i == 0;
            car_name[i] = Text("Car_Name_" + (i + 1), car_menu.transform, new Vector3(0, 2, 0), Car_Names[i], i == 0);
        }
        // Builds three bar segments per stat at x 4, 4.5 and 5, with only the first enabled.
        // UI_Manager receives them as GameObjects.
        Renderer[] Bars(string name, float y) => Enumerable.Range(0, 3).Select(i =>
        {
            var r = Shape(name + "_" + (i + 1), car_menu.transform, new Vector3(4 + i * 0.5f, y, 0));
            r.enabled = i == 0;
            return r;
        }).ToArray();
        var life_bars = Bars("Life_Red_Line", 1);
        var acceleration_bars = Bars("Acceleration_Blue_Line", 0);
        var deceleration_bars = Bars("Deceleration_Blue_Line", -1);
        var previous_button = Obj("Previous_Button", car_menu.transform, new Vector3(-5, 0, 0));
        // The previous button starts with its collider disabled and its arrow at alpha 0.4, while
        // the next button's collider is on. This matches the first car being the one shown.
        Box(previous_button, Vector3.one, false).enabled = false;
        var previous_arrow = Shape("Previous_Arrow", previous_button.transform, Vector3.zero);
        previous_arrow.material.color = new Color(1, 1, 1, 0.4f);
        var next_button = Obj("Next_Button", car_menu.transform, new Vector3(5, 0, 0));
        Box(next_button, Vector3.one, false);
        var next_arrow = Shape("Next_Arrow", next_button.transform, Vector3.zero);
        var tick = Shape("Car_Selection_Icon", car_menu.transform, new Vector3(1, 2, 0), false).gameObject;
        var select_button = Text("Car_Selection_Button", car_menu.transform, new Vector3(0, -3, 0), "Select").gameObject;
        var play_button = Text("Game_Play_Button", car_menu.transform, new Vector3(4, -3, 0), "Game Play").transform;
        // The Items content starts inactive, so the Cars content is what screen 1 first shows. All
        // three item counters start at "0".
        var items_menu = Obj("Items_Menu_Empty", selection, Vector3.zero, false);
        Text("Fog_Item", items_menu.transform, new Vector3(-4, 1, 0), "Fog 100");
        Text("Protect_Item", items_menu.transform, new Vector3(0, 1, 0), "Protect 150");
        Text("Repair_Item", items_menu.transform, new Vector3(4, 1, 0), "Repair 2500");
        var fog_count = Text("Fog_Counter_Text", items_menu.transform, new Vector3(-4, 0, 0), "0");
        var protect_count = Text("Protect_Counter_Text", items_menu.transform, new Vector3(0, 0, 0), "0");
        var repair_count = Text("Repair_Counter_Text", items_menu.transform, new Vector3(4, 0, 0), "0");

        // 2: options. 4: pause, with its own sound switch.
        var options = ScreenRoot(2);
        // Each On/Off text pair shares one position, with only the On text active. UI_Manager
        // receives both texts, the renderer object beside them and the four on/off textures.
        var music_renderer = Shape("Music_Renderer", options, new Vector3(-3, 2, 0)).gameObject;
        var music_on = Text("Music_On_Text", options, new Vector3(0, 2, 0), "Music On");
        var music_off = Text("Music_Off_Text", options, new Vector3(0, 2, 0), "Music Off", false);
        var sound_renderer = Shape("Sound_Renderer", options, new Vector3(-3, 1, 0)).gameObject;
        var sound_on = Text("Sound_On_Text", options, new Vector3(0, 1, 0), "Sound On");
        var sound_off = Text("Sound_Off_Text", options, new Vector3(0, 1, 0), "Sound Off", false);
        var novice = Text("Novice_Renderer", options, new Vector3(-2, 0, 0), "Novice").gameObject;
        var pro = Text("Pro_Renderer", options, new Vector3(2, 0, 0), "Pro").gameObject;
        // Novice starts with its renderer on and Pro with its renderer off. Both hand options
        // start on.
        pro.GetComponent<Renderer>().enabled = false;
        var left_hand = Text("Left_Hand_Renderer", options, new Vector3(-2, -1, 0), "Left Hand").gameObject;
        var right_hand = Text("Right_Hand_Renderer", options, new Vector3(2, -1, 0), "Right Hand").gameObject;
        var pause = ScreenRoot(4);
        Text("Pause_Title", pause, new Vector3(0, 3, 0), "Paused");
        // The pause screen repeats the sound switch with its own objects, passed to UI_Manager as
        // the _Pause fields.
        var sound_renderer_pause = Shape("Sound_Renderer_Pause", pause, new Vector3(-3, 1, 0)).gameObject;
        var sound_on_pause = Text("Sound_On_Text_Pause", pause, new Vector3(0, 1, 0), "Sound On");
        var sound_off_pause = Text("Sound_Off_Text_Pause", pause, new Vector3(0, 1, 0), "Sound Off", false);

        // 3: score board. 5: game over. 6: achievements with a scroll bar. 7: coin shop.
        score.Score_Board_Text = Enumerable.Range(0, 5).Select(i => Text("Score_Board_Text_" + (i + 1), ScreenRoot(3), new Vector3(0, 2 - i, 0), "")).ToArray();
        // The score board above got five empty lines at y 2, 1, 0, -1 and -2, held by
        // Score_Manager. Game over gets one score text.
        Text("Game_Over_Title", ScreenRoot(5), new Vector3(0, 3, 0), "Game Over");
        score.Game_Over_Score_Text = Text("Game_Over_Score_Text", ScreenRoot(5), new Vector3(0, 1, 0), "0");
        var handle = Shape("Scroll_Handle", ScreenRoot(6), new Vector3(0, 0, 0)).gameObject;
        // Scroll_Demo sits on the handle itself and is given UI_Cam as its camera and the
        // achievements list as its content.
        Box(handle, new Vector3(0.5f, 1, 0.2f), false);
        var scroll = handle.AddComponent<Scroll_Demo>();
        scroll.scrollViewCam = s.UI_Cam;
        scroll.go_scrollContentObj = Obj("Achievements_List", ScreenRoot(6), new Vector3(-2, 0, 0));
        // Six entries spaced 1.5 apart downward, reading "Drive 1000 m" up to "Drive 6000 m".
        for (int i = 0; i < 6; i++) Text("Achievement_" + (i + 1), scroll.go_scrollContentObj.transform, new Vector3(0, -i * 1.5f, 0), "Drive " + (i + 1) * 1000 + " m");
        Text("Shop_Title", ScreenRoot(7), new Vector3(0, 3, 0), "Coin Shop");

        // The race HUD, seen by the race UI camera.
        var hud = Obj("Race_UI_Manager_Script_Obj", null, new Vector3(0, 500, 0), false);
        // The HUD root stands 10 in front of Race_UI_Cam and, like that camera, starts inactive.
        s.Race_HUD = hud;
        var race_ui = hud.AddComponent<Race_UI_Manager_Script>();
        var race_pause = Text("Race_Pause_Button", hud.transform, new Vector3(0, 3, 0), "Pause").transform;
        var race_fog = Text("Race_Fog_Button", hud.transform, new Vector3(0, 1, 0), "Fog").transform;
        var race_fog_count = Text("Race_Fog_Counter_Text", race_fog, new Vector3(0, -0.5f, 0), "0");
        var race_protect = Text("Race_Protect_Button", hud.transform, new Vector3(0, -1, 0), "Protect").transform;
        var race_protect_count = Text("Race_Protect_Counter_Text", race_protect, new Vector3(0, -0.5f, 0), "0");
        var score_text = Text("Game_Score_Counter_Text", hud.transform, new Vector3(0, 4, 0), "0");
        var race_score_text = Text("Race_Score_Counter_Text", hud.transform, new Vector3(-3, 4, 0), "0");
        var coin_text = Text("Game_Coin_Counter_Text", hud.transform, new Vector3(5, 4, 0), "0");
        // The digit array is ordered "3", "2", "1". All three sit at the HUD centre with their
        // renderers off.
        var digits = new[] { "3", "2", "1" }.Select(d =>
        {
            var t = Text("Digit_Text_" + d, hud.transform, Vector3.zero, d);
            t.GetComponent<Renderer>().enabled = false;
            return t.transform;
        }).ToArray();
        var alert_line = Text("Alert_Line", hud.transform, new Vector3(0, -3, 0), "Keep on the road!", false).gameObject;
        var magnet_indication = Text("Magnet_Indication", hud.transform, new Vector3(5, 3, 0), "Magnet", false).gameObject;
        var fake_fog = Shape("Fake_Fog", hud.transform, new Vector3(0, 0, 1), false).gameObject;
        // Three life icons at x -6, -5 and -4. The same array goes to every car's
        // Track_Manager_Script.
        var life_on = Enumerable.Range(0, 3).Select(i => Shape("Life_On_" + (i + 1), hud.transform, new Vector3(-6 + i, 4, 0)).transform).ToArray();
        // One hidden "+10" text, with its origin and target points, is shared by all seven
        // AI_Manager scripts and by the lower road's mover.
        var ten_text = Text("Ten_Score_Text", hud.transform, new Vector3(0, 0, 0), "+10");
        ten_text.GetComponent<Renderer>().enabled = false;
        var ten_origin = Obj("Ten_Score_Origin", hud.transform, new Vector3(0, 1, 0));
        var ten_target = Obj("Ten_Score_Target", hud.transform, new Vector3(0, 4, 0));
        // Of the screen targets, Race_UI_Manager_Script gets only the pause target.
        race_ui.Pause_Screen_Target = targets[4];

        // 8: the play area. The player's cars ride 10 behind the point the camera follows.
        var play = ScreenRoot(8);
        s.Car_To_Be_Follow = Obj("Car_To_Be_Follow", play, Vector3.zero).transform;
        // Marks the cars' spot, 10 behind the followed point. Each AI_Manager gets it as
        // PlayerCar.
        var player_position = Obj("Player_Car_Position", s.Car_To_Be_Follow, new Vector3(0, 0, -10));
        // Two boost emitters per car: car i owns entries 2i (left) and 2i + 1 (right), so car 3 (i
        // = 2) owns 4 and 5.
        var boosts = new GameObject[10];
        var shadows = new Renderer[5];
        var protect = new ParticleSystem[5];
        var stars = new ParticleSystem[5];
        for (int i = 0; i < 5; i++)
        {
            // Only the first car is active. Each car has a solid box the same size as the AI cars'
            // boxes and a kinematic Rigidbody.
            var car = Obj("Player_Car_" + (i + 1), s.Car_To_Be_Follow, new Vector3(0, 1.9f, -10), i == 0);
            car.AddComponent<MeshRenderer>();
            Box(car, new Vector3(1.6f, 1, 3), false);
            car.AddComponent<Rigidbody>().isKinematic = true;
            boosts[2 * i] = Particles("CarBoost_Left", car.transform).gameObject;
            boosts[2 * i + 1] = Particles("CarBoost_Right", car.transform).gameObject;
            shadows[i] = Shape("Car_Shadow", car.transform, new Vector3(0, -1.8f, 0));
            protect[i] = Particles("Protect_Particle", car.transform, false);
            stars[i] = Particles("Star_Particle", car.transform);
            s.Cars[i] = car.transform;
        }
        Obj("Chase_Helicopter", play, new Vector3(0, 10, -20)).AddComponent<SmoothFollow>().target = s.Car_To_Be_Follow;

        // Ten track pieces, each 672 long with walls beyond the lanes and a collider near its end.
        var track_parent = Obj("Tracks", play, Vector3.zero).transform;
        for (int i = 0; i < 10; i++)
        {
            // All ten pieces are created at the same origin, and only the first is active.
            var piece = Obj("Track_" + (i + 1), track_parent, Vector3.zero, i == 0);
            var road = Shape("Road", piece.transform, new Vector3(0, 0, Track_Length / 2 - 36));
            // The road gets a four-vertex uv2 and a lightmap scale and offset. Only the first road
            // carries LightMapUV.
            road.gameObject.AddComponent<MeshFilter>().mesh.uv2 = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };
            road.lightmapScaleOffset = new Vector4(0.5f, 0.5f, 0.25f, 0.125f);
            if (i == 0) road.gameObject.AddComponent<LightMapUV>();
            // A 10 x 4 x 2 trigger at z 600 near the piece's end. Below it, walls at x -6 and 6
            // are as long as the piece and centred with the road.
            Box(Obj("Track_" + (i + 1) + "_Collider", piece.transform, new Vector3(0, 1, Track_Length - 72)), new Vector3(10, 4, 2), true);
            Box(Obj("Track_Left_Collider", piece.transform, new Vector3(-6, 1, Track_Length / 2 - 36)), new Vector3(1, 4, Track_Length), false);
            Box(Obj("Track_Right_Collider", piece.transform, new Vector3(6, 1, Track_Length / 2 - 36)), new Vector3(1, 4, Track_Length), false);
            s.Tracks[i] = piece;
        }

        // Coins: three straight groups in the lanes the car can take and a curve across the road.
        s.Stright_Coin = Obj("Stright_Coin", play, Vector3.zero).transform;
        s.Curve_Coin = Obj("Curve_Coin", play, Vector3.zero).transform;
        GameObject Coin(string name, Transform parent, Vector3 position)
        {
            var coin = Shape(name, parent, position).gameObject;
            // Every coin is tagged CoinTag and has a unit trigger box.
            coin.tag = "CoinTag";
            Box(coin, Vector3.one, true);
            return coin;
        }
        // Group x positions are centre, left and right. Each group holds five coins at z 0, 4, 8,
        // 12 and 16, at y 1.9, the player cars' height.
        float[] group_x = { 0, -2, 2 };
        var groups = group_x.Select((x, g) =>
        {
            var group = Obj("Stright_Coin_Group" + (g + 1), s.Stright_Coin, Vector3.zero).transform;
            return Enumerable.Range(0, 5).Select(i => Coin("Coin", group, new Vector3(x, 1.9f, 4 * i))).ToArray();
        }).ToArray();
        // Six coins step 1.2 across and 4 ahead: i = 0 sits at (-3, 1.9, 0) and i = 5 at (3, 1.9,
        // 20).
        var curve = Enumerable.Range(0, 6).Select(i => Coin("Curve_Coin_" + (i + 1), s.Curve_Coin, new Vector3(-3 + 1.2f * i, 1.9f, 4 * i))).ToArray();
        // The magnet sits at z 1500, more than two track lengths along.
        s.Magnet = Shape("Magnet", play, new Vector3(2, 1.9f, 1500)).gameObject;
        Box(s.Magnet, new Vector3(1.5f, 1.5f, 1.5f), true);

        // Traffic in the four lanes, and a lower scenery road with its own narrower lanes.
        var ai_empty = Obj("AI_Car_Empty", play, Vector3.zero);
        // AI car i uses x lanes[i % 4] and z 60 + 70i. So car 0 is at (-4, 1.25, 60), car 4
        // returns to x -4 at z 340, and car 6 is at (2, 1.25, 480).
        float[] lanes = { -4, -2, 2, 4 };
        var ai_pos = new Transform[7];
        var ai_managers = new AI_Manager[7];
        for (int i = 0; i < 7; i++)
        {
            // Each start marker is a root object at the same position as its car. AI_Manager and
            // UI_Manager both receive these markers.
            ai_pos[i] = Obj("AI_Car_Pos_" + (i + 1), null, new Vector3(lanes[i % 4], 1.25f, 60 + 70 * i)).transform;
            var ai = Obj("AI_Car_" + (i + 1), ai_empty.transform, ai_pos[i].position);
            ai.tag = "AI_Car";
            ai.layer = LayerMask.NameToLayer("AI_Layer");
            ai.AddComponent<MeshRenderer>();
            // AI cars have trigger boxes and Rigidbodies without gravity, and they sit on AI_Layer
            // with the tag AI_Car.
            Box(ai, new Vector3(1.6f, 1, 3), true);
            ai.AddComponent<Rigidbody>().useGravity = false;
            var m = ai_managers[i] = ai.AddComponent<AI_Manager>();
            m.AI_Pos = ai_pos[i];
            m.PlayerCar = player_position;
            m.Left_Indicator = new[] { Particles("Left_Indicator", ai.transform) };
            m.Right_Indicator = new[] { Particles("Right_Indicator", ai.transform) };
            m.Ten_Score_Text = ten_text.transform;
            m.Ten_Score_Origin = ten_origin;
            m.Ten_Score_Target = ten_target;
            s.AI_Cars[i] = ai.transform;
        }
        // After the loop, every manager gets the same array, holding all seven cars including its
        // own.
        foreach (var m in ai_managers) m.AI_Cars = s.AI_Cars;
        // The lower road sits 20 below the play area, with lanes at ±0.5 and ±1.5 and cars at z 30
        // + 40i. Its mover gets every player car.
        var lower_road = Obj("Lower_Road_Traffic", play, new Vector3(0, -20, 0));
        var mover = lower_road.AddComponent<AI_Movement_Script>();
        float[] narrow = { -1.5f, -0.5f, 0.5f, 1.5f };
        for (int i = 0; i < 7; i++) s.Lower_Road_Cars[i] = Shape("Lower_Road_Car_" + (i + 1), lower_road.transform, new Vector3(narrow[i % 4], 0, 30 + 40 * i)).transform;
        mover.AI_Car = s.Lower_Road_Cars;
        mover.Player_Car = s.Cars;
        mover.ani_curve = new AISAnimationCurve();
        mover.Ten_Score_Text = ten_text.transform;
        mover.Ten_Score_Origin = ten_origin;
        mover.Ten_Score_Target = ten_target;

        var follow = s.Main_Cam.gameObject.AddComponent<Cam_Smooth_Follow>();
        follow.target = s.Car_To_Be_Follow;

        // The car drives through Speed_Manager_Script; each car crashes and collects through its own scripts.
        s.Speed_Manager_Obj = Obj("Speed_Manager_Script_Obj", null, Vector3.zero, false);
        // Speed_Manager_Script_Obj starts inactive. The same object is later given to every
        // Track_Manager_Script and to UI_Manager.
        var speed = s.Speed_Manager_Obj.AddComponent<Speed_Manager_Script>();
        speed.Car_To_Be_Follow = s.Car_To_Be_Follow;
        speed.Car = s.Cars;
        speed.CarBoost = boosts;
        speed.Game_Score_Counter_Text = score_text;
        speed.Digit_Text = digits;
        speed.Alert_Line = alert_line;
        speed.Race_Score_Counter_Text = race_score_text;
        speed.Game_Coin_Counter_Text = coin_text;
        speed.Fake_Fog = fake_fog;

        var ui_obj = Obj("UI_Manager_Script_Obj", null, Vector3.zero);
        // Each of the five cars gets its own Track_Manager_Script and Coin_Manager_Script. Tracks,
        // boosts, name texts, life icons, HUD texts and coin groups are shared. The shadow,
        // protect particle, star particle and Player_Car belong to that car alone.
        for (int i = 0; i < 5; i++)
        {
            var track = s.Cars[i].gameObject.AddComponent<Track_Manager_Script>();
            track.Tracks = s.Tracks;
            // Builds a new array per car from the same ten boost objects.
            track.CarBoost = boosts.Select(b => b.transform).ToArray();
            track.Car_To_Be_Follow = s.Car_To_Be_Follow.gameObject;
            track.Speed_Manager_Script_Obj = s.Speed_Manager_Obj;
            track.Car_Name = car_name;
            track.Car_Shadow = shadows[i].transform;
            track.Game_Over_Screen_Target = targets[5].gameObject;
            track.Main_Cam = s.Main_Cam;
            track.Race_UI_Cam = s.Race_UI_Cam;
            track.UI_Cam = s.UI_Cam;
            track.Race_UI_Manager_Script_Obj = hud;
            track.UI_Manager_Script_Obj = ui_obj;
            // A fresh array of five for each car.
            track.player_car_y = new float[5];
            track.Protect_Particle = protect[i];
            track.ani_curve = new AISAnimationCurve();
            track.Life_On = life_on;
            track.Fake_Fog = fake_fog;
            track.Player_Car = s.Cars[i].gameObject;

            var coins = s.Cars[i].gameObject.AddComponent<Coin_Manager_Script>();
            coins.Game_Coin_Counter_Text = coin_text;
            coins.Curve_Coin = s.Curve_Coin.gameObject;
            coins.Stright_Coin = s.Stright_Coin.gameObject;
            coins.Car = s.Cars;
            coins.Star_Particle = stars[i];
            coins.Stright_Coin_Group1 = groups[0];
            coins.Stright_Coin_Group2 = groups[1];
            coins.Stright_Coin_Group3 = groups[2];
            coins.Curved_Coin_Group1 = curve;
            coins.Magnet_Indication = magnet_indication;
            coins.Magnet = s.Magnet.transform;
        }

        // The menus' manager comes last, so the play area's scripts start before it hides them.
        var ui = ui_obj.AddComponent<UI_Manager>();
        ui.UI_Cam = s.UI_Cam;
        ui.Car_Play_Area = s.Cars;
        ui.Speed_Manager_Script_Obj = s.Speed_Manager_Obj;
        ui.UI_Manager_Script_Obj = ui_obj;
        ui.Start_Speedo_Meter_Effect_Manager_Script_Obj = speedo;
        ui.UI_Curve = new AISAnimationCurve();
        ui.Start_Car_Light = car_light.gameObject;
        ui.Start_Screen_Target = targets[0].gameObject;
        ui.Car_Selection_Screen_Target = targets[1].gameObject;
        ui.Option_Screen_Target = targets[2].gameObject;
        ui.Score_Screen_Target = targets[3].gameObject;
        ui.Achievements_Screen_Target = targets[6].gameObject;
        ui.Shop_Screen_Target = targets[7].gameObject;
        // UI_Manager gets the game-over target as a Transform, while Track_Manager_Script gets it
        // as a GameObject.
        ui.Game_Over_Screen_Target = targets[5];
        ui.Bug_Reporter_Screen = bug.transform;
        ui.Car_Menu_Empty = car_menu;
        ui.Items_Menu_Empty = items_menu;
        // One texture per AISLanguage name, in declaration order, each named "Title_" plus that
        // name.
        ui.Title_Lang = System.Enum.GetNames(typeof(AISLanguage)).Select(n => new Texture2D("Title_" + n)).ToArray();
        ui.Main_Screen_Title = title.gameObject;
        ui.AI_Car_Empty = ai_empty;
        ui.Exit_Popup = exit_popup;
        ui.Race_UI_Cam_Script_Obj = hud;
        ui.Car_Selection_Coins = coins_label;
        ui.AIS_More_Button = more.gameObject;
        ui.Main_Cam = s.Main_Cam;
        ui.Race_UI_Cam = s.Race_UI_Cam;
        ui.Main_Play_Area_Screen_Empty = s.Screens[8];
        ui.Fake_Fog = fake_fog;
        ui.Magnet_Indication = magnet_indication;
        ui.Car_Selection_Icon = tick;
        ui.Car_Name = car_name;
        ui.Life_Red_Line = life_bars.Select(r => r.gameObject).ToArray();
        ui.Acceleration_Blue_Line = acceleration_bars.Select(r => r.gameObject).ToArray();
        ui.Deceleration_Blue_Line = deceleration_bars.Select(r => r.gameObject).ToArray();
        ui.Cars_Text = cars_tab;
        ui.Items_Text = items_tab;
        ui.More_Start_Pos = more_start;
        ui.More_Selection_Pos = more_selection;
        ui.Car_number = car_models;
        ui.Car_Price = car_price;
        ui.previous_btn_renderer = previous_arrow;
        ui.next_btn_renderer = next_arrow;
        // This is the same array as Car_Prices, not a copy, so a change made through either one is
        // seen by both.
        ui.car_amount = Car_Prices;
        ui.Car_Selection_Button = select_button;
        ui.Game_Play_Button = play_button;
        ui.Music_On_Texture = new Texture2D("Music_On");
        ui.Music_Off_Texture = new Texture2D("Music_Off");
        ui.Sound_On_Texture = new Texture2D("Sound_On");
        ui.Sound_Off_Texture = new Texture2D("Sound_Off");
        ui.Music_Renderer = music_renderer;
        ui.Sound_Renderer = sound_renderer;
        ui.Sound_Renderer_Pause = sound_renderer_pause;
        ui.Music_On_Text = music_on;
        ui.Music_Off_Text = music_off;
        ui.Sound_On_Text = sound_on;
        ui.Sound_Off_Text = sound_off;
        ui.Sound_On_Text_Pause = sound_on_pause;
        ui.Sound_Off_Text_Pause = sound_off_pause;
        ui.Race_Fog_Button = race_fog;
        ui.Race_Pause_Button = race_pause;
        ui.Race_Protect_Button = race_protect;
        ui.Novice_Renderer = novice;
        ui.Pro_Renderer = pro;
        ui.Left_Hand_Renderer = left_hand;
        ui.Right_Hand_Renderer = right_hand;
        ui.Repair_Alert_Screen = repair_alert;
        ui.Car_To_Be_Follow = s.Car_To_Be_Follow;
        ui.AI_Car_Pos = ai_pos;
        ui.AI_Car = s.AI_Cars;
        ui.Stright_Coin = s.Stright_Coin;
        ui.Curve_Coin = s.Curve_Coin;
        ui.Game_Coin_Counter_Text = coin_text;
        ui.Repair_Continue_Screen = repair_continue;
        ui.Alert_Screen = alert;
        ui.Fog_Counter_Text = fog_count;
        ui.Protect_Counter_Text = protect_count;
        ui.Repair_Counter_Text = repair_count;
        ui.Race_Fog_Counter_Text = race_fog_count;
        ui.Race_Protect_Counter_Text = race_protect_count;
        // Objects not kept on the returned scene stay reachable only through the scripts that were
        // given them.
        return s;
    }
}
