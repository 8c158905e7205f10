/*
 * Runs the endless chain of track pieces and the player car's crash handling. Entering a named
 * track collider marks that piece as current, then picks a different random piece out of ten,
 * activates it and places it 672 units further along z than the current one. Touching a side
 * collider or an AI-tagged car starts a crash sequence, guarded by isCollideFlag so it runs only
 * once per crash. The car is thrown by physics, and 3 seconds later Check_Life spends one saved
 * life. It then either restores the car through Repair_Tool_Fun or, when one life or fewer was
 * saved, shows the game-over screen a second later. Static fields share the track numbers, the AI
 * movement switch and the last enabled instance.
 */
using CALBEVIK;
using System;
using UnityEngine;

public class Track_Manager_Script : MonoBehaviour
{
    /// <summary>
    /// Cleared when a crash begins and set again by Repair_Tool_Fun and Game_Over_Screen_Show_Fun;
    /// public static, so it is reachable without a reference to this component.
    /// </summary>
    public static bool isAI_Move = true;

    /// <summary>
    /// Indexed by track number minus one, so track 1 is Tracks[0]; the code touches indices 0 to 9,
    /// so it needs at least ten entries.
    /// </summary>
    public GameObject[] Tracks;
    /// <summary>
    /// Holds two boost particle systems per car, at 2n and 2n+1 for car number n; car 3 uses
    /// entries 6 and 7.
    /// </summary>
    public Transform[] CarBoost;
    /// <summary>
    /// Set from the name of the track collider the car last entered; it starts at 0, so the first
    /// random pick is never rejected.
    /// </summary>
    public static int Current_Track_Number;
    public GameObject Car_To_Be_Follow;
    private Vector3 Current_Track_Position, Next_Track_Position;

    public GameObject Speed_Manager_Script_Obj;

    public GameObject Curve_Coin;
    System.Random track_random = new System.Random();

    public TextMesh[] Car_Name;
    public Transform Car_Shadow;
    public static string scoreboard_car_name;

    public static Track_Manager_Script Track_Manager_Script_Instance;
    private static int Next_Track_Number, Random_Track_Number;
    public GameObject Game_Over_Screen_Target;

    public Camera Main_Cam;
    public Camera Race_UI_Cam;
    public Camera UI_Cam;

    public GameObject Race_UI_Manager_Script_Obj;
    public GameObject UI_Manager_Script_Obj;

    /// <summary>
    /// Heights indexed by UI_Manager.car_number_final, saved when a crash starts and read by
    /// Repair_Tool_Fun to put the car back at the same y.
    /// </summary>
    public float[] player_car_y;

    public Transform crashed_ai;
    public ParticleSystem Protect_Particle;
    public AISAnimationCurve ani_curve;

    public int Car_Life_Counter_temp;
    /// <summary>
    /// Life icons; Check_Life hides the one at index saved-lives-minus-one.
    /// </summary>
    public Transform[] Life_On;

    public ParticleSystem Spooky_Fog;
    public GameObject Fake_Fog;

    /// <summary>
    /// True from the first crash contact until Repair_Tool_Fun or the game-over path clears it, so
    /// repeated wall or car contacts during the tumble start only one crash sequence.
    /// </summary>
    bool isCollideFlag;
    float Player_car_x_Pos;
    bool isAI_col;
    public GameObject Player_Car;

    void Awake()
    {
        Track_Manager_Script_Instance = this;
    }

    void Random_Track_Fun()
    {
        // Next(1, 11) returns 1 to 10; drawing repeats until the value differs from
        // Current_Track_Number, so the next piece is never the one the car is on. Only activation
        // happens here; callers set the position.
        do
        {
            Random_Track_Number = track_random.Next(1, 11);
        } while (Current_Track_Number == Random_Track_Number);
        Next_Track_Number = Random_Track_Number;
        Tracks[Next_Track_Number - 1].gameObject.SetActive(true);
    }

