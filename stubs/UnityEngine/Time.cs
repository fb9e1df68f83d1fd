// Stand-in for the Unity engine: Time, advanced by the frame loop.
namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixedStep;
        internal static float deltaTimeValue;

        static double timeSum, fixedTimeSum, realtimeSum;

        public static float time { get { return (float)(inFixedStep ? fixedTimeSum : timeSum); } }
        /// <summary>
        /// Moved only by the seconds given to BeginFrame, unlike Unity, where it reads the real
        /// clock and keeps running between frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)realtimeSum; } }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : deltaTimeValue; }
        }

        /// <summary>A new frame: real time advances by its length, game time by the scaled length.</summary>
        internal static void BeginFrame(float seconds, float scaled)
        {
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
            frameCount = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }
}
