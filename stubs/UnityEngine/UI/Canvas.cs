// Stand-in for UnityEngine.Canvas: the UI root component; nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour { }
}
