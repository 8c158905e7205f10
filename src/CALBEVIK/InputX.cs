/*
 * Each query reaches Unity's Input only while the static enabled flag is true, so a single
 * assignment elsewhere mutes keys, mouse buttons and the pointer position together. Button queries
 * then read false and the position reads Vector3.zero.
 */
using UnityEngine;

namespace CALBEVIK
{
    /// <summary>
    /// The engine's input, answering nothing while enabled is false (during the countdown and a crash).
    /// </summary>
    public static class InputX
    {
        public static bool enabled = true;

        public static bool GetKey(KeyCode key) { return enabled && Input.GetKey(key); }
        public static bool GetKeyDown(KeyCode key) { return enabled && Input.GetKeyDown(key); }
        public static bool GetKeyUp(KeyCode key) { return enabled && Input.GetKeyUp(key); }
        public static bool GetMouseButton(int button) { return enabled && Input.GetMouseButton(button); }
        public static bool GetMouseButtonDown(int button) { return enabled && Input.GetMouseButtonDown(button); }
        public static bool GetMouseButtonUp(int button) { return enabled && Input.GetMouseButtonUp(button); }
        /// <summary>
        /// While muted, code that converts this position sees the screen's lower-left corner.
        /// </summary>
        public static Vector3 mousePosition { get { return enabled ? Input.mousePosition : Vector3.zero; } }
    }
}
