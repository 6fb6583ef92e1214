using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace XPause.Tests
{
    /// <summary>Limits, waypoints and the top of descent.</summary>
    public class WindowTests : MainWindowTest
    {
        [Fact]
        public void LimitsAreReadRefusedAndCleared()
        {
            Assert.False(Ui.Leave(form, form.txtConLat, "N47 30"));
            Assert.Equal(47.5, form.CondLat);
            Assert.Equal(new[] { Ui.S("S5") }, Ui.Modal(() => Assert.True(Ui.Leave(form, form.txtConLon, "Q12"))));
            // The latitude box empties wrong text instead, and lets the focus go.
            Assert.Empty(Ui.Modal(() => Assert.False(Ui.Leave(form, form.txtConLat, "Q12"))));
            Assert.Equal("", form.txtConLat.Text);
            Assert.Equal(new[] { Ui.S("S5") }, Ui.Modal(() => Assert.True(Ui.Leave(form, form.txtConAlt, "12O00"))));
            Assert.False(Ui.Leave(form, form.txtConVit, "250"));
            Assert.Equal(250, form.CondVit);

            Assert.Equal(new[] { "South of", "North of" }, form.cbcond0.Items.Cast<string>());
            Assert.Equal(new[] { "East of", "West of" }, form.cbcond1.Items.Cast<string>());
            Assert.Equal(new[] { "Below", "Equal to", "Above" }, form.cbcond3.Items.Cast<string>());
            form.cbcond0.SelectedIndex = 1;
            form.cbcond1.SelectedIndex = 1;
            form.cbcond2.SelectedIndex = 2;
            form.cbcond3.SelectedIndex = 0;
            Assert.Equal(new[] { "north", "west", "sup", "inf" }, form.cond);

            Ui.Call(form, "btCCO_Click");
            Assert.Equal("", form.txtConVit.Text);
            Assert.Equal(0, form.CondVit);
            // Clear directions: no limit is checked until a direction is picked again.
            Ui.Call(form, "btCCond_Click");
            Assert.Equal(new string[4], form.cond);
        }

        [Fact]
        public void AWaypointIsFoundPickedWatchedAndCleared()
        {
            form.txtWPT.Text = "ZZZ";
            Assert.Equal(new[] { Ui.S("S3") }, Ui.Modal(() => Ui.Call(form, "btSWpt_Click")));

            Ui.Flight();
            Ui.Connect(form);
            form.txtConLat.Text = "N47";
            // An empty "Alarm under" box is no distance alarm.
            form.txtdist.Text = "";
            form.txtWPT.Text = "SEA";
            Ui.Call(form, "btSWpt_Click");
            Assert.Equal(2, form.lstWPT.Items.Count);
            Assert.Equal("SEA\tVOR\tN47° 26' 7.44\"\tW122° 18' 34.92\"\tSEATTLE VORTAC",
                ((System.Collections.DictionaryEntry)form.lstWPT.Items[1]).Value);
            form.lstWPT.SelectedIndex = 1;
            Assert.Equal(string.Format(Ui.S("S4"), "VOR", "SEA"), Ui.Get<ToolStripStatusLabel>(form, "sbp3").Text);
            Assert.Equal("", form.txtConLat.Text);
            Assert.False(form.txtConLat.Enabled);

            // 8 NM behind the aircraft, flying away at 280 kt: under the 10 NM alarm.
            Ui.Call(form, "btActivate_Click");
            Ui.Call(form, "timerData_Tick");
            Assert.Equal("8", form.txtAWD.Text);
            Assert.Equal("2 mn", form.txtTTG.Text);
            form.txtdist.Text = "10";
            Ui.Call(form, "timerData_Tick");
            Ui.WaitFor(() => form.fsux.CurState.Paused);

            Ui.Call(form, "btClear_Click");
            Assert.Empty(form.lstWPT.Items);
            Assert.True(form.txtConLat.Enabled);
        }

        [Fact]
        public void TheTopOfDescentIsFoundDirectAndAlongThePlanAndPausesThere()
        {
            Assert.Equal(new[] { Ui.S("S29") }, Ui.Modal(() => Assert.True(Ui.Leave(form, Ui.Get<TextBox>(form, "txtApt"), "ZZZZ", "txtApt_Validating"))));
            Assert.True(Ui.Leave(form, Ui.Get<TextBox>(form, "txtApt"), "KPD", "txtApt_Validating"));
            Assert.False(Ui.Leave(form, Ui.Get<TextBox>(form, "txtApt"), "KPDX", "txtApt_Validating"));

            // 30 NM north of KPDX at 10031 ft: (10031 - 31) * 3 / 1000 = 30 NM to descend.
            Ui.Flight("PLANE LATITUDE=46.0887", "PLANE LONGITUDE=-122.5975", "PLANE ALTITUDE=10031", "GROUND VELOCITY=60");
            Ui.Connect(form);
            Ui.Get<CheckBox>(form, "cKPauseTOD").Checked = true;
            Ui.Call(form, "btActivate_Click");
            // Along the plan with no plan loaded: direct.
            Ui.Get<CheckBox>(form, "ckFP").Checked = true;
            Ui.Call(form, "timerData_Tick");
            Assert.Equal(string.Format(Ui.S("S28"), 30.0, "KPDX"), form.txtCalcTD.Text);
            Assert.Equal("0", form.txtdistTD.Text);
            Assert.Equal("0", form.TxtTimeTD.Text);
            Ui.WaitFor(() => form.fsux.CurState.Paused);

            // Along the plan: 9.5 NM from BTG to KPDX, so the top of descent lies 20.5 NM before
            // BTG, where the aircraft is.
            Ui.Modal(() => Ui.Call(form, "MenuItem4_Click"), Ui.Data("plan.pln"));
            Ui.Call(form, "btReCalc_Click");
            Assert.Equal(string.Format(Ui.S("S28"), 20.46, "BTG"), form.txtCalcTD.Text);
            Assert.Equal("0", form.txtdistTD.Text);
            // A plan of BTG and KPDX only, shorter than the descent: the same point, before BTG.
            form.dtp.Rows.RemoveAt(0);
            form.dtp.Rows.RemoveAt(0);
            Ui.Call(form, "btReCalc_Click");
            Assert.Equal(string.Format(Ui.S("S28"), 20.46, "BTG"), form.txtCalcTD.Text);
            Assert.Equal("0", form.txtdistTD.Text);

            // An emptied destination lets the focus go, leaves no airport and no pause.
            Assert.False(Ui.Leave(form, Ui.Get<TextBox>(form, "txtApt"), "", "txtApt_Validating"));
            Assert.Null(form.curApt);
            Ui.Call(form, "btActivate_Click");
            Ui.Call(form, "btActivate_Click");
            Ui.WaitFor(() => !form.fsux.CurState.Paused);
            Ui.Call(form, "timerData_Tick");
            Thread.Sleep(1500);
            Assert.False(form.fsux.CurState.Paused);
        }
    }
}
