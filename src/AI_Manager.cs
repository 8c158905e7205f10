/*
 * Drives one AI traffic car. Each frame it moves forward along its own z at the shared global
 * speed scaled by AI_Speed, casts a ray ahead to set isChange, and awards ten points with a
 * floating label once the player passes it. Unity visibility callbacks drive the cycle: becoming
 * visible may start a random lane change when the score is above 2000, and becoming invisible
 * respawns the car ahead of the player. OnTriggerEnter separates overlapping cars. The flags
 * isChange, isAnimate and isAIVisible are shared across these callbacks.
 */
using UnityEngine;
using System.Collections;

public class AI_Manager : MonoBehaviour {
    /// <summary>
    /// Awake sets this for every AI car, so with several cars it holds whichever one woke last.
    /// </summary>
    public static AI_Manager Instance;
    /// <summary>
    /// Static, so it is shared by all AI cars; every OnEnable resets it to 0.7.
    /// </summary>
    public static float AI_Speed = 0.7f;
    public GameObject PlayerCar;
    public Transform AI_Pos;
    /// <summary>
    /// Lane centres on x. AI_Setup and AI_Move_Ahead pick one at random, and AI_Turn compares the
    /// car's x with these exact values.
    /// </summary>
    private float[] AI_x_Pos_Array = { -4, -2, 2, 4 };
    /// <summary>
    /// True when the forward ray hits something outside AI_Layer. AI_Turn and AI_Setup act only
    /// while it is true; it starts true so that a respawn works before the first raycast.
    /// </summary>
    private bool isChange = true;
    private bool isAIFirstLane;
    private bool isAILastLane;
    public Transform _transform;
    private RaycastHit hit;
    private int layer;
    public Transform AI_Center;
    private float radius = 10f;
    /// <summary>
    /// Ensures the ten-point award fires once per pass; OnBecameVisible clears it.
    /// </summary>
    private bool isAnimate;

    public ParticleSystem[] Left_Indicator;
    public ParticleSystem[] Right_Indicator;

    public bool isTurning;
    public Transform[] AI_Cars;

    /// <summary>
    /// Sliding z band for AI_Move_Ahead; each car placed moves it 70 further ahead.
    /// </summary>
    private int min_range;
    private int max_range;

    private bool isTenflag;
    /// <summary>
    /// Read by OnTriggerEnter to choose between pushing the other car away and stopping a turn.
    /// </summary>
    private bool isAIVisible;


    public Transform Ten_Score_Text;
    public GameObject Ten_Score_Origin;
    public GameObject Ten_Score_Target;
    private GameObject Ten_Temp; 

    public bool isTen;


    void Awake()
    {
        _transform = transform;
        Instance = this;
     
    }
    void OnEnable()
    {
        // With gravity off, the car keeps its height while it is moved by Translate rather than by
        // physics.
        _transform.GetComponent<Rigidbody>().useGravity = false;
        _transform.localEulerAngles = Vector3.zero;
        AI_Speed = 0.7f;

        // Removes any floating score labels left over from a previous run.
        Ten_Hide_Fun();

        if (UI_Manager.is_Restart_Flag == true)
        {
            // Only on a restart does the car go back to its start marker; otherwise it keeps its
            // last position.
            _transform.position = AI_Pos.position;
        }

        isTen = true;
    }
    void Start()
    {
        // NameToLayer returns -1 for an unknown layer name, in which case every ray hit counts as
        // non-AI.
        layer = LayerMask.NameToLayer("AI_Layer");
    }


    void Update()
    {
        if (Track_Manager_Script.isAI_Move == true)
        {
            // Translate works in local space, so while AI_Turn has yawed the car by 3 degrees it
            // also drifts sideways.
            _transform.Translate(Vector3.forward * Speed_Manager_Script.global_speed * AI_Speed * Time.smoothDeltaTime);
        }

        // Raycasting every frame keeps isChange current for AI_Turn and AI_Setup.
        AI_Checking();

        // Fires once the car is more than 2 units behind the player in z. Example: player at 500,
        // car at 497.5, so 497.5 < 498 and ten points are awarded.
        if (_transform.position.z < PlayerCar.transform.position.z - 2 && isAnimate == false)
        {
            isAnimate = true;
            Ten_Animation();
        }
    }

    private void AI_Checking()
    {
        // The direction works out to (0, 0.5, 100), nearly straight ahead and tilted slightly
        // upward, with a 500-unit reach. If nothing is hit, isChange keeps its previous value.
        if (Physics.Raycast(_transform.position, new Vector3(_transform.position.x, _transform.position.y + 0.5f, _transform.position.z + 100f) - _transform.position, out hit, 500f))
        {
            if (hit.collider.gameObject.layer != layer)
            {
                isChange = true;
            }
            else
            {
                isChange = false;
            }
        }
        Debug.DrawLine(_transform.position, new Vector3(_transform.position.x, _transform.position.y + 0.5f, _transform.position.z + 100f), Color.red);
    }


