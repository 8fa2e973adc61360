// Stand-in for UnityEngine.AudioClip and AudioSource: plain holders of what is set on them; nothing is heard.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal float mLength;

        public float length { get { return mLength; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, mLength = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        internal bool mPlaying;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get { return mPlaying; } }

        public void Play() { mPlaying = clip != null; }
        public void Stop() { mPlaying = false; }
        /// <summary>
        /// Empty here, while Unity plays the clip once alongside the source's current sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }
}
