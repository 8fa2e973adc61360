// Stand-in for UnityEngine.TouchScreenKeyboard: the device keyboard; the host answers it through StandIn.InputDriver.Type.
namespace UnityEngine
{
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard sOpen;
        public string text { get; set; }
        public bool done { get; internal set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
        {
            return sOpen = new TouchScreenKeyboard { text = text };
        }
    }
}
