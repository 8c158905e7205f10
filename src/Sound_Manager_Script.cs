/*
 * Plays the game's sounds for other scripts, which reach it through the static Instance set in
 * Awake. Game_AudioSource[0] carries the looping background track: the menu clip, or a per-car
 * clip on the car screen. Game_AudioSource[1] is shared by button clicks, the looping engine, the
 * rolling sound and the countdown, so each of these cuts off the one before. The coin, brake and
 * race-button sounds have their own sources and can overlap the engine. Engine pitch is kept in
 * the static CarPitch, which other code changes and Car_Pitch_Setup copies onto source 1.
 */
using UnityEngine;

public class Sound_Manager_Script : MonoBehaviour 
{
    /// <summary>
    /// Assigned in Awake, so callers need this object to have woken first; if several copies exist,
    /// the last one to wake is used.
    /// </summary>
    public static Sound_Manager_Script Instance;

    public AudioSource[] Game_AudioSource;
    public AudioClip[] Game_AudioClip;
    public AudioSource Coin_Audio_Source;
    public AudioSource Break_AudioSource;

    public AudioSource Race_Btn_Audio_Source;

    /// <summary>
    /// Shared engine pitch, in the range CarMinPitch to CarMaxPitch; it only reaches the audio when
    /// Car_Pitch_Setup is called.
    /// </summary>
    public static float CarPitch = 1;
    public static float CarMinPitch = 1;
    public static float CarMaxPitch = 2.8f;

    void Awake ()
    {
        Instance = this;
    }


    public void Start_Main_Screen_BG_Sound()
    {
        Game_AudioSource[0].Stop();

        Game_AudioSource[0].clip = Game_AudioClip[0];

        Game_AudioSource[0].loop = true;

        Game_AudioSource[0].Play();
    }

    public void Stop_Main_Screen_BG_Sound()
    {
        Game_AudioSource[0].Stop();
    }

    public void Race_Btn_Sound()
    {
        // Stopping first makes a fast second press restart the clip from its start.
        Race_Btn_Audio_Source.Stop();

        Race_Btn_Audio_Source.Play();
    }

    public void Btn_Sound()
    {
        Game_AudioSource[1].loop  = false;

        Game_AudioSource[1].clip = Game_AudioClip[1];

        Game_AudioSource[1].Play();
    }

    public void Play_Btn_Sound()
    {
        Game_AudioSource[1].loop  = false;

        Game_AudioSource[1].clip = Game_AudioClip[1];

        Game_AudioSource[1].Play();
    }


    public void Coin_Sound()
    {
        // PlayOneShot on a source of its own lets quick coin pickups overlap instead of cutting
        // each other off.
        Coin_Audio_Source.PlayOneShot(Game_AudioClip[14]);
    }

    public void Car_BG_Sound()
    {
        Game_AudioSource[0].Stop();

        Game_AudioSource[0].pitch = 1;

        // The clip follows the selected car, e.g. selected_car_number 2 plays clip 5.
        Game_AudioSource[0].clip = Game_AudioClip[UI_Manager.selected_car_number + 3];

        Game_AudioSource[0].loop = true;

        Game_AudioSource[0].Play();
    }

    public void Car_Sound()
    {
        Game_AudioSource[1].Stop();

        // The engine loop follows the final car, e.g. car_number_final 3 plays clip 11.
        Game_AudioSource[1].clip = Game_AudioClip[UI_Manager.car_number_final + 8];
        
        Game_AudioSource[1].loop = true;

        Game_AudioSource[1].Play();
    }

    public void Car_Break()
    {
        Break_AudioSource.Play();
    }

    public void Car_Sound_Off()
    {
        // Pitch goes back to 1 so the next Car_Sound starts at normal pitch whatever CarPitch
        // reached.
        Game_AudioSource[1].pitch = 1f;
        Game_AudioSource[1].Stop(); 
    }

    public void Car_Relling_Sound()
    {
        // Stopping source 1 ends the looping engine before the one-shot plays.
        Game_AudioSource[1].Stop();

        Game_AudioSource[1].loop = false;

        Game_AudioSource[1].clip = Game_AudioClip[13];

        Game_AudioSource[1].PlayOneShot(Game_AudioClip[13]);
    }

    public void Car_Pitch_Setup()
    {
        Game_AudioSource[1].pitch = CarPitch;
    }

    public void Three_Two_One()
    {
        // Ends any engine loop; the countdown caller restarts it with Car_Sound once the count is
        // over.
        Game_AudioSource[1].Stop();

        Game_AudioSource[1].loop = false;

        Game_AudioSource[1].clip = Game_AudioClip[15];

        Game_AudioSource[1].PlayOneShot(Game_AudioClip[15]);
    }
}
