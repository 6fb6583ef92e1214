/*
 * Tests what the main window does at start and from its Options, Help, About and Exit menu items,
 * reading and writing the saved settings. Settings.Default is shared by every test, so the tests
 * that change the language or the folders put back what later tests expect, and the test that
 * moves the current directory restores it in finally.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XPause.Properties;
using Xunit;

namespace XPause.Tests
{
    /// <summary>Start, options, help and about, exit.</summary>
    public class StartTests : MainWindowTest
    {
        [Fact]
        public void TheFirstRunSavesDefaultFoldersAndLanguage()
        {
            // Blank settings make constructing frmMain fill in and save defaults; Reload then
            // shows what was saved, not what is in memory.
            Settings.Default.LogFolder = "";
            Settings.Default.Lang = "";
            new frmMain().Dispose();
            Settings.Default.Reload();
            Assert.Equal(Path.Combine(Application.StartupPath, "Logs"), Settings.Default.LogFolder);
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Settings.Default.FSPFolder);
            Assert.Equal(CultureInfo.InstalledUICulture.Name, Settings.Default.Lang);
            Assert.Equal(Ui.S("S9"), form.MenuItem13.Text);
            form.txtWPT.Text = "KSEA";
            Ui.Call(form, "btSWpt_Click");
            Assert.Single(form.lstWPT.Items);

            // Started where FSXNav.bin isn't: the error, then searches that find nothing.
            string here = Environment.CurrentDirectory;
            // An empty temp folder becomes the current directory; the finally puts the old one
            // back, because the other tests' windows need what is found there.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            try
            {
                frmMain nodb = null;
                Assert.Single(Ui.Modal(() => nodb = new frmMain()));
                nodb.txtWPT.Text = "KSEA";
                Assert.Equal(new[] { Ui.S("S3") }, Ui.Modal(() => Ui.Call(nodb, "btSWpt_Click")));
                // Leaving the destination box with KPDX also gives a box of its own when nothing
                // could be loaded at start.
                Assert.Equal(new[] { Ui.S("S29") }, Ui.Modal(() => Assert.True(Ui.Leave(nodb, Ui.Get<TextBox>(nodb, "txtApt"), "KPDX", "txtApt_Validating"))));
                nodb.Dispose();
            }
            finally
            {
                Environment.CurrentDirectory = here;
            }
        }

        [Fact]
        public void OptionsShowTheSettingsAndOKKeepsThemForTheNextStart()
        {
            string folder = Path.Combine(Path.GetTempPath(), "XPause-logs");
            Settings.Default.LogFolder = "/tmp/logs";
            Settings.Default.Lang = "en-US";
            Settings.Default.Save();
            // The dialog is handled inside the modal call: it opens with the saved folder and
            // language index 0, and Cancel keeps the saved folder although its text was changed.
            Ui.Modal(() => Ui.Call(form, "menuItem18_Click"), (Action<Form>)(f =>
            {
                Assert.Equal("/tmp/logs", Ui.Get<TextBox>(f, "txtLogFolder").Text);
                Assert.Equal(0, Ui.Get<ComboBox>(f, "cbLang").SelectedIndex);
                Ui.Get<TextBox>(f, "txtLogFolder").Text = folder;
                Ui.Get<Button>(f, "btCancel").PerformClick();
            }));
            Settings.Default.Reload();
            Assert.Equal("/tmp/logs", Settings.Default.LogFolder);

            Ui.Modal(() => Ui.Call(form, "menuItem18_Click"), (Action<Form>)(f =>
            {
                Ui.Get<TextBox>(f, "txtLogFolder").Text = folder;
                // Language index 1 is saved as fr-FR, and OK writes both settings, which Reload
                // then confirms.
                Ui.Get<ComboBox>(f, "cbLang").SelectedIndex = 1;
                Ui.Get<Button>(f, "btOK").PerformClick();
            }));
            Settings.Default.Reload();
            Assert.Equal("fr-FR", Settings.Default.Lang);
            try
            {
                // The next start is in French: the window's texts and rm's messages.
                using (frmMain next = new frmMain())
                {
                    Assert.Equal(folder, next.LogFolder);
                    Assert.Equal("&Fichier", next.MenuItem1.Text);
                    next.txtWPT.Text = "ZZZ";
                    Assert.Equal(new[] { "Aucun point trouvé" }, Ui.Modal(() => Ui.Call(next, "btSWpt_Click")));
                }
            }
            finally
            {
                Settings.Default.Lang = "en-US";
                Settings.Default.Save();
                // Both the saved language and this thread's UI culture are put back, so later
                // tests don't get French texts.
                System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            }
        }

        [Fact]
        public void HelpOpensItsLanguagesFileAndAboutShowsTheNameAndVersion()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            Assert.True(File.Exists(Path.Combine(folder, "XPauseEN.chm")) && File.Exists(Path.Combine(folder, "XPauseFR.chm")));
            // Mono hands the file to MONO_HELP_VIEWER; one that can't start names it in a box.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", "no-help-viewer");
            // Because the viewer can't start, the box names the help file in quotes, showing the
            // file chosen for each language: XPauseFR.chm for fr-FR and XPauseEN.chm for en-US.
            foreach (string lang in new[] { "fr-FR", "en-US" })
            {
                // Setting the language in memory is enough here; the loop ends on en-US, the value
                // the other tests expect.
                Settings.Default.Lang = lang;
                string file = Path.Combine(Application.StartupPath, lang == "fr-FR" ? "XPauseFR.chm" : "XPauseEN.chm");
                Assert.Contains("\"" + file + "\"", Ui.Modal(() => Ui.Call(form, "MenuItem14_Click")).Single());
            }

            Ui.Modal(() => Ui.Call(form, "MenuItem8_Click"), (Action<Form>)(f =>
            {
                Assert.Equal("XPause", Ui.Get<Label>(f, "labelProductName").Text);
                // The About box shows the product name and the assembly version.
                Assert.Equal("Version 1.0.0.0", Ui.Get<Label>(f, "labelVersion").Text);
                f.Close();
            }));
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            // Exit leaves the window no longer visible.
            Ui.Call(form, "MenuItem2_Click");
            Assert.False(form.Visible);
            // Takes the quit message off this thread's queue, for the next tests' boxes.
            Application.DoEvents();
        }
    }
}
