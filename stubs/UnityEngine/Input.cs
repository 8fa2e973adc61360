// Stand-in for UnityEngine.Input, Touch and Screen: input is fed by StandIn.InputDriver each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Vector3 sMousePosition;
        internal static readonly bool[] sHeld = new bool[3], sDown = new bool[3], sUp = new bool[3];
        internal static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> sAxes = new Dictionary<string, float>();
        internal static readonly List<Touch> sTouches = new List<Touch>();

        public static Vector3 mousePosition { get { return sMousePosition; } }
        public static bool GetMouseButton(int button) { return sHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return sDown[button]; }
        public static bool GetMouseButtonUp(int button) { return sUp[button]; }
        public static bool GetKey(KeyCode key) { return sKeys.Contains(key); }
        public static bool GetButton(string buttonName) { return sAxes.TryGetValue(buttonName, out float v) && v != 0f; }
        public static float GetAxis(string axisName) { return sAxes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static int touchCount { get { return sTouches.Count; } }
        public static Touch[] touches { get { return sTouches.ToArray(); } }
        public static Touch GetTouch(int index) { return sTouches[index]; }
        public static Vector3 acceleration { get; internal set; } = new Vector3(0f, -1f, 0f);
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>The host side of Input: presses, moves and releases the mouse or a touch, and presses keys.</summary>
    public static class InputDriver
    {
        static readonly List<System.Action> sPending = new List<System.Action>();

        /// <summary>Moves the mouse to a screen point, from the next frame on.</summary>
        public static void MoveMouse(Vector2 screen) { sPending.Add(() => Input.sMousePosition = screen); }
        /// <summary>Presses a mouse button at a screen point in the next frame.</summary>
        public static void PressMouse(Vector2 screen, int button = 0)
        {
            sPending.Add(() => { Input.sMousePosition = screen; Input.sHeld[button] = true; Input.sDown[button] = true; });
        }
        /// <summary>Releases a mouse button in the next frame.</summary>
        public static void ReleaseMouse(int button = 0) { sPending.Add(() => { Input.sHeld[button] = false; Input.sUp[button] = true; }); }
        /// <summary>Presses and releases at a screen point: down in the next frame, up in the frame after.</summary>
        public static void Tap(Vector2 screen)
        {
            PressMouse(screen);
            sPending.Add(null);
            ReleaseMouse();
        }

        /// <summary>Sets an axis (e.g. "Mouse ScrollWheel") from the next frame on.</summary>
        public static void SetAxis(string axisName, float value) { sPending.Add(() => Input.sAxes[axisName] = value); }

        /// <summary>Sets the touches seen in the next frame (empty for none).</summary>
        public static void SetTouches(params Touch[] touches) { sPending.Add(() => { Input.sTouches.Clear(); Input.sTouches.AddRange(touches); }); }

        /// <summary>Holds a key down from the next frame until ReleaseKey.</summary>
        public static void PressKey(KeyCode key) { sPending.Add(() => { Input.sKeys.Add(key); }); }
        public static void ReleaseKey(KeyCode key) { sPending.Add(() => { Input.sKeys.Remove(key); }); }
        /// <summary>Types text into the open on-screen keyboard and closes it (done) in the next frame.</summary>
        public static void Type(string text) { sPending.Add(() => { TouchScreenKeyboard k = TouchScreenKeyboard.sOpen; if (k != null) { k.text = text; k.done = true; } }); }

        /// <summary>Applies the queued input up to the next frame mark (a null entry).</summary>
        internal static void BeginFrame()
        {
            while (sPending.Count > 0)
            {
                System.Action a = sPending[0];
                sPending.RemoveAt(0);
                if (a == null) break;
                a();
            }
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) Input.sDown[i] = Input.sUp[i] = false;
        }

        internal static void Reset()
        {
            sPending.Clear(); EndFrame();
            for (int i = 0; i < 3; i++) Input.sHeld[i] = false;
            Input.sKeys.Clear(); Input.sAxes.Clear(); Input.sTouches.Clear(); Input.sMousePosition = Vector3.zero;
        }
    }
}
