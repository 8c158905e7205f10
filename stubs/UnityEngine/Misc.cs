// Stand-in for the Unity engine (UnityEngine), which cannot run here: input, logging, screen,
// immediate-mode GUI, layers and PlayerPrefs. The host sets the input and the PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, UpArrow, LeftArrow, RightArrow }

    public enum TextAnchor { UpperLeft }

    [AttributeUsage(AttributeTargets.All)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<int> buttons = new HashSet<int>(), buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
        static float wheel;
        public static Vector3 mousePosition;
        public static Vector3 acceleration;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => buttons.Contains(button);
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);
        public static float GetAxis(string axis) => axis == "Mouse ScrollWheel" ? wheel : 0f;

        /// <summary>Host side: a key pressed or released before the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        /// <summary>Host side: a mouse button pressed or released before the next frame.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && buttons.Add(button)) buttonsDown.Add(button);
            if (!pressed && buttons.Remove(button)) buttonsUp.Add(button);
        }

        /// <summary>Host side: the wheel turned by this much during the next frame.</summary>
        public static void Scroll(float delta) => wheel += delta;

        internal static void EndFrame()
        {
            down.Clear(); up.Clear(); buttonsDown.Clear(); buttonsUp.Clear();
            wheel = 0f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception e)
        {
            Engine.Errors.Add(e);
            Console.Error.WriteLine(e);
        }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>What OnGUI drew in the last frame, for the host to print.</summary>
        public static List<(Rect rect, string text)> Drawn = new List<(Rect, string)>();
        public static void Label(Rect position, string text, GUIStyle style) => Drawn.Add((position, text));
    }

    public static class LayerMask
    {
        /// <summary>The project's layers by index; the host names its own from index 8.</summary>
        public static string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
        public static int NameToLayer(string layerName) => Array.IndexOf(Names, layerName);
    }

    /// <summary>Kept in a file, one key per line, so saved values survive a restart.</summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        /// <summary>Host side: the file the values live in.</summary>
        public static string FilePath
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => Values[key] = value.Replace('\n', ' ').Replace('\t', ' ');
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
    }
}
