/*
 * Moves this object forward at trans_speed while the shared isAI_Move flag is set, and recycles
 * seven AI cars ahead of the selected player car each time the player passes one, awarding ten
 * points with a floating label. OnEnable sets isAI_Move, which also lets AI_Manager cars move. The
 * player car is chosen from Player_Car by UI_Manager.car_number_final.
 */
using UnityEngine;

public class AI_Movement_Script : MonoBehaviour {
    public CALBEVIK.AISAnimationCurve ani_curve;
    private Transform _Trans;
    /// <summary>
    /// Units per second, since it is multiplied by Time.deltaTime.
    /// </summary>
    public float trans_speed =10f;
    private float random_ai_speed;

    public Transform[] AI_Car;
    private float ai_z;
    private float ai_x;

    /// <summary>
    /// Lane x values used when a passed car is recycled.
    /// </summary>
    private float[] x_Pos_Array = { -1.5f, -0.5f, 0.5f, 1.5f };

    private int count;
    private bool isOverTake;
    public Transform[] Player_Car;

    private bool isAllAIActived;
    private bool AI_Activation_Flag;
    /// <summary>
    /// Player z the player must pass before the next car activates; it grows by 100 per activation.
    /// </summary>
    private int AI_Activation_Int = 300;
    private int AI_Activation_ID;

    public Transform Ten_Score_Text;
    public GameObject Ten_Score_Origin;
    public GameObject Ten_Score_Target;
    private GameObject Ten_Temp;


	/// <summary>
	/// Raises the enable event.
	/// </summary>
    void OnEnable()
    {
        _Trans = transform;
        Track_Manager_Script.isAI_Move = true;
    }

	/// <summary>
	/// Update is called once per frame.
	/// </summary>
    void Update()
    {
        if (Track_Manager_Script.isAI_Move == true)
        {
            _Trans.Translate(Vector3.forward * trans_speed * Time.deltaTime);
        }
        AI_Forward();
    }

    /// <summary>
    /// Enables cars one at a time: each time the player's z passes the threshold (300, then 400,
    /// 500 and so on), AI_Car[AI_Activation_ID] is activated. Once the ID reaches 8, isAllAIActived
    /// stops any further checks, so AI_Car needs at least 8 entries.
    /// </summary>
    void AI_Activation()
    {
        if (isAllAIActived == false)
        {
            if (Player_Car[UI_Manager.car_number_final].transform.position.z > AI_Activation_Int && AI_Activation_Flag == false)
            {
                if (AI_Activation_ID < 8)
                {
                    Debug.Log("Active AI : " + AI_Activation_ID);
                    AI_Activation_Flag = true;
                    AI_Activation_Int = AI_Activation_Int + 100;
                    AI_Car[AI_Activation_ID].gameObject.SetActive(true);
                    AI_Activation_ID = AI_Activation_ID + 1;

                    AI_Activation_Flag = false;
                }
                else
                {
                    isAllAIActived = true;
                }
            }
        }

    }

    /// <summary>
    /// For each of AI_Car[0] to AI_Car[6], if the player is more than 6 units ahead in z, the car
    /// jumps forward from its own z into a new lane: car 0 by 30–49, car 1 by 60–79, up to car 6 by
    /// 230–249. Example: player at 120 and car 0 at 113 gives 114 &gt; 113, so car 0 moves to
    /// 143–162. A car still behind after its jump is moved and scored again on the next frame.
    /// </summary>
    void AI_Forward()
    {
        if (Player_Car[UI_Manager.car_number_final].position.z-6 > AI_Car[0].position.z && isOverTake == false)
        {
            isOverTake = true;

            int r = Random.Range(0, x_Pos_Array.Length);
            ai_x = x_Pos_Array[r];

            // Random.Range with int bounds returns an int, which is stored as a float.
            ai_z = Random.Range(30, 50);

            AI_Car[0].transform.position = new Vector3(ai_x, AI_Car[0].position.y, AI_Car[0].position.z + ai_z);
            Ten_Animation();

            isOverTake = false;
        }

        if (Player_Car[UI_Manager.car_number_final].position.z - 6 > AI_Car[1].position.z && isOverTake == false)
        {
            isOverTake = true;

            int r = Random.Range(0, x_Pos_Array.Length);
            ai_x = x_Pos_Array[r];

            ai_z = Random.Range(60, 80);

            AI_Car[1].transform.position = new Vector3(ai_x, AI_Car[1].position.y, AI_Car[1].position.z + ai_z);
            Ten_Animation();
            isOverTake = false;

        }

        if (Player_Car[UI_Manager.car_number_final].position.z - 6 > AI_Car[2].position.z && isOverTake == false)
        {
            isOverTake = true;

            int r = Random.Range(0, x_Pos_Array.Length);
            ai_x = x_Pos_Array[r];

            ai_z = Random.Range(100, 120);

            AI_Car[2].transform.position = new Vector3(ai_x, AI_Car[2].position.y, AI_Car[2].position.z + ai_z);
            Ten_Animation();
            isOverTake = false;

        }

        if (Player_Car[UI_Manager.car_number_final].position.z - 6 > AI_Car[3].position.z && isOverTake == false)
        {
            isOverTake = true;

            int r = Random.Range(0, x_Pos_Array.Length);
            ai_x = x_Pos_Array[r];

            ai_z = Random.Range(130, 150);

            AI_Car[3].transform.position = new Vector3(ai_x, AI_Car[3].position.y, AI_Car[3].position.z + ai_z);
            Ten_Animation();
            isOverTake = false;

        }

        if (Player_Car[UI_Manager.car_number_final].position.z - 6 > AI_Car[4].position.z && isOverTake == false)
        {
            isOverTake = true;

            int r = Random.Range(0, x_Pos_Array.Length);
            ai_x = x_Pos_Array[r];

            ai_z = Random.Range(170, 190);

            AI_Car[4].transform.position = new Vector3(ai_x, AI_Car[4].position.y, AI_Car[4].position.z + ai_z);
            Ten_Animation();
            isOverTake = false;

        }

        if (Player_Car[UI_Manager.car_number_final].position.z - 6 > AI_Car[5].position.z && isOverTake == false)
        {
            isOverTake = true;

            int r = Random.Range(0, x_Pos_Array.Length);
            ai_x = x_Pos_Array[r];

            ai_z = Random.Range(200, 220);

            AI_Car[5].transform.position = new Vector3(ai_x, AI_Car[5].position.y, AI_Car[5].position.z + ai_z);
            Ten_Animation();
            isOverTake = false;

        }

        if (Player_Car[UI_Manager.car_number_final].position.z - 6 > AI_Car[6].position.z && isOverTake == false)
        {
            isOverTake = true;

            int r = Random.Range(0, x_Pos_Array.Length);
            ai_x = x_Pos_Array[r];

            ai_z = Random.Range(230, 250);

            AI_Car[6].transform.position = new Vector3(ai_x, AI_Car[6].position.y, AI_Car[6].position.z + ai_z);
            Ten_Animation();
            isOverTake = false;

        }
    }

    /// <summary>
    /// Same floating ten-point label and score increment as in AI_Manager.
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

    /// <summary>
    /// Destroy removes objects at the end of the frame. It takes every "Ten"-tagged label in the
    /// scene, including those spawned by AI_Manager.
    /// </summary>
    void Ten_Hide_Fun()
    {
        GameObject[] Ten_Arr = GameObject.FindGameObjectsWithTag("Ten");

        foreach (GameObject Ten in Ten_Arr)
        {
            Destroy(Ten);
        }
    }


    
}