    void OnEnable()
    {
        // Each car holds its own copy; the one whose car is racing serves the others' calls.
        Track_Manager_Script_Instance = this;

        // Only a restart rebuilds the track; otherwise the pieces keep their state from before the
        // disable.
        if (UI_Manager.is_Restart_Flag == true)
        {
            Random_Track_Generation_Method();
        }

        Car_Shadow.GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// Deactivates all ten pieces and moves them to the origin, then activates one random piece,
    /// which stays at the origin as the starting track.
    /// </summary>
    public void Random_Track_Generation_Method()
    {
        for (int i = 0; i <= 9; i++)
        {
            Tracks[i].SetActive(false);
            Tracks[i].transform.position = Vector3.zero;
        }
        Random_Track_Fun();
    }

    void OnTriggerEnter(Collider col_enter)
    {
        // Every branch follows the same steps: track N's collider makes N current, then the new
        // piece goes 672 units past the current piece on z, so a current piece at z 1344 puts the
        // next at 2016.
        if (col_enter.gameObject.name == "Track_1_Collider")
        {
            // Must be set before Random_Track_Fun, which compares against it to avoid choosing
            // this same piece.
            Current_Track_Number = 1;
            Random_Track_Fun();
            Tracks[Next_Track_Number - 1].transform.position = new Vector3(0, 0, Tracks[Current_Track_Number - 1].transform.position.z + 672);
        }
        else if (col_enter.gameObject.name == "Track_2_Collider")
        {
            Current_Track_Number = 2;
            Random_Track_Fun();
            Tracks[Next_Track_Number - 1].transform.position = new Vector3(0, 0, Tracks[Current_Track_Number - 1].transform.position.z + 672);
        }
        else if (col_enter.gameObject.name == "Track_3_Collider")
        {
            Current_Track_Number = 3;
            Random_Track_Fun();
            Tracks[Next_Track_Number - 1].transform.position = new Vector3(0, 0, Tracks[Current_Track_Number - 1].transform.position.z + 672);
        }
        else if (col_enter.gameObject.name == "Track_4_Collider")
        {
            Current_Track_Number = 4;
            Random_Track_Fun();
            Tracks[Next_Track_Number - 1].transform.position = new Vector3(0, 0, Tracks[Current_Track_Number - 1].transform.position.z + 672);
        }
        else if (col_enter.gameObject.name == "Track_5_Collider")
        {
            Current_Track_Number = 5;
            Random_Track_Fun();
            Tracks[Next_Track_Number - 1].transform.position = new Vector3(0, 0, Tracks[Current_Track_Number - 1].transform.position.z + 672);
        }
        else if (col_enter.gameObject.name == "Track_6_Collider")
        {
            Current_Track_Number = 6;
            Random_Track_Fun();
            Tracks[Next_Track_Number - 1].transform.position = new Vector3(0, 0, Tracks[Current_Track_Number - 1].transform.position.z + 672);
        }
        else if (col_enter.gameObject.name == "Track_7_Collider")
        {
            Current_Track_Number = 7;
            Random_Track_Fun();
            Tracks[Next_Track_Number - 1].transform.position = new Vector3(0, 0, Tracks[Current_Track_Number - 1].transform.position.z + 672);
        }
        else if (col_enter.gameObject.name == "Track_8_Collider")
        {
            Current_Track_Number = 8;
            Random_Track_Fun();
            Tracks[Next_Track_Number - 1].transform.position = new Vector3(0, 0, Tracks[Current_Track_Number - 1].transform.position.z + 672);
        }
        else if (col_enter.gameObject.name == "Track_9_Collider")
        {
            Current_Track_Number = 9;
            Random_Track_Fun();
            Tracks[Next_Track_Number - 1].transform.position = new Vector3(0, 0, Tracks[Current_Track_Number - 1].transform.position.z + 672);
        }
        else if (col_enter.gameObject.name == "Track_10_Collider")
        {
            Current_Track_Number = 10;
            Random_Track_Fun();
            Tracks[Next_Track_Number - 1].transform.position = new Vector3(0, 0, Tracks[Current_Track_Number - 1].transform.position.z + 672);
        }

        //Player Collision Detection here 
        if (col_enter.gameObject.name == "Track_Right_Collider" || col_enter.gameObject.name == "Track_Left_Collider" || col_enter.gameObject.tag == "AI_Car")
        {
            // Input is switched off on every contact, repeated ones included; Check_Life and the
            // game-over screen switch it back on.
            InputX.enabled = false;

            Car_Shadow.GetComponent<Renderer>().enabled = false;
            Coin_Manager_Script.Instance.isMagnet_Effect = false;
            Coin_Manager_Script.Instance.Magnet_Indication.SetActive(false);

            // The steps below run once per crash, because the flag stays set until the car is
            // repaired or the game ends.
            if (isCollideFlag == false)
            {
                Sound_Manager_Script.Instance.Car_Relling_Sound();

                isCollideFlag = true;
                // Saved before the car is thrown, so Repair_Tool_Fun can restore this height.
                player_car_y[UI_Manager.car_number_final] = Player_Car.transform.position.y;

                isAI_Move = false;
                Speed_Manager_Script_Obj.SetActive(false);

                CarBoost[UI_Manager.car_number_final + UI_Manager.car_number_final].GetComponent<ParticleSystem>().Stop();
                CarBoost[UI_Manager.car_number_final + UI_Manager.car_number_final + 1].GetComponent<ParticleSystem>().Stop();

                // With gravity and kinematic mode off, the force and torque throw the car freely;
                // both scale with speed, so a global_speed of 20 gives a force of 100 on each axis
                // and a torque of 100 about x.
                Player_Car.GetComponent<Rigidbody>().useGravity = false;
                Player_Car.GetComponent<Rigidbody>().isKinematic = false;
                Player_Car.GetComponent<Rigidbody>().AddForce(Vector3.one * 5 * Speed_Manager_Script.global_speed);
                Player_Car.GetComponent<Rigidbody>().AddTorque(Vector3.right * 5 * Speed_Manager_Script.global_speed);

                if (col_enter.gameObject.tag == "AI_Car")
                {
                    Player_Car.GetComponent<Rigidbody>().isKinematic = false;
                    // Moves the hit AI car toward a point 8 units further along z than where it
                    // was, shaped by ani_curve.
                    Animation2D.DoAnimate(col_enter.transform, new Vector3(col_enter.transform.position.x, col_enter.transform.position.y, col_enter.transform.position.z + 8), Animation2D.AnimationMode.LocalPosition, false, 0f, ani_curve, 0.8f, new Vector3(1, 1, 1));
                    isAI_col = true;
                    crashed_ai = col_enter.transform;
                    // The AI manager stays off until Check_Life enables it again.
                    AI_Manager.Instance.enabled = false;
                    Sound_Manager_Script.Instance.Car_Relling_Sound();
                }
                else if (((col_enter.gameObject.name == "Track_Left_Collider") || (col_enter.gameObject.name == "Track_Right_Collider")))
                {
                    Sound_Manager_Script.Instance.Car_Relling_Sound();

                    Protect_Particle.Stop();
                    Protect_Particle.gameObject.SetActive(false);
                }
                // Gravity returns after 0.5 s so the car falls after its first tumble; the life
                // check waits 3 s.
                Invoke("Stop_Torque_Effect", 0.5f);
                Invoke("Check_Life", 3f);
            }
        }
    }

    void Check_Life()
    {
        // More than one saved life continues the run; otherwise the game-over screen follows a
        // second later. On both paths the count is lowered by one and saved and its icon hidden:
        // saved 3 hides Life_On[2] and saves 2, saved 1 hides Life_On[0] and saves 0, saved 0
        // hides no icon and saves -1.
        PlayerPrefsX.GetInt("Car_Life_Prefs", out Car_Life_Counter_temp);
        if (Car_Life_Counter_temp > 1)
        {
            Car_Shadow.GetComponent<Renderer>().enabled = true;
            Score_Manager.Instance.Coin_Collection_Fun();

            // These switches bring up the UI view, but Repair_Tool_Fun, called below, turns the
            // race cameras, speed object and race UI back on, so the order of these calls decides
            // the final state.
            Speed_Manager_Script_Obj.SetActive(false);

            Main_Cam.gameObject.SetActive(false);
            Race_UI_Cam.gameObject.SetActive(false);
            UI_Cam.transform.position = Game_Over_Screen_Target.transform.position;

            Race_UI_Manager_Script_Obj.SetActive(false);
            UI_Manager_Script_Obj.SetActive(true);

            UI_Cam.gameObject.SetActive(true);
            UI_Manager.is_Restart_Flag = false;
            Screen_ID_Manager.Active_Screen(8);
            Repair_Tool_Fun();
            AI_Manager.Instance.AI_Move_Ahead();
            Fake_Fog.SetActive(false);
            Sound_Manager_Script.Instance.Stop_Main_Screen_BG_Sound();
            Sound_Manager_Script.Instance.Car_Sound();
        }
        else
        {
            Invoke("Game_Over_Screen_Show_Fun", 1f);
        }
        // Runs on both paths, undoing the disable made when the crash was with an AI car.
        AI_Manager.Instance.enabled = true;
        Race_UI_Manager_Script.Car_Life_Counter = Car_Life_Counter_temp;
        Race_UI_Manager_Script.Car_Life_Counter--;

        if (Car_Life_Counter_temp > 0)
        {
            Life_On[Car_Life_Counter_temp - 1].GetComponent<Renderer>().enabled = false;
        }

        PlayerPrefsX.SetInt("Car_Life_Prefs", Race_UI_Manager_Script.Car_Life_Counter);
        PlayerPrefsX.Save();
        PlayerPrefsX.GetInt("Car_Life_Prefs", out Car_Life_Counter_temp);
        Debug.Log("CAR LIFE IS : " + Car_Life_Counter_temp);
        // Input, switched off at the first contact, comes back here on both paths.
        InputX.enabled = true;
    }

    public void Repair_Tool_Fun()
    {
        // Puts the car back on the road: race cameras and race UI on, rotation zeroed, kinematic
        // again so physics stops moving it, and local position set to x 0, the height saved at the
        // crash, and z -10.
        UI_Cam.gameObject.SetActive(false);
        Race_UI_Cam.gameObject.SetActive(true);
        Main_Cam.gameObject.SetActive(true);

        Speed_Manager_Script_Obj.SetActive(true);

        Race_UI_Manager_Script_Obj.SetActive(true);
        UI_Manager_Script_Obj.SetActive(false);

        Player_Car.transform.rotation = Quaternion.Euler(Vector3.zero);
        Player_Car.transform.localEulerAngles = Vector3.zero;
        Player_Car.GetComponent<Rigidbody>().isKinematic = true;
        Player_Car.transform.localPosition = new Vector3(0, player_car_y[UI_Manager.car_number_final], -10);

        // Clearing the flag lets the next collision start a new crash sequence.
        isCollideFlag = false;
        isAI_Move = true;

    }



    void Stop_Torque_Effect()
    {
        // Ends the gravity-free tumble started by a crash, so the car drops.
        Player_Car.GetComponent<Rigidbody>().useGravity = true;
    }

    void FullAdShow1()
    {
    }

    void Game_Over_Screen_Show_Fun()
    {
        // Records the score under the selected car's label, shows the score screen and collects
        // coins, then swaps to the UI camera placed at Game_Over_Screen_Target.
        Debug.Log("?");
        Invoke("FullAdShow1", 0.15f);
        Screen_ID_Manager.Active_Screen(5);
        // Cleared so the next run's first collision starts a crash sequence again.
        isCollideFlag = false;

        scoreboard_car_name = Car_Name[UI_Manager.car_number_final].text;

        Score_Manager.AddScore(scoreboard_car_name, Speed_Manager_Script.game_score);
        Score_Manager.Game_Over_Screen_Show();
        Score_Manager.Instance.Coin_Collection_Fun();

        Speed_Manager_Script_Obj.SetActive(false);

        Main_Cam.gameObject.SetActive(false);
        Race_UI_Cam.gameObject.SetActive(false);
        UI_Cam.transform.position = Game_Over_Screen_Target.transform.position;

        Race_UI_Manager_Script_Obj.SetActive(false);
        UI_Manager_Script_Obj.SetActive(true);

        UI_Cam.gameObject.SetActive(true);
        // AI movement and input are both restored so the next run starts with them on.
        isAI_Move = true;
        Sound_Manager_Script.Instance.Start_Main_Screen_BG_Sound();
        InputX.enabled = true;
    }
}
