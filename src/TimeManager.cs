using System.Diagnostics;

namespace HLSLBluePlanet
{
    /// <summary>
    /// Measures the time between frames, so that spin rates can be given per millisecond.
    /// </summary>
    class TimeManager
    {
        private static TimeManager instance;

        private readonly Stopwatch clock = Stopwatch.StartNew();
        private float elapsedTime;

        public static TimeManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Milliseconds between the last two UpdateTime calls.
        /// </summary>
        public float ElapsedTime
        {
            get { return elapsedTime; }
        }

        public static void Initialize()
        {
            instance = new TimeManager();
        }

        /// <summary>
        /// Takes the time since the previous call, or since Initialize for the first one.
        /// </summary>
        public void UpdateTime()
        {
            elapsedTime = (float)clock.Elapsed.TotalMilliseconds;
            clock.Restart();
        }
    }
}
