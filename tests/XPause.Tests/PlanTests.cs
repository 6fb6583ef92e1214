/*
 * Checks the main window's plan and log handling: a flight plan fills the waypoint table, log
 * files fill each waypoint with a logged point reached there, and the report, XML save and XML
 * open are built from those tables. Print opens the report through its menu item, reads the text
 * shown in the frmPrint window and disposes of it. frmPrint_Load has already turned each \n into
 * Environment.NewLine, which is why the tests split the report on NewLine.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace XPause.Tests
{
    /// <summary>The flight plan, the log merge, the report, save and open.</summary>
    public class PlanTests : MainWindowTest
    {
        void LoadPlanAndLogs()
        {
            Assert.Equal(new[] { Ui.S("S14") }, Ui.Modal(() => Ui.Call(form, "MenuItem4_Click"), Ui.Data("plan.pln")));
            // Both logs come in one string, each name quoted, and the pair gives a single box.
            Assert.Equal(new[] { Ui.S("S18") }, Ui.Modal(() => Ui.Call(form, "MenuItem5_Click"), "\"XPause_a.txt\" \"XPause_b.txt\""));
        }

        string Print()
        {
            Ui.Call(form, "MenuItem6_Click");
            // The menu item leaves the report window open, so it is found among the open forms,
            // and it must be the only frmPrint there.
            Form report = Application.OpenForms.OfType<frmPrint>().Single();
            string text = Ui.Get<TextBox>(report, "txtReport").Text;
            report.Dispose();
            return text;
        }

        static string Xml()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        }

        [Fact]
        public void APlanLoadsAndWhatIsNoPlanChangesNothing()
        {
            Assert.Equal(new[] { Ui.S("S15") }, Ui.Modal(() => Ui.Call(form, "MenuItem4_Click"), (object)null));
            // A log file offered as a plan gives no box at all and leaves dtp null.
            Assert.Empty(Ui.Modal(() => Ui.Call(form, "MenuItem4_Click"), Ui.Data("XPause_a.txt")));
            Assert.Null(form.dtp);

            Assert.Equal(new[] { Ui.S("S14") }, Ui.Modal(() => Ui.Call(form, "MenuItem4_Click"), Ui.Data("plan.pln")));
            // Waypoints keep the plan's order; the last one also fills txtApt, and the plan check
            // box and the recalculation button turn on.
            Assert.Equal(new[] { "KSEA", "OLM", "BTG", "KPDX" }, form.dtp.Rows.Cast<DataRow>().Select(r => (string)r["wpt"]));
            Assert.Equal(47.449, (double)form.dtp.Rows[0]["lat"], 6);
            Assert.Equal(-122.5975, (double)form.dtp.Rows[3]["lon"], 6);
            Assert.Equal(31.0, form.dtp.Rows[3]["alt"]);
            Assert.Equal("KPDX", Ui.Get<TextBox>(form, "txtApt").Text);
            Assert.True(Ui.Get<CheckBox>(form, "ckFP").Checked);
            Assert.True(Ui.Get<Button>(form, "btReCalc").Enabled);
        }

        [Fact]
        public void LogsMergeIntoThePlanPointsFromEachFile()
        {
            Assert.Equal(new[] { Ui.S("S17") }, Ui.Modal(() => Ui.Call(form, "MenuItem5_Click")));
            // A log with an unreadable line merges nothing, and enables neither print nor save.
            Assert.Equal(new[] { Ui.S("S14") }, Ui.Modal(() => Ui.Call(form, "MenuItem4_Click"), Ui.Data("plan.pln")));
            // The bad log gives two boxes, in this order.
            Assert.Equal(new[] { Ui.S("S18"), Ui.S("S16") }, Ui.Modal(() => Ui.Call(form, "MenuItem5_Click"), Ui.Data("XPause_bad.txt")));
            Assert.False(form.MenuItem6.Enabled || form.MenuItem9.Enabled);
            LoadPlanAndLogs();
            // BTG is the third plan point; altitude is stored as a double and the other logged
            // values as decimals, so the expected values carry those types.
            DataRow btg = form.dtp.Rows[2];
            // The second file's first point, not the first file's.
            Assert.Equal("14:30:00", btg["fstime"]);
            Assert.Equal(new object[] { 6000.0, 170m, 220m, -1200m, 660m, 2m, 1012m, 250m, 12m, 0.2m },
                new[] { "alt", "heading", "ias", "vspeed", "fuel", "temp", "qnh", "wind_dir", "wind_speed", "dist" }.Select(c => btg[c]));
            // With only XPause_a, KPDX gets 10:10:00, as the next test shows; with both files it
            // gets 14:35:00, so a later file's point replaces an earlier one.
            Assert.Equal(new[] { "10:00:00", "10:10:00", "14:30:00", "14:35:00" }, form.dtp.Rows.Cast<DataRow>().Select(r => r["fstime"]));
            Assert.True(form.MenuItem6.Enabled && form.MenuItem9.Enabled);
        }

        [Fact]
        public void TheReportPrintsOnceWithItsTotalsEachTime()
        {
            LoadPlanAndLogs();
            string report = Print();
            string[] lines = report.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(Ui.S("S20"), lines[0]);
            Assert.Equal("BTG      14:30:00        6000     170      220        -1200       660       2  1012   250/ 12        0       75", lines[3]);
            Assert.Equal(string.Format(Ui.S("S31"), 121.5, 160), lines[5]);
            Assert.Equal(6, lines.Length);
            // A second print gives the same text, so the totals are not added to those of the
            // first print.
            Assert.Equal(report, Print());
        }

        [Fact]
        public void TheReportLeavesOutThePlanPointsNoLogReached()
        {
            Assert.Equal(new[] { Ui.S("S14") }, Ui.Modal(() => Ui.Call(form, "MenuItem4_Click"), Ui.Data("plan.pln")));
            Assert.Equal(new[] { Ui.S("S18") }, Ui.Modal(() => Ui.Call(form, "MenuItem5_Click"), Ui.Data("XPause_a.txt")));
            string[] lines = Print().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // BTG is left out because no point of XPause_a reached it, leaving three point lines
            // between the header and the totals.
            Assert.Equal(new[] { "KSEA", "OLM", "KPDX" }, lines.Skip(1).Take(3).Select(l => l.Split(' ')[0]));
            Assert.StartsWith("KPDX     10:10:00", lines[3]);
            Assert.Equal(string.Format(Ui.S("S31"), 47.0, 50), lines[4]);
            Assert.Equal(5, lines.Length);
            // No point reached: both totals at 0.
            foreach (DataRow r in form.dtp.Rows) r["fstime"] = DBNull.Value;
            // With no waypoint time, the report is only the totals line, with no header.
            Assert.Equal(string.Format(Ui.S("S31"), 0, 0), Print());
        }

        [Fact]
        public void PlanAndLogSaveAsXmlAndOpenAgain()
        {
            LoadPlanAndLogs();
            string xml = Xml();
            // Saving twice, to two new files, gives the same box each time.
            Assert.Equal(new[] { Ui.S("S21") }, Ui.Modal(() => Ui.Call(form, "MenuItem9_Click"), xml));
            Assert.Equal(new[] { Ui.S("S21") }, Ui.Modal(() => Ui.Call(form, "MenuItem9_Click"), Xml()));
            string report = Print();

            Assert.Equal(new[] { Ui.S("S22") }, Ui.Modal(() => Ui.Call(form, "MenuItem10_Click"), xml));
            // An XML file XPause didn't write: the plan and log stay.
            Assert.Equal(new[] { Ui.S("S15") }, Ui.Modal(() => Ui.Call(form, "MenuItem10_Click"), Ui.Data("plan.pln")));
            Assert.Equal(4, form.dtp.Rows.Count);
            Assert.Equal(4, form.dtl.Rows.Count);
            // After the saved XML is opened, the report equals the one printed before, so save and
            // open carry both tables through intact.
            Assert.Equal(report, Print());
            Assert.Equal(new[] { Ui.S("S21") }, Ui.Modal(() => Ui.Call(form, "MenuItem9_Click"), Xml()));
        }
    }
}
