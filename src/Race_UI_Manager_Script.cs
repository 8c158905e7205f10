using UnityEngine;
using CALBEVIK;

/// <summary>
/// The race HUD: its pause, fog and protect buttons, and the race state other scripts share.
/// </summary>
public class Race_UI_Manager_Script : MonoBehaviour
{
    public static bool isPause;
    public static bool isProtectEffect;
    public static int Car_Life_Counter;

    public Transform Pause_Screen_Target;

    /// <summary>
    /// The mirror of UI_Manager.Game_Resume_Fun: the race stops and the menu camera shows the pause
    /// screen.
    /// </summary>
    public void Action_Race_Pause_Button()
    {
        Sound_Manager_Script.Instance.Race_Btn_Sound();
        isPause = true;
        Screen_ID_Manager.Active_Screen(4);
        UI_Manager.Instance.Speed_Manager_Script_Obj.SetActive(false);
        UI_Manager.Instance.Race_UI_Cam.gameObject.SetActive(false);
        UI_Manager.Instance.Main_Cam.gameObject.SetActive(false);
        UI_Manager.Instance.UI_Cam.gameObject.SetActive(true);
        UI_Manager.Instance.UI_Cam.transform.position = Pause_Screen_Target.position;
        UI_Manager.Instance.UI_Manager_Script_Obj.SetActive(true);
        UI_Manager.Instance.Race_UI_Cam_Script_Obj.SetActive(false);
    }

    /// <summary>
    /// Uses one stored Fog item to clear the fog; isFog is cleared so the next fog can come.
    /// </summary>
    public void Action_Race_Fog_Button()
    {
        if (Use_Item("Fog_Counter_Prefs", UI_Manager.Instance.Race_Fog_Counter_Text))
        {
            Speed_Manager_Script.isFog = false;
            UI_Manager.Instance.Fake_Fog.SetActive(false);
        }
    }

    /// <summary>
    /// Uses one stored Protect item and shows the protection particle.
    /// </summary>
    public void Action_Race_Protect_Button()
    {
        if (Use_Item("Protect_Counter_Prefs", UI_Manager.Instance.Race_Protect_Counter_Text))
        {
            isProtectEffect = true;
            Track_Manager_Script.Track_Manager_Script_Instance.Protect_Particle.gameObject.SetActive(true);
            Track_Manager_Script.Track_Manager_Script_Instance.Protect_Particle.Play();
        }
    }

    /// <summary>
    /// Takes one item from the stored count and shows what is left; false when none is stored.
    /// </summary>
    bool Use_Item(string counter_key, TextMesh counter_text)
    {
        Sound_Manager_Script.Instance.Race_Btn_Sound();
        int count;
        PlayerPrefsX.GetInt(counter_key, out count);
        if (count <= 0)
        {
            return false;
        }
        count--;
        PlayerPrefsX.SetInt(counter_key, count);
        PlayerPrefsX.Save();
        counter_text.text = count.ToString();
        return true;
    }
}
