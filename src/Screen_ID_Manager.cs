/*
 * Shows one screen at a time. Awake looks up nine screen objects by name and stores them in a
 * static array. The static Active_Screen then switches on the requested index and switches off
 * every other entry. Active_Screen depends on Awake having run first, and GameObject.Find returns
 * only active objects, so each screen must be active when Awake runs.
 */
using UnityEngine;

public class Screen_ID_Manager : MonoBehaviour {
    public static int Active_Screen_Id;

    /// <summary>
    /// The index in this array is the screen id passed to Active_Screen.
    /// </summary>
    public static GameObject[] Screen_Id = new GameObject[9];

    void Awake()
    {
        Screen_Id[0] = GameObject.Find("0_Start_Screen_Empty");
        Screen_Id[1] = GameObject.Find("1_Car_Selection_Screen");
        Screen_Id[2] = GameObject.Find("2_Option_Screen_Empty");
        Screen_Id[3] = GameObject.Find("3_Score_Board_Screen_Empty");
        Screen_Id[4] = GameObject.Find("4_Game_Pause_Screen_Empty");
        Screen_Id[5] = GameObject.Find("5_Game_Over_Screen_Empty");
        Screen_Id[6] = GameObject.Find("6_Achievements_Screen_Empty");
        Screen_Id[7] = GameObject.Find("7_Shop_Screen_Empty");
        Screen_Id[8] = GameObject.Find("8_Main_Play_Area_Screen_Empty");
    }

    //DisplayScreen
    public static void Active_Screen(int Current_Screen_Id)
    {
        Active_Screen_Id = Current_Screen_Id;
        for (int a = 0; a < Screen_Id.Length; a++)
        {
            if (a == Current_Screen_Id)
            {
                
                // A screen that is already active is left alone, so the log appears only when a
                // screen turns on.
                if (Screen_Id[a].activeInHierarchy != true)
                {
                    Screen_Id[a].SetActive(true);
                    Debug.Log("Active Screen : " + Current_Screen_Id);
                }

            }
            else
            {
                    // An id outside 0..8 matches no slot, so every screen is hidden.
                    Screen_Id[a].SetActive(false);
            }

        }//end of for loop

    }
}
