// Stand-in for UnityEngine.Animation: a component with no clips here, so nothing ever plays.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool isPlaying { get { return false; } }
        public bool Play() { return false; }
    }
}
