// Stands in for the engine's Time: the game clock the frame loop advances.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float fixedTime { get; internal set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; private set; }

        internal static float levelLoadTime;

        public static float timeSinceLevelLoad
        {
            get { return time - levelLoadTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return EngineHost.RealSeconds; }
        }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        // One frame passes: unscaled time by the frame's length, game time by it times the time scale.
        internal static void Advance(float frameSeconds)
        {
            frameCount++;
            unscaledDeltaTime = frameSeconds;
            unscaledTime += frameSeconds;
            deltaTime = frameSeconds * scale;
            time += deltaTime;
        }
    }
}
