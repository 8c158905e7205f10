/*
 * Counts coins picked up by this object's trigger and lays coin groups out ahead of the selected
 * car. The local positions of coins are recorded once and restored each time the layout is
 * regenerated, which happens on a restart or when a Track_1 to Track_6 collider is entered: new z
 * offsets are drawn, every coin is reactivated and the straight and curved parents move ahead of
 * the car. Collecting the magnet places it 500–599 ahead, shows an indicator and clears
 * isMagnet_Effect 20 s later.
 */
using UnityEngine;

public class Coin_Manager_Script : MonoBehaviour {
    public static Coin_Manager_Script Instance;

    private bool isCoinRest = true;
    /// <summary>
    /// Static, so the count is shared; it is zeroed only when OnEnable sees a restart.
    /// </summary>
    public static int coin_counter = 0;
    public TextMesh Game_Coin_Counter_Text;
    public GameObject Coin_Empty;
    public GameObject Curve_Coin;
    public GameObject Stright_Coin;
    public Transform[] Car;
    public ParticleSystem Star_Particle;

    public Transform Coin_Group1;
    public GameObject[] Stright_Coin_Group1;
    public GameObject[] Stright_Coin_Group2;
    public GameObject[] Stright_Coin_Group3;
    public GameObject[] Curved_Coin_Group1;

    /// <summary>
    /// Local positions captured by Get_Coin_Position and written back by All_Coin_Active, index for
    /// index.
    /// </summary>
    private Vector3[] Stright_Coin_1_Position;
    private Vector3[] Stright_Coin_2_Position;
    private Vector3[] Stright_Coin_3_Position;
    public Vector3[] Curved_Coin_1_Position;

    /// <summary>
    /// World positions, filled only by Starting_Coin_Position.
    /// </summary>
    private Vector3[] Stright_Coin_1_Design_Position;
    private Vector3[] Stright_Coin_2_Design_Position;
    private Vector3[] Stright_Coin_3_Design_Position;
    private Vector3[] Curved_Coin_1_Design_Position;


    /// <summary>
    /// Static offsets from the car's z, set by Random_Coin_Generation and read by All_Coin_Active.
    /// </summary>
    private static int stright_coin_random_pos_z;
    private static int curve_coin_random_pos_z;
    


    private bool isGet_Pos;

    public GameObject Magnet_Indication;
    private bool isMagnetCollect;
    private int isMagnetCollectID;




    public Transform Magnet;
    public bool isMagnet_Effect;

    public static int avail_coin_counter;
    private static int temp_avail_coin_counter;

    void Awake()
    {
        Instance = this;
        // A car raced for the first time after a restart re-places the coins in OnEnable, before
        // its Start, so the layout is recorded here.
        Get_Coin_Position();
    }

    void OnEnable()
    {
        if (UI_Manager.is_Restart_Flag == true)
        {
            coin_counter = 0;

            Magnet.transform.position = new Vector3(Magnet.position.x, Magnet.position.y, 200);

            // The offsets must be drawn before All_Coin_Active, which places the parents using
            // them.
            Random_Coin_Generation();
            Magnet_Move_Ahead();
            All_Coin_Active();
        }

        
    }
	// Use this for initialization
	void Start () {
        // Recaptures the layout; the values match Awake's unless coins moved in between.
        Get_Coin_Position();
        Magnet_Move_Ahead();

	}

    /// <summary>
    /// Records world positions of each coin group into the design arrays, each sized to its group.
    /// </summary>
    public void Starting_Coin_Position()
    {
        Stright_Coin_1_Design_Position = new Vector3[Stright_Coin_Group1.Length];
        Stright_Coin_2_Design_Position = new Vector3[Stright_Coin_Group2.Length];
        Stright_Coin_3_Design_Position = new Vector3[Stright_Coin_Group3.Length];
        Curved_Coin_1_Design_Position = new Vector3[Curved_Coin_Group1.Length];

        for(int i=0;i<Curved_Coin_Group1.Length;++i)
        {
            Curved_Coin_1_Design_Position[i] = Curved_Coin_Group1[i].transform.position;
        }

        for (int j = 0; j < Stright_Coin_Group1.Length; ++j)
        {
            Stright_Coin_1_Design_Position[j] = Stright_Coin_Group1[j].transform.position;
        }

        for (int k = 0; k < Stright_Coin_Group2.Length; ++k)
        {
            Stright_Coin_2_Design_Position[k] = Stright_Coin_Group2[k].transform.position;
        }

        for (int l = 0; l < Stright_Coin_Group3.Length; ++l)
        {
            Stright_Coin_3_Design_Position[l] = Stright_Coin_Group3[l].transform.position;
        }

    }
    /// <summary>
    /// Records local positions relative to each coin's parent. All_Coin_Active indexes these arrays
    /// by the group arrays, so a group must not change length after capture.
    /// </summary>
    public void Get_Coin_Position()
    {
        Stright_Coin_1_Position = new Vector3[Stright_Coin_Group1.Length];
        Stright_Coin_2_Position = new Vector3[Stright_Coin_Group2.Length];
        Stright_Coin_3_Position = new Vector3[Stright_Coin_Group3.Length];
        Curved_Coin_1_Position = new Vector3[Curved_Coin_Group1.Length];

        for (int i = 0; i < Curved_Coin_Group1.Length; ++i)
        {
            Curved_Coin_1_Position[i] = Curved_Coin_Group1[i].transform.localPosition;
        }

        for (int j = 0; j < Stright_Coin_Group1.Length; ++j)
        {
            Stright_Coin_1_Position[j] = Stright_Coin_Group1[j].transform.localPosition;
        }

        for (int k = 0; k < Stright_Coin_Group2.Length; ++k)
        {
            Stright_Coin_2_Position[k] = Stright_Coin_Group2[k].transform.localPosition;
        }

        for (int l = 0; l < Stright_Coin_Group3.Length; ++l)
        {
            Stright_Coin_3_Position[l] = Stright_Coin_Group3[l].transform.localPosition;
        }
    }
    public void Random_Coin_Generation()
    {
        // Integer bounds give 10–44 for the straight coins and 60–89 for the curved coins.
        stright_coin_random_pos_z = Random.Range(10, 45);
        curve_coin_random_pos_z = Random.Range(60, 90);
    }

