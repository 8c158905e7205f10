/*
 * Plays one whole race from the home screen until it ends and checks three things. The coins it
 * collects reach the stored wallet, the final score reaches the game over label, and the score
 * board lists that score in first place.
 */
using CALBEVIK;
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
    [Fact]
    public void A_finished_race_fills_the_wallet_and_the_score_board()
    {
        Do("Action_Start_Play_Button", "Action_Game_Play_Button", "wait 4", "press UpArrow", "wait 3", "press LeftArrow", "wait 6");
        int coins = Coin_Manager_Script.coin_counter;
        Assert.True(coins > 0);
        Assert.Equal(5, Screen_ID_Manager.Active_Screen_Id);
        // The wallet starts empty in each test's fresh PlayerPrefs file, so the stored total
        // equals the coins picked up in this one race.
        Assert.Equal(coins, Score_Manager.Instance.Total_Coin());
        Assert.Equal(Speed_Manager_Script.game_score.ToString(), Get<TextMesh>("Game_Over_Score_Text").text);
        Do("Action_Game_Over_Menu_Button", "Action_Score_Button");
        Assert.Equal("1. Falcon  " + Speed_Manager_Script.game_score, Get<TextMesh>("Score_Board_Text_1").text);
    }
}
