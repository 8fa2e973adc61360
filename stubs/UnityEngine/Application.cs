// Stand-in for UnityEngine.Application, Handheld and AndroidJavaClass: no device and no Java here, their calls are logged.
using System;

namespace UnityEngine
{
    public static class Application
    {
        internal static bool sQuit;

        /// <summary>
        /// Always true in this stub, unlike Unity, which gives false in the editor outside Play
        /// mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static SystemLanguage systemLanguage { get { return StandIn.Device.Language; } }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            PlayerPrefs.Save();
            sQuit = true;
        }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        public static void CaptureScreenshot(string filename) { Debug.Log("Application.CaptureScreenshot " + filename); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
    }

    public class AndroidJavaClass
    {
        readonly string mClassName;

        public AndroidJavaClass(string className) { mClassName = className; }

        public void CallStatic(string methodName, params object[] args) { Log(methodName, args); }
        /// <summary>
        /// Gives default(T) here, while Unity calls the Java method and returns its result.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return default(T); }

        void Log(string methodName, object[] args) { Debug.Log("AndroidJavaClass " + mClassName + "." + methodName + "(" + string.Join(", ", args) + ")"); }
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>Settings of the device the game thinks it runs on.</summary>
    public static class Device
    {
        /// <summary>What Application.systemLanguage reports.</summary>
        public static SystemLanguage Language { get; set; } = SystemLanguage.English;
    }
}
