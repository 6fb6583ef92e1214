/*
 * Drives the main window against the SimConnect stub: each test calls the window's handlers by
 * name and checks the fields, status labels, pause state and log files that result. The stub's
 * time moves with the wall clock, so the sleeps are what let the aircraft, its clock and the log
 * advance between ticks. Pause and quit reach the window only through the stub's message queue, so
 * those states are awaited rather than checked right after the call that causes them.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace XPause.Tests
{
    /// <summary>The capture from FSX, the checks and the flight log.</summary>
    public class CaptureTests : MainWindowTest
    {
        string Status(string label)
        {
            return Ui.Get<ToolStripStatusLabel>(form, label).Text;
        }

        [Fact]
        public void ConnectShowsTheAircraftEachSecondThenDisconnects()
        {
            Ui.Flight();
            Ui.Connect(form);
            Assert.Equal(Ui.S("S1"), Status("sbp1"));
            Assert.True(form.txtConLat.Enabled && form.txtdist.Enabled);
            // The first tick reads the aircraft; what it shows is the flight file's state, moved
            // on only by the moments flown since connecting.
            Ui.Call(form, "timerData_Tick");
            string lat = form.txtCurLat.Text;
            Assert.StartsWith("N47° 1", lat);
            Assert.StartsWith("W122° 21' 0", form.txtCurLon.Text);
            Assert.Equal("12000", form.txtCurAlt.Text);
            Assert.Equal("250", form.txtCurVit.Text);
            Assert.Equal(Ui.S("S11") + Ui.S("S13"), Status("sbp2"));
            // Over a second of flight, the stub's Fly moves the aircraft along its heading enough
            // that the formatted latitude changes.
            Thread.Sleep(1100);
            Ui.Call(form, "timerData_Tick");
            Assert.NotEqual(lat, form.txtCurLat.Text);

            // The same menu item disconnects when connected: the status, the menu text and the
            // limit fields go back to their unconnected state, and the capture stops.
            Ui.Call(form, "MenuItem13_Click");
            Assert.Equal(Ui.S("S2"), Status("sbp1"));
            Assert.Equal(Ui.S("S9"), form.MenuItem13.Text);
            Assert.False(form.txtConLat.Enabled);
            Assert.False(form.fsux.CurState.IsRunning);
        }

        [Fact]
        public void WithoutFSXConnectFailsAndTheCaptureEndsWhenFSXCloses()
        {
            // Before any flight file is set up, the stub's constructor throws a COMException, so
            // connecting shows one box and leaves the limit fields disabled.
            Assert.Single(Ui.Modal(() => Ui.Call(form, "MenuItem13_Click")));
            Assert.False(form.txtConLat.Enabled);
            Assert.Equal(Ui.S("S9"), form.MenuItem13.Text);

            string flight = Ui.Flight();
            Ui.Connect(form);
            // With the flight file gone, the stub's next ReceiveMessage raises Quit, which ends
            // the capture without any call from the test.
            File.Delete(flight);
            Ui.WaitFor(() => !form.fsux.CurState.IsRunning);
            // The tick after the quit shows exactly one message and resets the connect menu and
            // the fields.
            Assert.Equal(new[] { Ui.S("S26") }, Ui.Modal(() => Ui.Call(form, "timerData_Tick")));
            Assert.Equal(Ui.S("S9"), form.MenuItem13.Text);
            Assert.False(form.txtConLat.Enabled);

            // The handlers that read CurState still work once the capture has ended.
            form.txtWPT.Text = "KPDX";
            Ui.Call(form, "btSWpt_Click");
            form.lstWPT.SelectedIndex = 0;
            form.cbcond2.SelectedIndex = 0;
            Ui.Call(form, "btClear_Click");
        }

        [Fact]
        public void ChecksOnAndOffUnpauseTheSimulator()
        {
            Ui.Flight();
            Ui.Connect(form);
            Button activate = Ui.Get<Button>(form, "btActivate");
            foreach (bool on in new[] { true, false })
            {
                // Each pass pauses first, since clicking the button is expected to lift the pause
                // whether it turns the checks on or off; the pause counts only once the stub's
                // Pause event has been delivered.
                form.fsux.SetPause(true);
                Ui.WaitFor(() => form.fsux.CurState.Paused);
                Ui.Call(form, "btActivate_Click");
                Assert.Equal(on, form.CondActive);
                Assert.Equal(Ui.S(on ? "S25" : "S24"), activate.Text);
                Ui.WaitFor(() => !form.fsux.CurState.Paused);
            }
        }

        [Fact]
        public void APassedLimitPausesTheSimulatorAndSoundsTheAlarm()
        {
            // A true heading of 0 makes the stub's Fly add ground speed × seconds / 3600 / 60
            // degrees to the latitude and leave the longitude alone, since sin 0 is 0.
            Ui.Flight("PLANE HEADING DEGREES TRUE=0");
            Ui.Connect(form);
            Ui.Call(form, "btActivate_Click");
            form.ckAlarm.Checked = true;
            form.cbcond0.SelectedIndex = 1;
            // Pause at the top of descent with no destination set: no top of descent to pause at.
            Ui.Get<CheckBox>(form, "cKPauseTOD").Checked = true;
            // North of N47 30, still ahead: no pause.
            form.txtConLat.Text = "N47 30";
            Ui.Call(form, "timerData_Tick");
            // The wait gives any pause time to reach the window before it is checked that none
            // came.
            Thread.Sleep(1500);
            Assert.False(form.fsux.CurState.Paused);
            // North of N47 17, passed: the simulator pauses.
            form.txtConLat.Text = "N47 17";
            Ui.Call(form, "timerData_Tick");
            Ui.WaitFor(() => form.fsux.CurState.Paused);
            // A further tick is needed before the status label shows the paused state.
            Ui.Call(form, "timerData_Tick");
            Assert.Equal(Ui.S("S10") + Ui.S("S12"), Ui.Get<ToolStripStatusLabel>(form, "sbp2").Text);

            // The alarm is the WAV embedded under the name ProcessAlarm asks for.
            using (Stream wav = typeof(frmMain).Assembly.GetManifestResourceStream("Caution.wav"))
            {
                // A WAV file begins with the four bytes RIFF, so the first four characters show
                // the resource is there and holds WAV data.
                Assert.Equal("RIFF", new StreamReader(wav).ReadToEnd().Substring(0, 4));
            }

            // The other limits, each already passed: east of W123, above 11000 ft, below 300 kt.
            form.ckAlarm.Checked = false;
            foreach (var limit in new[] { new { box = form.txtConLon, combo = form.cbcond1, index = 0, text = "W123" },
                new { box = form.txtConAlt, combo = form.cbcond2, index = 2, text = "11000" },
                new { box = form.txtConVit, combo = form.cbcond3, index = 0, text = "300" } })
            {
                // Two clicks on the activate button leave the checks on as before, and each click
                // lifts the pause left by the previous limit; ProcessAlarm is then called directly
                // instead of waiting for a tick.
                Ui.Call(form, "btCCO_Click");
                Ui.Call(form, "btActivate_Click");
                Ui.Call(form, "btActivate_Click");
                Ui.WaitFor(() => !form.fsux.CurState.Paused);
                limit.box.Text = limit.text;
                limit.combo.SelectedIndex = limit.index;
                Ui.Call(form, "ProcessAlarm", new object[0]);
                Ui.WaitFor(() => form.fsux.CurState.Paused);
            }
        }

        [Fact]
        public void StallOverspeedAndVerticalSpeedShowInTheAlertBox()
        {
            // The stub sets the stall warning when indicated airspeed is below 300 and the
            // overspeed warning when it is above 200, so both hold only if the flight's airspeed
            // lies between them; -6000 ft/min gives the vertical speed alert.
            Ui.Flight("STALL SPEED=300", "MAX SPEED=200", "VERTICAL SPEED=-6000");
            Ui.Connect(form);
            Ui.Call(form, "btActivate_Click");
            Ui.Call(form, "timerData_Tick");
            Assert.Equal(Ui.S("S6") + Ui.S("S7") + Ui.S("S8"), form.txtAlert.Text);
        }

        [Fact]
        public void TheLogBoxWritesALogThatLoadLogReadsBack()
        {
            // A new random folder, so exactly one log file can be found in it afterwards.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Logs");
            form.LogFolder = folder;
            Ui.Flight();
            Ui.Connect(form);
            CheckBox logs = Ui.Get<CheckBox>(form, "ckLogs");
            logs.Checked = true;
            // About two and a half seconds of capture, for which the checks below allow two to
            // five lines in the log.
            Thread.Sleep(2500);
            Ui.Call(form, "MenuItem13_Click");
            Assert.False(logs.Checked);

            string log = Directory.GetFiles(folder, "XPause_*.txt").Single();
            string[] lines = File.ReadAllLines(log);
            Assert.InRange(lines.Length, 2, 5);
            string[] first = lines[1].Split('\t');
            // Each log line has 21 tab-separated fields; the first is the flight's local time,
            // which the stub advances in real seconds, so a few seconds in it still reads 10:30:0
            // and one digit.
            Assert.Equal(21, first.Length);
            Assert.Matches(@"^10:30:0\d$", first[0]);
            Assert.Equal("12000", first[3]);
            Assert.InRange(double.Parse(first[13], System.Globalization.CultureInfo.InvariantCulture), 795, 800);

            // The log just written must load back: a plan first, then the new file, each giving
            // one box.
            Assert.Equal(new[] { Ui.S("S14") }, Ui.Modal(() => Ui.Call(form, "MenuItem4_Click"), Ui.Data("plan.pln")));
            Assert.Equal(new[] { Ui.S("S18") }, Ui.Modal(() => Ui.Call(form, "MenuItem5_Click"), log));
        }
    }
}
