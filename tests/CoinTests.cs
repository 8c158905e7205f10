/*
 * Tests coin pickup, the moving of the two coin strips as the car nears the end of track pieces,
 * and the magnet power-up. Each test drives a race through the scene and checks counters, text,
 * sounds and object positions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinTests : GameTest
{
    float Car_Z => Scene.Cars[0].position.z;
    GameObject[] Coins => Scene.Stright_Coin.GetComponentsInChildren().Concat(Scene.Curve_Coin.GetComponentsInChildren()).ToArray();

    [Fact]
    public void A_touched_coin_counts_once_with_its_sound_and_stars_and_hides()
    {
        StartRace();
        Do("wait 1");
        int collected = Coin_Manager_Script.coin_counter;
        Assert.True(collected > 0);
        Assert.Equal(collected.ToString(), Get<TextMesh>("Game_Coin_Counter_Text").text);
        Assert.Equal(collected, Coins.Count(c => !c.activeSelf));
        Assert.Equal("Coin", Sound_Manager_Script.Instance.Coin_Audio_Source.lastOneShot.name);
        Assert.True(Scene.Cars[0].Find_Particle("Star_Particle").isPlaying);
        Do("wait 1");
        Assert.Equal(collected, Coin_Manager_Script.coin_counter);
    }

    [Fact]
    public void The_first_six_piece_ends_bring_every_coin_back_ahead()
    {
        StartRace();
        Do("wait 1");
        for (int n = 0; n < 12; n++)
        {
            // This is the 1-based index in Scene.Tracks of the active piece that starts at z =
            // 672·n. When no piece matches, FindIndex gives -1, so piece is 0 and the first branch
            // is taken.
            int piece = System.Array.FindIndex(Scene.Tracks, t => t.activeSelf && t.transform.position.z == 672 * n) + 1;
            float coins_z = Scene.Stright_Coin.position.z;
            // 609 leaves the followed point 63 short of this piece's end at 672·(n+1).
            Scene.Car_To_Be_Follow.position = new Vector3(0, 0, 672 * n + 609);
            Do("wait 0.05");
            if (piece <= 6)
            {
                Assert.InRange(Scene.Stright_Coin.position.z - Car_Z, 5, 45);
                Assert.InRange(Scene.Curve_Coin.position.z - Car_Z, 55, 90);
                Assert.All(Coins, c => Assert.True(c.activeSelf));
            }
            else Assert.Equal(coins_z, Scene.Stright_Coin.position.z);
        }
    }

    [Fact]
    public void The_magnet_waits_ahead_and_its_pickup_shows_the_indicator_for_20_seconds()
    {
        StartRace();
        var magnet = Scene.Magnet.transform;
        Assert.InRange(magnet.position.z - Car_Z, 1490, 2000);
        Do("press UpArrow", "wait 1");
        magnet.position = new Vector3(0, 1.9f, Car_Z + 3);
        Do("wait 0.1");
        Assert.True(Object("Magnet_Indication").activeSelf);
        Assert.True(Get<Coin_Manager_Script>("Player_Car_1").isMagnet_Effect);
        Assert.InRange(magnet.position.z - Car_Z, 495, 600);
        Assert.Contains(magnet.position.x, new float[] { -4, -2, 2, 4 });
        Do("wait 10");
        magnet.position = new Vector3(0, 1.9f, Car_Z + 3);
        // The second pickup does not extend the effect. The indicator is still on about 19.9
        // seconds after the first pickup and is gone by 20.1 seconds.
        Do("wait 9.8");
        Assert.True(Object("Magnet_Indication").activeSelf);
        Do("wait 0.2");
        Assert.False(Object("Magnet_Indication").activeSelf);
    }
}

static class CoinSceneExtensions
{
    /// <summary>
    /// Walks the hierarchy depth first and yields only childless objects. For a strip whose
    /// children are groups of coins, it gives the coins, not the groups or the strip itself.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<GameObject> GetComponentsInChildren(this Transform t) =>
        Enumerable.Range(0, t.childCount).Select(t.GetChild).SelectMany(c => c.childCount > 0 ? c.GetComponentsInChildren() : new[] { c.gameObject });
}