    /// <summary>
    /// Ends a lane change by zeroing the yaw, stopping the first indicator on each side and
    /// clearing isTurning. It is invoked 1.75 s after a turn starts.
    /// </summary>
    private void StrightAI()
    {
        _transform.localEulerAngles = Vector3.zero;
        Left_Indicator[0].Stop();
        Right_Indicator[0].Stop();

        isTurning = false;
    }

    void OnBecameVisible()
    {
        if (Speed_Manager_Script.game_score > 2000.0f)
        {
            // Started by name, which lets OnTriggerEnter stop it with StopCoroutine("AI_Turn").
            StartCoroutine("AI_Turn");
        }

        isTenflag = true;
        isAnimate = false;
        isAIVisible = true;
    }

    /// <summary>
    /// Random.Range(0, 8) gives 0 to 7, and only 2, 4 or 6 proceed, a 3-in-8 chance. After one
    /// second, a car on x -4 or -2 yaws +3 degrees and a car on 2 or 4 yaws -3 degrees, so either
    /// way it turns toward the middle lanes. Because the comparison is exact, a car that is not
    /// exactly on a lane value does not turn.
    /// </summary>
    private IEnumerator AI_Turn()
    {
        int rdm = Random.Range(0, 8);

        if (rdm == 2 || rdm == 4 || rdm == 6)
        {
            yield return new WaitForSeconds(1);

            if (_transform.position.x == -4 || _transform.position.x == -2)
            {
                if (isChange == true)
                {
                    isTurning = true;
                    Right_Indicator[0].Play();
                    _transform.localEulerAngles = Vector3.zero;
                    _transform.localEulerAngles = new Vector3(0, 3, 0);

                    // The car drifts at this angle for 1.75 s before StrightAI straightens it.
                    Invoke("StrightAI", 1.75f);
                }
            }
            else if (_transform.position.x == 2 || _transform.position.x == 4)
            {
                if (isChange == true)
                {
                    Left_Indicator[0].Play();
                    _transform.localEulerAngles = Vector3.zero;
                    _transform.localEulerAngles = new Vector3(0, -3, 0);
                    Invoke("StrightAI", 1.75f);
                }
            }
        }
    }


    /// <summary>
    /// Returns true if any other active AI_Manager lies within the radius on the x-z plane. It
    /// compares squared distances, so no square root is needed. Example: radius 20 gives 400; an
    /// offset of dx 12, dz 15 gives 144 + 225 = 369, which is less than 400, so the result is true.
    /// FindObjectsOfType scans the scene on every call.
    /// </summary>
    public bool IsAnyoneNear(float radius)
    {
        float _sqrRadius = radius * radius;

        AI_Manager[] managers = FindObjectsOfType<AI_Manager>();
        Vector3 pos = _transform.position;


        bool isNear = false;
        foreach (AI_Manager other in managers)
        {
            if (other != this)
            {

                var other_pos = other._transform.position;
                // Once a car is found near, isNear stays true for the rest of the loop.
                isNear = (Mathf.Pow(pos.x - other_pos.x, 2) + Mathf.Pow(pos.z - other_pos.z, 2)) < _sqrRadius ? true : isNear;
            }
        }
        return isNear;
    }

