// Stand-in for Unity's Time: a fixed frame of 1/60 s; deltaTime is that frame times timeScale, and
// Time.time is the scaled time since the start.
namespace UnityEngine
{
    public static class Time
    {
        private const float Frame = 1f / 60f;

        // Tolerance when comparing accumulated time with a due time (WaitForSeconds, Invoke).
        internal const double Epsilon = 1e-6;

        internal static double scaledTime;

        public static float timeScale { get; set; } = 1;

        public static float deltaTime => Frame * timeScale;

        public static float unscaledDeltaTime => Frame;

        public static float time => (float)scaledTime;

        internal static void Advance() => scaledTime += timeScale / 60.0;

        internal static void ResetAll()
        {
            scaledTime = 0;
            timeScale = 1;
        }
    }
}
