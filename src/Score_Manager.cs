using UnityEngine;
using CALBEVIK;

/// <summary>
/// Keeps the wallet (Avail_Coin), the score carried on top of the distance, and the score board,
/// which holds the best scores first under the car's name.
/// </summary>
public class Score_Manager : MonoBehaviour
{
    public static Score_Manager Instance;

    /// <summary>
    /// Added to the distance to make the race score: +10 per car overtaken, zeroed on a fresh race.
    /// </summary>
    public static int final_score;

    public int Available_Coin;
    public int Temp_Available_coin;

    public TextMesh Game_Over_Score_Text;
    public TextMesh[] Score_Board_Text;

    const int Score_Board_Size = 5;

    void Awake()
    {
        Instance = this;
    }

    public int Total_Coin()
    {
        int coins;
        PlayerPrefsX.GetInt("Avail_Coin", out coins);
        return coins;
    }

    /// <summary>
    /// Adds this race's collected coins to the wallet.
    /// </summary>
    public void Coin_Collection_Fun()
    {
        Available_Coin = Total_Coin() + Coin_Manager_Script.coin_counter;
        PlayerPrefsX.SetInt("Avail_Coin", Available_Coin);
        PlayerPrefsX.Save();
    }

    /// <summary>
    /// Inserts the score into the board kept in Score_Name_N and Score_Value_N, best first.
    /// </summary>
    public static void AddScore(string car_name, int score)
    {
        int count = PlayerPrefs.GetInt("Score_Count");
        int place = 0;
        while (place < count && PlayerPrefs.GetInt("Score_Value_" + place) >= score)
        {
            place++;
        }
        if (place >= Score_Board_Size)
        {
            return;
        }
        count = Mathf.Min(count + 1, Score_Board_Size);
        for (int i = count - 1; i > place; i--)
        {
            PlayerPrefs.SetString("Score_Name_" + i, PlayerPrefs.GetString("Score_Name_" + (i - 1)));
            PlayerPrefs.SetInt("Score_Value_" + i, PlayerPrefs.GetInt("Score_Value_" + (i - 1)));
        }
        PlayerPrefs.SetString("Score_Name_" + place, car_name);
        PlayerPrefs.SetInt("Score_Value_" + place, score);
        PlayerPrefs.SetInt("Score_Count", count);
        PlayerPrefs.Save();
    }

    public static void Game_Over_Screen_Show()
    {
        Instance.Game_Over_Score_Text.text = Speed_Manager_Script.game_score.ToString();
    }

    public static void DisplayScores()
    {
        int count = PlayerPrefs.GetInt("Score_Count");
        for (int i = 0; i < Instance.Score_Board_Text.Length; i++)
        {
            Instance.Score_Board_Text[i].text = i < count ? (i + 1) + ". " + PlayerPrefs.GetString("Score_Name_" + i) + "  " + PlayerPrefs.GetInt("Score_Value_" + i) : "";
        }
    }
}
