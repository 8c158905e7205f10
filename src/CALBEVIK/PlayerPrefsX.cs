using UnityEngine;

namespace CALBEVIK
{
    /// <summary>
    /// PlayerPrefs under the same keys, so PlayerPrefs.HasKey sees what this writes.
    /// </summary>
    public static class PlayerPrefsX
    {
        public static void GetInt(string key, out int value) { value = PlayerPrefs.GetInt(key); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}
