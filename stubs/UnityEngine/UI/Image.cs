// Stand-in for UnityEngine.UI.Image: a UI image component; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}
