// Stand-in for the Unity engine: Time, advanced by the frame loop.
namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixedStep;
        internal static float deltaTimeValue;

        static double timeSum, fixedTimeSum, realtimeSum;

        public static float time { get { return (float)(inFixedStep ? fixedTimeSum : timeSum); } }
        public static float fixedTime { get { return (float)fixedTimeSum; } }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)realtimeSum; } }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : deltaTimeValue; }
        }

        public static float unscaledTime
        {
            get { return realtimeSinceStartup; }
        }

        /// <summary>A new frame: real time advances by its length, game time by the scaled length.</summary>
        internal static void BeginFrame(float seconds, float scaled)
        {
            unscaledDeltaTime = seconds;
            realtimeSum += seconds;
            deltaTimeValue = scaled;
        }

        internal static void BeginFixedStep()
        {
            inFixedStep = true;
            fixedTimeSum += fixedDeltaTime;
        }

        internal static void EndFixedSteps(float scaled)
        {
            inFixedStep = false;
            timeSum += scaled;
        }

        internal static void Reset()
        {
            inFixedStep = false;
            deltaTimeValue = 0f;
            timeSum = fixedTimeSum = realtimeSum = 0;
            unscaledDeltaTime = 0f;
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }
}
