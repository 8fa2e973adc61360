// Stands in for the NicoNico SDK's publisher: a plain stand-in, no streaming happens; it keeps what is set on it.
using UnityEngine;

public class NicoNicoPublisher
{
    public class VideoCompositionLayout
    {
        public enum Pattern { Cover }

        public Pattern LayoutPattern;
        public Texture2D Background;
        public bool FlipX, FlipY;

        public VideoCompositionLayout(Pattern pattern, Texture2D background, bool flipX, bool flipY)
        {
            LayoutPattern = pattern; Background = background; FlipX = flipX; FlipY = flipY;
        }
    }

    readonly NicoNico owner;

    internal NicoNicoPublisher(NicoNico owner) { this.owner = owner; }

    public VideoCompositionLayout PublishVideoCompositionLayout { get; set; }
    public Rect CommentStageRect { get; set; }

    public void StartPublishing()
    {
        Debug.Log("NicoNicoPublisher.StartPublishing");
        owner.OnStartedPublishing();
    }
}
