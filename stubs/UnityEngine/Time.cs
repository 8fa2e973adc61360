// Stand-in for UnityEngine.Time: frame time advanced by the player loop (scaled by timeScale).
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float maximumDeltaTime = 1f / 3f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // Moves only by each frame step here; Unity's realtimeSinceStartup reads the real
            // clock whenever it is queried.
            realtimeSinceStartup += dt;
            deltaTime = Mathf.Min(dt, maximumDeltaTime) * timeScale;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            timeScale = 1f; deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0f; frameCount = 0;
        }
    }
}
