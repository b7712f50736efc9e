/*
 * Drives the InfoGetter dialog through its named controls and checks what it records in Settings
 * and HasQuit, what it restores from a saved file at the next start, and how it handles a file
 * with a different header or one cut short. Find, SavedFile and WithTicks come from the
 * SavedFileGuard base. Each test builds its own dialogs, and the saving test reads back the file
 * that an earlier dialog in the same test wrote.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace HLSLBluePlanet.Tests
{
    public class InfoGetterTests : SavedFileGuard
    {
        /// <summary>
        /// DoEvents handles the window messages still pending after Show, before a test reads or
        /// sets any control.
        /// </summary>
        private static InfoGetter Shown()
        {
            InfoGetter dialog = new InfoGetter();
            dialog.Show();
            Application.DoEvents();
            return dialog;
        }

        /// <summary>
        /// Fills every field and proceeds. Index 6 of cboResolution is R_800x600 and index 2 of
        /// cboFSAA is F_4X, counting from 0 in the enums' order.
        /// </summary>
        private static void Choose(InfoGetter dialog, bool save)
        {
            Find<TextBox>(dialog, "txtUsername").Text = "tester";
            Find<TextBox>(dialog, "txtKey").Text = "not-a-key";
            Find<RadioButton>(dialog, "rbnFullscreen").Checked = true;
            Find<ComboBox>(dialog, "cboResolution").SelectedIndex = 6;
            Find<CheckBox>(dialog, "chkVSync").CheckState = CheckState.Unchecked;
            Find<CheckBox>(dialog, "chkFSAA").CheckState = CheckState.Checked;
            Find<ComboBox>(dialog, "cboFSAA").SelectedIndex = 2;
            Find<CheckBox>(dialog, "chkSaveInfo").Checked = save;
            Find<Button>(dialog, "btnProceed").PerformClick();
        }

        /// <summary>
        /// Unchecked becomes ThreeState.Disabled and Checked becomes Enabled, because ThreeState
        /// follows CheckState's order, so the casts give these values.
        /// </summary>
        [Fact]
        public void ProceedRecordsTheChoicesAndClearsHasQuit()
        {
            InfoGetter dialog = Shown();
            Choose(dialog, false);

            Settings settings = dialog.Settings;
            Assert.False(dialog.HasQuit);
            Assert.Equal("tester", settings.betaUser);
            Assert.Equal("not-a-key", settings.betaKey);
            Assert.True(settings.isFullscreen);
            Assert.Equal(FullscreenResolution.R_800x600, settings.resolution);
            Assert.Equal(ThreeState.Disabled, settings.usesVSync);
            Assert.Equal(ThreeState.Enabled, settings.usesFSAA);
            Assert.Equal(FSAASamples.F_4X, settings.fsaaSamples);
        }

        /// <summary>
        /// Both lists start disabled. The resolution list follows the fullscreen radio button, and
        /// the sample list is enabled only while chkFSAA is fully Checked, not Indeterminate.
        /// </summary>
        [Fact]
        public void ListsAreEnabledOnlyWithFullscreenAndCheckedFSAA()
        {
            InfoGetter dialog = Shown();
            ComboBox resolutions = Find<ComboBox>(dialog, "cboResolution");
            ComboBox samples = Find<ComboBox>(dialog, "cboFSAA");
            CheckBox fsaa = Find<CheckBox>(dialog, "chkFSAA");
            Assert.False(resolutions.Enabled);
            Assert.False(samples.Enabled);

            Find<RadioButton>(dialog, "rbnFullscreen").Checked = true;
            Assert.True(resolutions.Enabled);
            Find<RadioButton>(dialog, "rbnWindowed").Checked = true;
            Assert.False(resolutions.Enabled);

            fsaa.CheckState = CheckState.Checked;
            Assert.True(samples.Enabled);
            fsaa.CheckState = CheckState.Indeterminate;
            Assert.False(samples.Enabled);
            dialog.Close();
        }

        /// <summary>
        /// Closing without Proceed must leave HasQuit set and Settings null.
        /// </summary>
        [Fact]
        public void ClosingWithoutProceedKeepsHasQuit()
        {
            InfoGetter dialog = Shown();
            dialog.Close();

            Assert.True(dialog.HasQuit);
            Assert.Null(dialog.Settings);
        }

        /// <summary>
        /// The second dialog must show the saved choices. cboResolution must also be enabled, since
        /// the restored fullscreen button enables it.
        /// </summary>
        [Fact]
        public void SavedChoicesAreShownAtTheNextStart()
        {
            Choose(Shown(), true);

            InfoGetter next = Shown();
            Assert.Equal("tester", Find<TextBox>(next, "txtUsername").Text);
            Assert.Equal("not-a-key", Find<TextBox>(next, "txtKey").Text);
            Assert.True(Find<RadioButton>(next, "rbnFullscreen").Checked);
            Assert.Equal(6, Find<ComboBox>(next, "cboResolution").SelectedIndex);
            Assert.True(Find<ComboBox>(next, "cboResolution").Enabled);
            Assert.Equal(CheckState.Unchecked, Find<CheckBox>(next, "chkVSync").CheckState);
            Assert.Equal(CheckState.Checked, Find<CheckBox>(next, "chkFSAA").CheckState);
            Assert.Equal(2, Find<ComboBox>(next, "cboFSAA").SelectedIndex);
            next.Close();
        }

        /// <summary>
        /// With save unchecked, Proceed must write no file at SavedFile.
        /// </summary>
        [Fact]
        public void NothingIsSavedWhenSaveIsUnchecked()
        {
            Choose(Shown(), false);

            Assert.False(File.Exists(SavedFile));
        }

        /// <summary>
        /// BinaryWriter.Write(string) writes length-prefixed strings, so the file is well formed
        /// but begins with a header other than the one the next test uses. The dialog must ignore
        /// it and keep its designer defaults: empty user, windowed, V-Sync Indeterminate.
        /// </summary>
        [Fact]
        public void AnotherHeaderKeepsTheDesignerDefaults()
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(SavedFile)))
            {
                writer.Write("AnotherProgram1");
                writer.Write("key");
                writer.Write("user");
            }

            InfoGetter dialog = Shown();
            Assert.Equal("", Find<TextBox>(dialog, "txtUsername").Text);
            Assert.True(Find<RadioButton>(dialog, "rbnWindowed").Checked);
            Assert.Equal(CheckState.Indeterminate, Find<CheckBox>(dialog, "chkVSync").CheckState);
            dialog.Close();
        }

        /// <summary>
        /// The accepted header followed by a single string leaves the later fields missing, so
        /// loading fails partway and the dialog must report it.
        /// </summary>
        [Fact]
        public void AnUnreadableFileIsReported()
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(SavedFile)))
            {
                writer.Write("HLSLBluePlanetInfo1");
                writer.Write("key");
            }

            bool reported = false;
            InfoGetter dialog = null;
            // The message box appears while the constructor runs; the callback closes it so the
            // constructor can return, and Settings stays null because no choice was made.
            WithTicks(form =>
            {
                // Any other form open during the constructor is the message box.
                if (!(form is InfoGetter))
                {
                    reported = true;
                    form.Close();
                }
            }, () => dialog = new InfoGetter());

            Assert.True(reported);
            Assert.Null(dialog.Settings);
        }
    }
}
