using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The tests share the saved-settings file and the forms' thread state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HLSLBluePlanet.Tests
{
    /// <summary>
    /// Keeps the user's own saved settings aside while a test runs, and puts them back after.
    /// </summary>
    public abstract class SavedFileGuard : IDisposable
    {
        protected static readonly string SavedFile = Path.GetTempPath() + "HLSLBluePlanetInfo.dat";
        private static readonly string UserFile = SavedFile + ".user";

        protected SavedFileGuard()
        {
            if (File.Exists(SavedFile))
            {
                File.Move(SavedFile, UserFile);
            }
        }

        public virtual void Dispose()
        {
            File.Delete(SavedFile);
            if (File.Exists(UserFile))
            {
                File.Move(UserFile, SavedFile);
            }
        }

        protected static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls[name];
        }

        /// <summary>
        /// Runs the action on every open form at each tick, while the given code runs its message loop.
        /// </summary>
        protected static void WithTicks(Action<Form> onTick, Action run)
        {
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Array.ForEach(Application.OpenForms.Cast<Form>().ToArray(), onTick);
                };
                timer.Start();
                run();
            }
        }
    }
}
