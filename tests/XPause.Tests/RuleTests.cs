/*
 * Tests the navigation, plan-loading and report-paging code directly, without the main window:
 * position formatting and parsing, great-circle course and distance, a plan file with no
 * waypoints, and frmPrint's page breaks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using GALTEZA.Nav;
using PelraFen;
using Xunit;

namespace XPause.Tests
{
    /// <summary>Positions, great circles, flight plans and report pages.</summary>
    public class RuleTests
    {
        [Fact]
        public void PositionsAreWrittenInFSStyle()
        {
            // 47.449 gives 47°, then 0.449 × 60 = 26.94' and 0.94 × 60 = 56.40"; 10.9999999 rounds
            // its seconds up to 60.00, which carries into E11° 0' 0.00".
            Assert.Equal("N47° 26' 56.40\"", CNav.FormatFSPosition(47.449, true));
            Assert.Equal("W122° 18' 33.48\"", CNav.FormatFSPosition(-122.3093, false));
            Assert.Equal("S0° 30' 0.00\"", CNav.FormatFSPosition(-0.5, true));
            Assert.Equal("E11° 0' 0.00\"", CNav.FormatFSPosition(10.9999999, false));
        }

        [Fact]
        public void PositionsAreReadBackAsUsersTypeThem()
        {
            Assert.Equal(-122.3093, CNav.getFSPosition(CNav.FormatFSPosition(-122.3093, false), false), 6);
            Assert.Equal(45.5, CNav.getFSPosition("N45 30", true));
            // The three numbers are degrees, minutes and seconds: 12 + 30/60 + 36/3600 = 12.51,
            // made negative for S.
            Assert.Equal(-12.51, CNav.getFSPosition("S12 30 36", true), 9);
            Assert.Equal(45.25, CNav.getFSPosition("45.25", false));
            foreach (string wrong in new[] { "E45", "N", "1 2 3 4" })
            {
                Assert.Throws<FormatException>(() => CNav.getFSPosition(wrong, true));
            }
        }

        [Fact]
        public void TrueCourseGivesTheCourseAndTheDistanceInNM()
        {
            double dist = 0;
            // On the equator one degree of longitude is 60 NM, due east at 90° and back at 270°.
            Assert.Equal(90, CNav.TrueCourse(0, 0, 0, 1, ref dist), 6);
            Assert.Equal(60, dist, 6);
            Assert.Equal(270, CNav.TrueCourse(0, 1, 0, 0, ref dist), 6);
            Assert.Equal(170.01, CNav.TrueCourse(46.9716, -122.9017, 45.7477, -122.5928, ref dist), 2);
            Assert.Equal(74.54, dist, 2);
        }

        [Fact]
        public void AnXmlFileWithoutWaypointsIsNoPlan()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<SimBase.Document><FlightPlan.FlightPlan/></SimBase.Document>");
            Assert.Null(FSUtils.LoadFSPlan(path));
        }

        [Fact]
        public void TheReportIsPrintedInPagesOf71Lines()
        {
            using (frmPrint report = new frmPrint())
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics g = Graphics.FromImage(page))
            {
                report.prstr = string.Join("\n", Enumerable.Range(0, 150));
                Ui.Call(report, "PrintDocument1_BeginPrint", report, new PrintEventArgs());
                var ends = new List<int>();
                PrintPageEventArgs e;
                do
                {
                    e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                    Ui.Call(report, "PrintDocument1_PrintPage", report, e);
                    ends.Add(Ui.Get<int>(report, "nextLine"));
                }
                while (e.HasMorePages);
                Assert.Equal(new[] { 71, 142, 150 }, ends);
            }
        }
    }
}
