using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace HLSLBluePlanet.Tests
{
    public class ProgramTests : SavedFileGuard
    {
        // The engine's debug file, in the folder of the program that runs the tests.
        private static readonly string DebugFile = Path.Combine(Application.StartupPath, "Debug.txt");

        public override void Dispose()
        {
            File.Delete(DebugFile);
            base.Dispose();
        }

        // Runs Program.Main, answering its dialog with the given choices, or closing it when there
        // are none, and closing the Viewport window once it has drawn a few frames.
        private static void RunMain(CheckState vSync, CheckState fsaa, bool proceed)
        {
            // Without this, a log left by an earlier run could satisfy the assertions; File.Delete
            // does nothing when the file is absent.
            File.Delete(DebugFile);
            int viewportTicks = 0;
            // viewportTicks counts the callbacks that find the Viewport open, and the fifth one
            // closes it so that Main can return. EntryPoint.Invoke passes no arguments, which
            // suits only a Main without parameters.
            WithTicks(form =>
            {
                if (form is InfoGetter && proceed)
                {
                    Find<TextBox>(form, "txtUsername").Text = "tester";
                    Find<TextBox>(form, "txtKey").Text = "not-a-key";
                    Find<CheckBox>(form, "chkVSync").CheckState = vSync;
                    Find<CheckBox>(form, "chkFSAA").CheckState = fsaa;
                    Find<CheckBox>(form, "chkSaveInfo").Checked = false;
                    Find<Button>(form, "btnProceed").PerformClick();
                }
                else if (form is InfoGetter || (form is Viewport && ++viewportTicks == 5))
                {
                    form.Close();
                }
            }, () => typeof(Viewport).Assembly.EntryPoint.Invoke(null, null));
        }

        /// <summary>
        /// Indeterminate means driver default, so nothing is logged for that setting, while
        /// Unchecked still calls the setter with false. The sample count is 8 in both FSAA rows
        /// because cboFSAA is left untouched and the stub logs the enum's value.
        /// </summary>
        [Theory]
        [InlineData(CheckState.Checked, CheckState.Unchecked, "V-Sync on", "Antialiasing off, 8 samples")]
        [InlineData(CheckState.Unchecked, CheckState.Indeterminate, "V-Sync off", null)]
        [InlineData(CheckState.Indeterminate, CheckState.Checked, null, "Antialiasing on, 8 samples")]
        public void ProceedStartsTheEngineAsConfiguredUntilTheViewportCloses(CheckState vSync, CheckState fsaa,
            string vSyncLine, string fsaaLine)
        {
            RunMain(vSync, fsaa, true);

            string[] log = File.ReadAllLines(DebugFile);
            // SetDebugFile empties the log and the beta key is the first thing logged, so it comes
            // before the windowed start.
            Assert.Equal("Beta key for user \"tester\" refused: running unlicensed", log[0]);
            Assert.StartsWith("Started windowed at ", log[1]);
            // An expected line, where one is given, must be present in the log.
            Assert.Equal(vSyncLine != null, log.Contains(vSyncLine));
            Assert.Equal(fsaaLine != null, log.Contains(fsaaLine));
            // Every form, the dialog and the Viewport alike, must be closed once Main returns.
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void TheSceneLoadsEveryTextureModelAndEffectFromTheSearchDirectory()
        {
            RunMain(CheckState.Indeterminate, CheckState.Indeterminate, true);

            // Run from the test host's folder, the search directory holds none of the media, so
            // each file that the scene asks for is logged as missing.
            string media = Path.GetFullPath(Path.Combine(Application.StartupPath, "../../Media"));
            string[] files =
            {
                "CloudsEast.dds", "CloudsWest.dds", "CloudsNormal.dds", "MoonNormal.dds", "MoonDiffuse.dds",
                "EarthParallax.dds", "Stars.dds", "EarthEmissive.dds", "DiffuseSpecEast.dds", "DiffuseSpecWest.dds",
                "Sun.dds", "SunGlow.dds", "SkySphere.TVM", "../PlanetShader.fx", "../SatelliteShader.fx",
                "../CloudsShader.fx", "../AtmosphereShader.fx"
            };
            string log = File.ReadAllText(DebugFile);
            foreach (string file in files)
            {
                // The stub's Find logs the full path of each missing file, so each name must
                // appear resolved in this way.
                Assert.Contains("File not found: " + Path.GetFullPath(Path.Combine(media, file)), log);
            }
        }

        [Fact]
        public void ClosingTheDialogEndsMainBeforeTheEngineStarts()
        {
            RunMain(CheckState.Indeterminate, CheckState.Indeterminate, false);

            // The absence of a debug file shows that Main returned before it set up the engine.
            Assert.False(File.Exists(DebugFile));
            Assert.Empty(Application.OpenForms);
        }
    }
}