    /// <summary>
    /// Respawns this car ahead of the player in a z band chosen by its GameObject name. With
    /// Random.Range integer bounds the bands are AI_Car_1 600–699, _2 100–179, _3 220–249, _4
    /// 290–319, _5 360–389, _6 430–459 and _7 510–529. Nothing moves while isChange is false, or
    /// for any other name.
    /// </summary>
    public void AI_Setup()
    {

        // One random lane is picked up front and used by whichever name branch matches.
        int r = Random.Range(0, AI_x_Pos_Array.Length);
        float pos_x = AI_x_Pos_Array[r];

        if (this.transform.gameObject.name == "AI_Car_1")
        {
            if (isChange == true)
            {
                if (!IsAnyoneNear(20f))
                {
                    int z_offset = Random.Range(600, 700);
                    // The new z is measured from the player, not from the car's old z; y is kept.
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
                else
                {
                    int z_offset = Random.Range(600, 700);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
            }
        }

        if (this.transform.gameObject.name == "AI_Car_2")
        {
            if (isChange == true)
            {
                if (!IsAnyoneNear(20f))
                {
                    int z_offset = Random.Range(100, 180);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
                else
                {
                    int z_offset = Random.Range(100, 180);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
            }
        }

        if (this.transform.gameObject.name == "AI_Car_3")
        {
            if (isChange == true)
            {
                if (!IsAnyoneNear(20f))
                {
                    int z_offset = Random.Range(220, 250);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
                else
                {
                    int z_offset = Random.Range(220, 250);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
            }
        }

        if (this.transform.gameObject.name == "AI_Car_4")
        {
            if (isChange == true)
            {
                if (!IsAnyoneNear(20f))
                {
                    int z_offset = Random.Range(290, 320);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
                else
                {
                    int z_offset = Random.Range(290, 320);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
            }
        }

        if (this.transform.gameObject.name == "AI_Car_5")
        {
            if (isChange == true)
            {
                if (!IsAnyoneNear(20f))
                {
                    int z_offset = Random.Range(360, 390);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
                else
                {
                    int z_offset = Random.Range(360, 390);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
            }
        }

        if (this.transform.gameObject.name == "AI_Car_6")
        {
            if (isChange == true)
            {
                if (!IsAnyoneNear(20f))
                {
                    int z_offset = Random.Range(430, 460);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
                else
                {
                    int z_offset = Random.Range(430, 460);
                    _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);
                }
            }
        }
        
        if (this.transform.gameObject.name == "AI_Car_7")
        {
            if (isChange == true)
            {
                // AI_Car_7 has no IsAnyoneNear call.
                int z_offset = Random.Range(510, 530);
                _transform.position = new Vector3(pos_x, _transform.position.y, PlayerCar.transform.position.z + z_offset);

            }
        }

    }

    /// <summary>
    /// Acts on the track manager's crashed_ai, not on this car. It turns gravity off, clears the
    /// rotation, and places the car at x 2, y 0, 100 units further ahead.
    /// </summary>
    public void AI_Reset_Position()
    {
        Track_Manager_Script.Track_Manager_Script_Instance.crashed_ai.GetComponent<Rigidbody>().useGravity = false;
        Track_Manager_Script.Track_Manager_Script_Instance.crashed_ai.localEulerAngles = Vector3.zero;
        Track_Manager_Script.Track_Manager_Script_Instance.crashed_ai.position = new Vector3(2, 0f,Track_Manager_Script.Track_Manager_Script_Instance.crashed_ai.position.z + 100f);
    }


    /// <summary>
    /// Places every car in AI_Cars ahead of the player in bands 70 apart: car 0 at 50–79, car 1 at
    /// 120–149, car 2 at 190–219, and so on. Each car gets a random lane and y 1.25, and movement
    /// is switched off during the loop.
    /// </summary>
    public void AI_Move_Ahead()
    {
        Track_Manager_Script.isAI_Move = false;

        min_range = 50;
        max_range = 80;

        for (int i = 0; i < AI_Cars.Length; i++)
        {
            // As triggers, overlapping cars fire OnTriggerEnter instead of colliding physically.
            AI_Cars[i].GetComponent<Collider>().isTrigger = true;

            int r = Random.Range(0, AI_x_Pos_Array.Length);
            float pos_x = AI_x_Pos_Array[r];

            AI_Cars[i].transform.eulerAngles = Vector3.zero;

            int z_offset = Random.Range(min_range , max_range);
            AI_Cars[i].transform.localPosition = new Vector3(pos_x, 1.25f, PlayerCar.transform.position.z + z_offset);

            min_range = min_range + 70;
            max_range = max_range + 70;

            Debug.Log("ZERO");
        }

        Track_Manager_Script.isAI_Move = true;
    }


    void OnBecameInvisible()
    {
        isAIVisible = false;

        // While paused the car is not respawned, so it stays wherever it went off-screen.
        if (Race_UI_Manager_Script.isPause == true)
        {
        }
        else
        {
            AI_Setup();
        }

        // Clearing the rotation ends any lane change that was still in progress.
        _transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Clones the score text at the origin and tags it "Ten" so Ten_Hide_Fun can find it. iTween
    /// then moves it to the target over 0.5 s, ten points are added to final_score, and cleanup is
    /// scheduled for when the move ends.
    /// </summary>
    void Ten_Animation()
    {
        GameObject ten_text = Instantiate(Ten_Score_Text.gameObject, Ten_Score_Origin.transform.position, Quaternion.identity);
        ten_text.tag = "Ten";
        ten_text.GetComponent<Renderer>().enabled = true;
        iTween.MoveTo(ten_text, Ten_Score_Target.transform.position, 0.5f);

        Score_Manager.final_score = Score_Manager.final_score + 10;

        Invoke("Ten_Hide_Fun", 0.5f);

    }

    public void Ten_Hide_Fun()
    {
        // Finds every object tagged "Ten" in the scene, including labels spawned by other cars,
        // and DestroyImmediate removes them at once rather than at the end of the frame.
        GameObject[] Ten_Arr = GameObject.FindGameObjectsWithTag("Ten");

        foreach (GameObject Ten in Ten_Arr)
        {
            DestroyImmediate(Ten);
        }
    }

    /// <summary>
    /// When another AI car overlaps this one while this car is off-screen, the other car is pushed
    /// 800 units ahead. While this car is visible, its own pending AI_Turn is stopped and the other
    /// car's yaw is cleared.
    /// </summary>
    private void OnTriggerEnter(Collider c1)
    {
        if (c1.CompareTag("AI_Car"))
        {
            if (isAIVisible == false)
            {
                c1.transform.position = new Vector3(c1.transform.position.x, c1.transform.position.y, c1.transform.position.z + 800);
            }
            else if (isAIVisible == true)
            {
                StopCoroutine("AI_Turn");
                c1.transform.localEulerAngles = Vector3.zero;
                c1.transform.position = new Vector3(c1.transform.position.x, c1.transform.position.y, c1.transform.position.z);
            }
        }
    }

}