    /// <summary>
    /// Hides the magnet, moves it 500–599 ahead of the car in a random lane, then shows it again.
    /// </summary>
    private void Random_Magnet_Generation()
    {
        isMagnet_Effect = true;
        Magnet_Indication.SetActive(true);
        Magnet.gameObject.SetActive(false);
        float[] x_Pos_Array = { -4, -2, 2, 4 };

        int r = Random.Range(0, x_Pos_Array.Length);
        float pos_x = x_Pos_Array[r];

        int z_offset = Random.Range(500, 600);
        Magnet.transform.position = new Vector3(pos_x, Magnet.position.y, Car[UI_Manager.car_number_final].position.z + z_offset);
        Magnet.gameObject.SetActive(true);
       
        // The IsInvoking check means a second magnet collected during the effect does not extend
        // it; the effect still ends 20 s after the first pickup.
        if (!IsInvoking("Stop_Magnet_Effect"))
        {
            Invoke("Stop_Magnet_Effect", 20);
        }
       
    }

    private void Stop_Magnet_Effect()
    {
        Magnet_Indication.SetActive(false);
        isMagnet_Effect = false;
    }

    /// <summary>
    /// Places the magnet 1500–1999 units ahead of the selected car in a random lane.
    /// </summary>
    public void Magnet_Move_Ahead()
    {
        float[] x_Pos_Array = { -4, -2, 2, 4 };

        int r = Random.Range(0, x_Pos_Array.Length);
        float pos_x = x_Pos_Array[r];

        int z_offset = Random.Range(1500, 2000);
        Magnet.transform.position = new Vector3(pos_x, Magnet.position.y, Car[UI_Manager.car_number_final].position.z + z_offset);
    }

    /// <summary>
    /// The three checks are independent, so one object could match more than one.
    /// </summary>
    void OnTriggerEnter(Collider col_enter)
    {
        if (col_enter.gameObject.tag == "CoinTag")
        {
            Sound_Manager_Script.Instance.Coin_Sound();
            Star_Particle.Play();
            coin_counter++;
            Game_Coin_Counter_Text.text = "" + coin_counter;

            // The coin is deactivated rather than destroyed, so All_Coin_Active can bring it back.
            col_enter.gameObject.SetActive(false);

        }

        if (col_enter.gameObject.name == "Track_1_Collider" || col_enter.gameObject.name == "Track_2_Collider" || col_enter.gameObject.name == "Track_3_Collider" ||
            col_enter.gameObject.name == "Track_4_Collider" || col_enter.gameObject.name == "Track_5_Collider" || col_enter.gameObject.name == "Track_6_Collider")
        {
            Random_Coin_Generation();
            All_Coin_Active();
        }


        if (col_enter.gameObject.name == "Magnet")
        {
            Sound_Manager_Script.Instance.Coin_Sound();

            Random_Magnet_Generation();
            isMagnetCollect = true;
        }
    }


    /// <summary>
    /// Reactivates the direct children of Curve_Coin and the grandchildren of Stright_Coin, its
    /// groups. It then moves both parents to the car's z plus their offsets, keeping x and y, and
    /// restores every coin's recorded local position. Example: car at 1000 with a straight offset
    /// of 30 puts Stright_Coin at z 1030.
    /// </summary>
    public void All_Coin_Active()
    {
        int StrightCoinCount = Stright_Coin.transform.childCount;

        for (int i = 0, ChildrenCount = Curve_Coin.transform.childCount; i < ChildrenCount; i++)
        {
            Transform child = Curve_Coin.transform.GetChild(i);
            child.gameObject.SetActive(true);
        }

        for (int i = 0; i < StrightCoinCount; i++)
        {
            Transform coin_Group = Stright_Coin.transform.GetChild(i);

            for (int j = 0; j < coin_Group.childCount; j++)
            {
                Transform coin = coin_Group.GetChild(j);
                coin.gameObject.SetActive(true);
            }
        }
        Stright_Coin.transform.position = new Vector3(Stright_Coin.transform.position.x, Stright_Coin.transform.position.y, Car[UI_Manager.car_number_final].transform.position.z + stright_coin_random_pos_z);
        Curve_Coin.transform.position = new Vector3(Curve_Coin.transform.position.x, Curve_Coin.transform.position.y, Car[UI_Manager.car_number_final].transform.position.z + curve_coin_random_pos_z);


        //For Stright_Coin_1

        for (int i = 0; i < Stright_Coin_Group1.Length; ++i)
        {
            Stright_Coin_Group1[i].transform.localPosition = Stright_Coin_1_Position[i];
           
        }

        //For Stright_Coin_2

        for (int i = 0; i < Stright_Coin_Group2.Length; ++i)
        {
            Stright_Coin_Group2[i].transform.localPosition = Stright_Coin_2_Position[i];
        }

        //For Stright_Coin_3
        for (int i = 0; i < Stright_Coin_Group3.Length; ++i)
        {
            Stright_Coin_Group3[i].transform.localPosition = Stright_Coin_3_Position[i];
        }

        //For Curved_coin

        for (int i = 0; i < Curved_Coin_Group1.Length; ++i)
        {
            Curved_Coin_Group1[i].transform.localPosition = Curved_Coin_1_Position[i];
        }
    }
}
