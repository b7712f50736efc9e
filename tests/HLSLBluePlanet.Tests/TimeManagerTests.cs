/*
 * Checks that ElapsedTime holds the milliseconds between the two latest UpdateTime calls. It uses
 * a 200 ms sleep, then an immediate second update.
 */
using System.Threading;
using Xunit;

namespace HLSLBluePlanet.Tests
{
    public class TimeManagerTests
    {
        [Fact]
        public void ElapsedTimeIsTheMillisecondsSinceThePreviousUpdate()
        {
            TimeManager.Initialize();
            Thread.Sleep(200);
            TimeManager.Instance.UpdateTime();
            float slept = TimeManager.Instance.ElapsedTime;
            TimeManager.Instance.UpdateTime();

            // The 1000 ms ceiling allows for a slow scheduler.
            Assert.InRange(slept, 200f, 1000f);
            Assert.InRange(TimeManager.Instance.ElapsedTime, 0f, 100f);
        }
    }
}
