/*
 * Keeps the main window in step with a flight connection and raises alarms from it. timerData_Tick
 * polls fsux.CurState once a second, shows position, altitude and speed, refreshes the
 * top-of-descent distance through CalcDescent while curApt is set, and runs ProcessAlarm while
 * CondActive is on. ProcessAlarm compares the state with the thresholds in the text boxes, the
 * codes in cond, a chosen waypoint and CondTD, then pauses through fsux.SetPause and/or plays a
 * sound. Separately, a plan loaded into dtp is matched to log files read into dtl by MergeLog,
 * then printed through preprint and frmPrint or saved to and loaded from XML. A connection must be
 * opened through MenuItem13_Click before polling starts, and a plan must be loaded before logs can
 * be merged.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;

using PelraFen;

using System.Data;
using System.Xml;
using System.Threading;

using CNav = GALTEZA.Nav.CNav;
using FSXUX = PFAFSUX.FSXUX;

namespace XPause
{
    /// <summary>
    /// Every handler here runs on the UI thread, since timerData is a WinForms timer, so the public
    /// fields are shared without locking.
    /// </summary>
    public class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Replaced by a connected instance in MenuItem13_Click and by an idle one in EndCapture.
        /// No code in this class sets it to null, and handlers read fsux.CurState without a null
        /// check.
        /// </summary>
        public FSXUX fsux;
        /// <summary>
        /// Created in the constructor. Every status text and message box text is fetched from it by
        /// key, such as S9 or S23.
        /// </summary>
        public static ResourceManager rm;

        /// <summary>
        /// Four comparison codes written by cbcond0_SelectedIndexChanged. Entry 0 holds south or
        /// north, 1 holds east or west, and 2 and 3 hold inf, equ or sup for altitude and speed. A
        /// null entry makes ProcessAlarm skip that test.
        /// </summary>
        public string[] cond;

        /// <summary>
        /// Latitude and longitude thresholds. ProcessAlarm reads a value of exactly 0 as no test.
        /// </summary>
        public double CondLat;
        public double CondLon;

        /// <summary>
        /// Thresholds compared with CurState.Altitude and CurState.IAS. A value of 0 switches the
        /// test off.
        /// </summary>
        public double CondAlt;
        public double CondVit;

        /// <summary>
        /// Position of the waypoint picked in lstWPT, parsed back from the text of the list item.
        /// </summary>
        public double condWPTLat;
        public double condWPTLon;
        /// <summary>
        /// Radius around the chosen waypoint. ProcessAlarm raises the alarm when the distance to it
        /// is less than this value.
        /// </summary>
        public double condDist;
        /// <summary>
        /// Distance still to fly to the top of descent, set by CalcDescent. Below 2 it triggers the
        /// TOD alarm. Until CalcDescent sets it for the destination, it is out of reach.
        /// </summary>
        public double CondTD = 9.999999999999E+12;
        /// <summary>
        /// Distance before curWpt, along the plan, at which the top of descent lies. CalcDescent
        /// sets it once for each new curWpt.
        /// </summary>
        public double CondDWpt;
        /// <summary>
        /// Destination. It is set from the last plan row in MenuItem4_Click or from the database in
        /// txtApt_Validating. While it is null, timerData_Tick does not call CalcDescent.
        /// </summary>
        public Apt curApt;
        /// <summary>
        /// Plan point from which the top of descent is measured. Setting it to null makes the next
        /// CalcDescent search the plan again.
        /// </summary>
        public Apt curWpt;

        public System.IO.StreamWriter fw;
        public long cntlog;

        /// <summary>
        /// Toggled by btActivate_Click. ProcessAlarm runs on a tick only while this is true.
        /// </summary>
        public bool CondActive;

        public int freq;

        public Thread logthread;

        /// <summary>
        /// Plan rows from FSUtils.LoadFSPlan, read by wpt, lat, lon and alt. MergeLog writes logged
        /// values such as fstime, ias, fuel, dist and distwpt into the same rows, and preprint
        /// prints them.
        /// </summary>
        public DataTable dtp;
        /// <summary>
        /// Logged points read by LoadLog, one row per parsed line. idlog numbers the rows across
        /// every file chosen.
        /// </summary>
        public DataTable dtl;
        /// <summary>
        /// pload means a plan is in dtp. lload means log files were read. aload means both are
        /// loaded and no log line failed, which is when print and save are enabled.
        /// </summary>
        public bool pload;
        public bool lload;
        public bool aload;


        /// <summary>
        /// When true, ProcessAlarm and MergeLog write trace lines to the console.
        /// </summary>
        public bool debug;

        /// <summary>
        /// Navigation points read from FSXNav.bin. Tables[0] is searched by ID, and by type for
        /// airports, and is read for lat, lon, alt and Name.
        /// </summary>
        private System.Data.DataSet dsWpt;

        public Bitmap bitbuffer;

        public DataTable dta;
        public DataTable dtw;

        public string[]  strprint;
        /// <summary>
        /// Text built by preprint and handed to frmPrint through prstr.
        /// </summary>
        public string printstr;
        #region Membres de la classe

        #region "Controls"
        /// <summary>
        /// Minutes to the chosen waypoint, written by ProcessAlarm only when ground speed exceeds
        /// 10.
        /// </summary>
        internal System.Windows.Forms.TextBox txtTTG;
        /// <summary>
        /// Concatenated aircraft alert texts from ProcessAlarm, or empty when none applies.
        /// </summary>
        internal System.Windows.Forms.TextBox txtAlert;
        /// <summary>
        /// Distance to the chosen waypoint, written as a whole number on each active tick.
        /// </summary>
        internal System.Windows.Forms.TextBox txtAWD;
        /// <summary>
        /// Alarm radius for the waypoint. ProcessAlarm rereads it on every active tick.
        /// </summary>
        internal System.Windows.Forms.TextBox txtdist;
        internal System.Windows.Forms.TextBox txtWPT;
        internal System.Windows.Forms.Label Label10;
        internal System.Windows.Forms.Label Label9;
        internal System.Windows.Forms.ListBox lstWPT;
        internal System.Windows.Forms.Button btSWpt;
        internal System.Windows.Forms.GroupBox GroupBox2;
        internal System.Windows.Forms.TextBox txtConVit;
        internal System.Windows.Forms.Label Label5;
        internal System.Windows.Forms.TextBox txtConAlt;
        internal System.Windows.Forms.Label Label6;
        internal System.Windows.Forms.TextBox txtConLon;
        internal System.Windows.Forms.Label Label7;
        internal System.Windows.Forms.TextBox txtConLat;
        internal System.Windows.Forms.Label Label8;
        internal System.Windows.Forms.GroupBox GroupBox3;
        internal System.Windows.Forms.CheckBox ckAP;
        internal System.Windows.Forms.CheckBox ckAlarm;
        internal System.Windows.Forms.CheckBox ckPause;
        internal System.Windows.Forms.GroupBox GroupBox1;
        internal System.Windows.Forms.TextBox txtCurVit;
        internal System.Windows.Forms.Label Label4;
        internal System.Windows.Forms.TextBox txtCurAlt;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.TextBox txtCurLon;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.TextBox txtCurLat;
        internal System.Windows.Forms.Label Label1;
        /// <summary>
        /// The four combo boxes share one SelectedIndexChanged handler. Their item order decides
        /// the code that is stored in cond.
        /// </summary>
        internal System.Windows.Forms.ComboBox cbcond0;
        internal System.Windows.Forms.ComboBox cbcond3;
        internal System.Windows.Forms.ComboBox cbcond2;
        internal System.Windows.Forms.ComboBox cbcond1;
        internal System.Windows.Forms.Label Label11;
        internal System.Windows.Forms.MainMenu MainMenu1;
        internal System.Windows.Forms.MenuItem MenuItem1;
        internal System.Windows.Forms.MenuItem MenuItem13;
        internal System.Windows.Forms.MenuItem MenuItem2;
        internal System.Windows.Forms.MenuItem MenuItem3;
        internal System.Windows.Forms.MenuItem MenuItem4;
        internal System.Windows.Forms.MenuItem MenuItem5;
        internal System.Windows.Forms.MenuItem MenuItem11;
        internal System.Windows.Forms.MenuItem MenuItem6;
        internal System.Windows.Forms.MenuItem MenuItem12;
        internal System.Windows.Forms.MenuItem MenuItem9;
        internal System.Windows.Forms.MenuItem MenuItem10;
        internal System.Windows.Forms.MenuItem MenuItem15;
        internal System.Windows.Forms.MenuItem MenuItem16;
        internal System.Windows.Forms.MenuItem MenuItem17;
        internal System.Windows.Forms.MenuItem MenuItem7;
        internal System.Windows.Forms.MenuItem MenuItem14;
        internal System.Windows.Forms.MenuItem MenuItem8;
        internal System.Windows.Forms.PageSetupDialog PageSetupDialog1;
        internal System.Windows.Forms.PrintDialog PrintDialog1;
        internal System.Windows.Forms.SaveFileDialog sfd;
        internal System.Windows.Forms.OpenFileDialog ofd;
        internal System.Windows.Forms.PrintPreviewDialog PrintPreviewDialog1;
        /// <summary>
        /// sbp1 shows the connection state, sbp2 shows pause and activation state, and sbp3 shows
        /// the chosen waypoint.
        /// </summary>
        private System.Windows.Forms.StatusStrip sb;
        private System.Windows.Forms.ToolStripStatusLabel sbp1;
        private System.Windows.Forms.ToolStripStatusLabel sbp2;
        private System.Windows.Forms.ToolStripStatusLabel sbp3;
        /// <summary>
        /// Fires every 1000 ms into timerData_Tick. Handlers that change the alarm inputs disable
        /// it and re-enable it around their work.
        /// </summary>
        private System.Windows.Forms.Timer timerData;
        internal System.Windows.Forms.Button btCCO;
        internal System.Windows.Forms.Button btCCond;
        private Label label13;
        private Label label12;
        private Button btClear;
        private CheckBox ckLogs;
        /// <summary>
        /// Red while conditions are off and green while they are on, switched by btActivate_Click.
        /// </summary>
        private Button btActivate;
        private GroupBox groupBox4;
        /// <summary>
        /// When checked, a CondTD below 2 counts as an alarm in ProcessAlarm.
        /// </summary>
        private CheckBox cKPauseTOD;
        /// <summary>
        /// When checked and a plan is loaded, CalcDescent measures along the plan instead of direct
        /// to curApt.
        /// </summary>
        private CheckBox ckFP;
        private TextBox txtApt;
        private Label label14;
        internal TextBox TxtTimeTD;
        private Label label16;
        internal TextBox txtdistTD;
        /// <summary>
        /// Shows where the top of descent lies, as a distance before a named point.
        /// </summary>
        internal TextBox txtCalcTD;
        private Label label15;
        private MenuItem menuItem18;
        /// <summary>
        /// Enabled when a plan is loaded, and disabled when an airport is typed.
        /// </summary>
        private Button btReCalc;

        /// <summary>
        /// Copied from settings at the end of the constructor. LoadLog and ckLogs_CheckedChanged
        /// use LogFolder, and MenuItem4_Click starts its dialog in FSPFolder.
        /// </summary>
        public string LogFolder;
        public string FSPFolder;

        #endregion
        #endregion

        #region "Constructeurs et destructeurs"

        /// <summary>
        /// Thread cultures are set before InitializeComponent, so the resources applied to the
        /// controls follow the chosen UI culture.
        /// </summary>
        public frmMain()
        {

            // The upper-cased setting is searched for FR, so fr-FR or fr matches. Any other
            // language gets the invariant UI culture and therefore the neutral resources.
            if (XPause.Properties.Settings.Default.Lang.ToUpperInvariant().Contains("FR"))
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture ;
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(XPause.Properties.Settings.Default.Lang);
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            
             }

            InitializeComponent();
                        

            // Items added by btSWpt_Click are DictionaryEntry pairs of ID and display text, and
            // lstWPT_SelectedIndexChanged casts them back.
            this.lstWPT.ValueMember = "key";
            this.lstWPT.DisplayMember = "value";

            // Reads the XPause.MyStrings resources of this assembly, in the current UI culture,
            // for every status text and message.
            rm = new ResourceManager("XPause.MyStrings",
                System.Reflection.Assembly.GetExecutingAssembly());
            // An idle instance is created so that handlers can read fsux.CurState before any
            // connection is opened.
            fsux = new FSXUX(1000);
            
            // The database must be loaded before btSWpt_Click or SearchApt run Select on
            // Tables[0].
            LoadDB();           

            // All four entries start null, so ProcessAlarm makes no direction or comparison test
            // until a combo box is set.
            cond = new string[4];
         
            lload = false;
            aload = false;

            strprint = new string[500];
            #region DBG
            this.debug = false;
            
            #endregion


            // A LogFolder shorter than two characters is taken as first run, and defaults are
            // written and saved. Lang was already read above, so a language saved here takes
            // effect from the next start.
            if (XPause.Properties.Settings.Default.LogFolder.Length <2)
            {
                XPause.Properties.Settings.Default.LogFolder = System.IO.Path.Combine(Application.StartupPath, "Logs");
                XPause.Properties.Settings.Default.FSPFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                XPause.Properties.Settings.Default.Lang = CultureInfo.InstalledUICulture.Name;
                XPause.Properties.Settings.Default.Save();
            }


            LogFolder = XPause.Properties.Settings.Default.LogFolder;
            FSPFolder = XPause.Properties.Settings.Default.FSPFolder;
        }


        #endregion

        #region "connection a FSX"

        /// <summary>
        /// The menu text carries the state: text equal to S9 means disconnected, so the click
        /// connects. Any other text means the click disconnects.
        /// </summary>
        private void MenuItem13_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.MenuItem13.Text == rm.GetString("S9"))
                {

                    // The fresh instance connects before the timer starts. The one-second Sleep
                    // blocks the UI thread before the first tick.
                    fsux = new FSXUX();
                    fsux.Connect();
                    System.Threading.Thread.Sleep(1000);
                    // Starts the one-second polling in timerData_Tick.
                    timerData.Enabled = true;
                    this.MenuItem13.Text = rm.GetString("S23");
                    // The condition inputs, the activation button and logging become usable only
                    // while connected.
                    this.txtConLat.Enabled = true;
                    this.txtConLon.Enabled = true;
                    this.txtConAlt.Enabled = true;
                    this.txtConVit.Enabled = true;
                    this.btActivate.Enabled = true;
                    this.txtdist.Enabled = true;
                    this.ckLogs.Enabled = true;
                    this.sbp1.Text = rm.GetString("S1");
                }
                else
                {
                    EndCapture();
                }
            }
            catch (System.Exception ex)
            {
                // If Connect throws, the menu text stays S9 and the timer stays off, so the next
                // click tries to connect again.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            sb.Refresh();
        }

        private void MenuItem2_Click(object sender, System.EventArgs e)
        {
            Sortir();
        }

        /// <summary>
        /// Called from the menu and from timerData_Tick when the link stops running.
        /// </summary>
        private void EndCapture()
        {

            timerData.Enabled = false;
            // The log is stopped before Disconnect only while the box is checked.
            if (ckLogs.Checked)
            {
                fsux.StopLog();
            }
            fsux.Disconnect();
            timerData.Enabled = false;
            ckLogs.Checked = false;

            this.txtConLat.Enabled = false;
            this.txtConLon.Enabled = false;
            this.txtConAlt.Enabled = false;
            this.txtConVit.Enabled = false;
            this.btActivate.Enabled = false;
            this.txtdist.Enabled = false;
            this.ckLogs.Enabled = false;

            this.sbp1.Text = rm.GetString("S2");
            this.sbp2.Text = "";
            this.sbp3.Text = "";

            // Restoring S9 makes the next MenuItem13_Click connect again.
            this.MenuItem13.Text = rm.GetString("S9");
            // Setting ckLogs.Checked to false raises ckLogs_CheckedChanged, which uses fsux. An idle
            // FSXUX stays, as the constructor leaves one, for the handlers that read CurState.
            fsux = new FSXUX(1000);

        }

        #endregion
        /// <summary>
        /// Runs on the UI thread each second while the timer is enabled.
        /// </summary>
        private void timerData_Tick(object sender, EventArgs e)
        {
            // When IsRunning is false, the link has ended, and the else branch shuts capture down.
            if (fsux.CurState.IsRunning)
            {
                // The second argument selects latitude (true) or longitude (false). getFSPosition
                // uses the same flag in the other direction.
                this.txtCurLat.Text = CNav.FormatFSPosition(fsux.CurState.Lat, true);
                this.txtCurLon.Text = CNav.FormatFSPosition(fsux.CurState.Lon, false);
                // The 0. format rounds to a whole number with no decimals, so 1234.6 shows as
                // 1235.
                this.txtCurAlt.Text = fsux.CurState.Altitude.ToString("0.");
                this.txtCurVit.Text = fsux.CurState.IAS.ToString("0.");

                // CalcDescent runs before ProcessAlarm, so the CondTD test uses the value from
                // this tick.
                if (curApt != null)
                {
                    CalcDescent();
                }

                // sbp2 starts with the pause state and then gets S12 or S13 appended for the
                // activation state.
                if (fsux.CurState.Paused)   
                {
                    this.sbp2.Text = rm.GetString("S10");
                }
                else
                {
                    this.sbp2.Text = rm.GetString("S11");
                }
                // Conditions are evaluated only while activated.
                if (CondActive)
                {
                    this.ProcessAlarm();
                    this.sbp2.Text = this.sbp2.Text + rm.GetString("S12");
                }
                else
                {
                    this.sbp2.Text = this.sbp2.Text + rm.GetString("S13");
                }
                
                this.sb.Refresh();
            }
            else
            {
                // The timer is stopped so that ticks don't stack more boxes while this one is open.
                timerData.Enabled = false;
                MessageBox.Show(rm.GetString("S26"));
                if (fsux != null)
                {
                    EndCapture();
                }
            }
        }

        private void Sortir()
        {
            // Ends the message loop and closes the application.
            Application.Exit();
        }

        private void btQuit_Click(object sender, System.EventArgs e)
        {
            Sortir();
        }




        #region "Log"

        /// <summary>
        /// Reads the navigation DataSet that BinaryFormatter serialized in FSXNav.bin.
        /// </summary>
        public void LoadDB()
        {

            try
            {
                // Created first, so dsWpt is never null even when the file cannot be read.
                this.dsWpt = new System.Data.DataSet();
                this.dsWpt.RemotingFormat = System.Data.SerializationFormat.Binary;
                System.Runtime.Serialization.IFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The file is opened relative to the current working directory. If loading fails,
                // the message is shown and dsWpt keeps the empty DataSet created above.
                using (System.IO.Stream s = new System.IO.FileStream("FSXNav.bin",
                                               System.IO.FileMode.Open))
                {
                    dsWpt = (DataSet)f.Deserialize(s);
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message);
                // An empty table with the columns the searches filter on, so they find nothing.
                this.dsWpt.Tables.Add().Columns.AddRange(new DataColumn[] { new DataColumn("ID"), new DataColumn("Type") });
            }

        }
        /// <summary>
        /// Finds every database row whose ID equals the typed text exactly and lists them. The box
        /// upper-cases what is typed.
        /// </summary>
        private void btSWpt_Click(object sender, System.EventArgs e)
        {
            // Single quotes are doubled so the text stays inside the filter literal: O'X becomes
            // 'O''X'.
            DataRow[] dr = this.dsWpt.Tables[0].Select("ID='" + this.txtWPT.Text.Replace("'", "''") + "'");
            this.lstWPT.Items.Clear();
            foreach (DataRow drow in dr)
            {
                // > Format String for the Item to add to the WPT list box.
                string strs = "{0}\t{1}\t{2}\t{3}\t{4}";
                // Fields are tab-separated so that lstWPT_SelectedIndexChanged can split them
                // back. Index 0 is ID, 1 is Type, 2 is formatted latitude and 3 is formatted
                // longitude.
                strs = string.Format(strs, drow["ID"], drow["Type"],
                    CNav.FormatFSPosition((double)drow["Lat"], true), CNav.FormatFSPosition((double)drow["Lon"], false), drow["Name"]);
                // The key is the ID, and the value is the display line that carries the position.
                this.lstWPT.Items.Add(new System.Collections.DictionaryEntry(drow["ID"].ToString(), strs));
            }
            // When no row matches, the list stays empty and message S3 is shown.
            if (dr.Length == 0)
            {
                MessageBox.Show(rm.GetString("S3"));
            }
        }

        /// <summary>
        /// Also raised when EndCapture unchecks the box.
        /// </summary>
        private void ckLogs_CheckedChanged(object sender, EventArgs e)
        {

            if (this.ckLogs.Checked)
            {

                // The name is XPause_ followed by month, day, year, 12-hour hours, minutes and
                // seconds. It matches the XPause*.txt filter in LoadLog.
                fsux.CurState.LogFile = System.IO.Path.Combine(LogFolder, "XPause_" + DateTime.Now.ToString("MMddyyyy_hhmmss") + ".txt");
                fsux.StartLog();
            }
            else
            {
                fsux.StopLog();
            }

        }
        #endregion

        /// <summary>
        /// Clears the waypoint choice and its outputs.
        /// </summary>
        private void btClear_Click(object sender, System.EventArgs e)
        {
            this.lstWPT.Items.Clear();
            this.lstWPT.SelectedIndex = -1;
            this.txtAWD.Text = "";
            this.txtWPT.Text = "";
            this.txtTTG.Text = "";
                        
            this.sbp3.Text ="";
            // ProcessAlarm reassigns condDist from txtdist on every active tick, so this value
            // lasts only until then.
            condDist = 9.999999999999E+12;
            this.sb.Refresh();

            // Re-enables the latitude and longitude boxes that lstWPT_SelectedIndexChanged locked.
            this.txtConLat.Enabled = true;
            this.txtConLon.Enabled = true;
        }

        /// <summary>
        /// Takes the selected waypoint as the target of the distance alarm.
        /// </summary>
        private void lstWPT_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string[] str;
            System.Collections.DictionaryEntry de;


            // The timer is stopped during the update and restarted only while the link is running.
            if (fsux.CurState.IsRunning)
            {
                this.timerData.Enabled = false;
            }

            if (this.lstWPT.SelectedIndex > -1)
            {
                de = (System.Collections.DictionaryEntry)lstWPT.SelectedItem;
                str = ((string)de.Value).Split('\t');
                // str[2] and str[3] are the formatted latitude and longitude written by
                // btSWpt_Click.
                condWPTLat = CNav.getFSPosition(str[2], true);
                condWPTLon = CNav.getFSPosition(str[3], false);
                // An empty txtdist gives a radius of 0.
                condDist = this.txtdist.Text == string.Empty ? 0 : System.Convert.ToDouble(this.txtdist.Text);
                this.sbp3.Text = string.Format(rm.GetString("S4"), str[1], str[0]);
                this.sb.Refresh();

                // The waypoint replaces the latitude and longitude conditions. With both boxes
                // emptied and locked, ProcessAlarm reads them as 0 and skips those tests.
                this.txtConLat.Text = "";
                this.txtConLat.Enabled = false;
                this.txtConLon.Text = "";
                this.txtConLon.Enabled = false;

            }
            if (fsux.CurState.IsRunning)
            {
                this.timerData.Enabled = true;
            }
        }

        #region "Alarmes"
        /// <summary>
        /// Stores one comparison code in cond for whichever combo box raised the event.
        /// </summary>
        private void cbcond0_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int valeur;

            if (fsux.CurState.IsRunning)
            {
                this.timerData.Enabled = false;
            }

            System.Windows.Forms.ComboBox ctrl = (System.Windows.Forms.ComboBox)sender;
            // This handler is shared by cbcond0 to cbcond3. The digit after "cbcond" is the cond
            // index, so "cbcond2" gives 2. The strings stored here must match those ProcessAlarm
            // tests; no selection leaves none, so that limit is not checked.
            valeur = System.Convert.ToInt16(ctrl.Name.Replace("cbcond", ""));
            cond[valeur] = null;
            // For cbcond0, item 0 is south and 1 is north. For cbcond1, 0 is east and 1 is west.
            // For cbcond2 and cbcond3, 0 is inf, 1 is equ and 2 is sup.
            if (valeur == 0)
            {
                if (ctrl.SelectedIndex == 0)
                {
                    cond[valeur] = "south";
                }
                if (ctrl.SelectedIndex == 1)
                {
                    cond[valeur] = "north";
                }
            }
            else if (valeur == 1)
            {
                if (ctrl.SelectedIndex == 0)
                {
                    cond[valeur] = "east";
                }
                if (ctrl.SelectedIndex == 1)
                {
                    cond[valeur] = "west";
                }
            }
            else if (valeur == 2 | valeur == 3)
            {
                if (ctrl.SelectedIndex == 0)
                {
                    cond[valeur] = "inf";
                }
                if (ctrl.SelectedIndex == 1)
                {
                    cond[valeur] = "equ";
                }
                if (ctrl.SelectedIndex == 2)
                {
                    cond[valeur] = "sup";
                }
            }

            if (fsux.CurState.IsRunning)
            {
                this.timerData.Enabled = true;
            }

        }

        /// <summary>
        /// Shared Validating handler for txtConLat, txtConLon, txtConAlt, txtConVit and txtdist. It
        /// chooses a branch by control name and parses the text into the matching field.
        /// </summary>
        private void txtConLat_Validating(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Forms.TextBox ctrl;
            double dlat;
            bool xerror = false;
            ctrl = (System.Windows.Forms.TextBox)sender;

            if (fsux.CurState.IsRunning)
            {
               this.timerData.Enabled = false;
            }
            #region "lat"
            if (ctrl.Name == "txtConLat")
            {
                try
                {

                    dlat = CNav.getFSPosition(ctrl.Text, true);
                    // A result of exactly 0 counts as a parse error, the same value ProcessAlarm
                    // reads as no test.
                    if (dlat != 0)
                    {
                        this.CondLat = dlat;
                    }
                    else
                    {
                        xerror = true;
                    }
                }
                catch (System.Exception)
                {
                    // With the text cleared, the check below sees fewer than two characters and
                    // lets focus leave without a message.
                    ctrl.Text = "";
                    xerror = true;
                }
            }
            #endregion
            #region "lon"
            if (ctrl.Name == "txtConLon")
            {
                try
                {

                    dlat = CNav.getFSPosition(ctrl.Text, false);

                    if (dlat != 0)
                    {
                        this.CondLon = dlat;
                    }
                    else
                    {
                        xerror = true;
                    }
                }
                catch (System.Exception)
                {
                    xerror = true;
                }
            }
            #endregion
            #region "Alt"
            if (ctrl.Name == "txtConAlt")
            {
                try
                {
                    this.CondAlt = System.Convert.ToDouble(ctrl.Text);
                }
                catch (System.Exception)
                {
                    xerror = true;
                }
            }

            #endregion
            #region "Vit"
            if (ctrl.Name == "txtConVit")
            {
                try
                {
                    this.CondVit = System.Convert.ToDouble(ctrl.Text);
                }
                catch (System.Exception)
                {
                    xerror = true;
                }
            }

            #endregion
            #region "dist"

            if (ctrl.Name == "txtdist")
            {
                try
                {
                    this.condDist = System.Convert.ToDouble(ctrl.Text);
                }
                catch (System.Exception)
                {
                    xerror = true;
                }
            }

            #endregion

            // An error on text of zero or one character passes silently. Longer bad text shows S5,
            // and e.Cancel keeps focus in the box.
            if (xerror & ctrl.Text.Length >1)
            {
                MessageBox.Show(rm.GetString("S5"));
                e.Cancel = true;
            }
            // The timer restarts only if the link is still running.
            if (fsux.CurState.IsRunning)
            {
                this.timerData.Enabled = true;
            }
        }

        /// <summary>
        /// Called by timerData_Tick only while CondActive is true. Every test below sets Calarme,
        /// so a single hit is enough to pause or sound.
        /// </summary>
        public void ProcessAlarm()
        {
            string stralert;
            bool Calarme;

            stralert = "";
            Calarme = false;

            // MessageBox.Show below runs a message loop, and a tick would otherwise enter again
            // during it.
            timerData.Enabled = false;

            try
            {
                // Fields are reset each call, so an emptied box turns its test off. Values stored
                // by the Validating handler are overwritten here.
                this.CondLat = 0;
                this.CondLon = 0;
                this.CondAlt = 0;
                this.CondVit = 0;
                this.condDist = 0;

                if (this.txtConLat.Text != string.Empty)
                {
                    this.CondLat = CNav.getFSPosition(this.txtConLat.Text, true);
                }
                if (this.txtConLon.Text != string.Empty)
                {
                    this.CondLon = CNav.getFSPosition(this.txtConLon.Text, false);
                }
                if (this.txtConAlt.Text != string.Empty)
                {
                    this.CondAlt = System.Convert.ToDouble(this.txtConAlt.Text);
                }
                if (this.txtConVit.Text != string.Empty)
                {
                    this.CondVit = System.Convert.ToDouble(this.txtConVit.Text);
                }
                if (this.txtdist.Text != string.Empty)
                {
                    this.condDist = System.Convert.ToDouble(this.txtdist.Text);
                }

            }
            catch (System.Exception ex)
            {

                // After a parse failure, S27 is shown, but the tests still run with the fields
                // parsed so far and the rest left at 0.
                System.Windows.Forms.MessageBox.Show(rm.GetString("S27") + "\n" + ex.Message);
            }

            // north fires when the current latitude is above CondLat, and south when it is below.
            // With CondLat 45.5 and Lat 46.0, north fires.
            if (CondLat != 0)
            {
                if (cond[0] == "north")
                {
                    if (fsux.CurState.Lat > CondLat)
                    {
                        Calarme = true;
                    }
                }
                else
                {
                    if (cond[0] == "south")
                    {
                        if (fsux.CurState.Lat < CondLat)
                        {
                            Calarme = true;
                        }
                    }
                }
            }


            // east fires when the current longitude is above CondLon, and west when it is below.
            if (CondLon != 0)
            {
                if (cond[1] == "east")
                {
                    if (fsux.CurState.Lon > CondLon)
                    {
                        Calarme = true;
                    }
                }
                else
                {
                    if (cond[1] == "west")
                    {
                        if (fsux.CurState.Lon < CondLon)
                        {
                            Calarme = true;
                        }
                    }
                }
            }

            // inf fires below the threshold and sup fires above it. equ compares doubles with ==,
            // so a threshold of 10000 matches only an Altitude of exactly 10000.0.
            if (CondAlt != 0)
            {
                if (cond[2] == "inf")
                {
                    if (CondAlt > fsux.CurState.Altitude)
                    {
                        Calarme = true;
                    }
                }
                else
                {
                    if (cond[2] == "equ")
                    {
                        if (CondAlt == fsux.CurState.Altitude)
                        {
                            Calarme = true;
                        }
                    }
                    else
                    {
                        if (cond[2] == "sup")
                        {
                            if (CondAlt < fsux.CurState.Altitude)
                            {
                                Calarme = true;
                            }
                        }
                    }
                }
            }
            // The same three comparisons apply to IAS. With CondVit 250 and inf, an IAS of 240
            // fires.
            if (CondVit != 0)
            {
                if (cond[3] == "inf")
                {
                    if (CondVit > fsux.CurState.IAS)
                    {
                        Calarme = true;
                    }
                }
                else
                {
                    if (cond[3] == "equ")
                    {
                        if (CondVit == fsux.CurState.IAS)
                        {
                            Calarme = true;
                        }
                    }
                    else
                    {
                        if (cond[3] == "sup")
                        {
                            if (CondVit < fsux.CurState.IAS)
                            {
                                Calarme = true;
                            }
                        }
                    }
                }
            }
            // > Distance from a WPT [NM]

            if (lstWPT.SelectedIndex > -1)
            {

                // TrueCourse returns the distance through the ref argument. Its return value is
                // not used here.
                double DistFromWpt = 0;
                CNav.TrueCourse(fsux.CurState.Lat, fsux.CurState.Lon, condWPTLat, condWPTLon, ref DistFromWpt);
                this.txtAWD.Text = DistFromWpt.ToString("0.");
                // Time to go is written only above a ground speed of 10, and otherwise the box
                // keeps its last text. A distance of 120 at ground speed 240 gives "30 mn".
                if (fsux.CurState.GS > 10)
                {
                    this.txtTTG.Text = (DistFromWpt / fsux.CurState.GS * 60).ToString("0. mn");
                }
                // The alarm fires when the distance is below the radius, so a radius of 0 never
                // fires.
                if (DistFromWpt < condDist)
                {

                    Calarme = true;
                }
            }


            #region "Alarme avion"

            // The aircraft checks run only while ckAP is checked, which it is by default. Each
            // check adds its text to stralert.
            if (ckAP.Checked)
            {
                if (fsux.CurState.Stall)
                {
                    Calarme = true;
                    stralert = stralert + rm.GetString("S6");
                }


                if (fsux.CurState.Overspeed)
                {
                    Calarme = true;
                    stralert = stralert + rm.GetString("S7");
                }

                // Vertical speed beyond 5000 in either direction fires, so -5200 does as well as
                // 5200.
                if (Math.Abs(fsux.CurState.Vspeed) > 5000)
                {
                    Calarme = true;
                    stralert = stralert + rm.GetString("S8");
                }

                // A length above 1 shows the collected texts. Otherwise the alert box is cleared.
                if (stralert.Length > 1)
                {
                    this.txtAlert.Text = stralert;
                }
                else
                {
                    this.txtAlert.Text = "";
                }

                this.txtAlert.Refresh();
            }
            #endregion

            #region "TOD - 2NM"

            // CondTD is refreshed only by CalcDescent, which runs only with an airport set and
            // dalt above 10. Without an airport, or before it is first computed, it stays out of
            // reach.
            if (CondTD < 2 && cKPauseTOD.Checked)
            {
                Calarme = true;
            }
            #endregion




            // The tests run again on every active tick, so while a condition holds, a pause is
            // requested and the sound played each second. With neither box checked, a hit has no
            // effect.
            if (Calarme)
            {
                if (ckPause.Checked)
                {
                    fsux.SetPause(true);
                    if (debug)
                    {
                        Console.WriteLine("pause");
                    }
                }
                // A new WAVSounds is created for each play of the Caution.wav resource.
                if (ckAlarm.Checked)
                {
                    WAVSounds snd = new WAVSounds();
                    snd.PlayWavResource("Caution.wav");
                }
            }

            // Re-enabled in every case, including after a failed parse.
            timerData.Enabled = true;
        }
        #endregion

        /// <summary>
        /// SetPause(false) runs in both directions, so toggling also releases a pause that an alarm
        /// set.
        /// </summary>
        private void btActivate_Click(object sender, System.EventArgs e)
        {
            fsux.SetPause(false);
            if (CondActive)
            {
                this.btActivate.BackColor = System.Drawing.Color.Red;
                this.btActivate.Text = rm.GetString("S24");
                CondActive = false;
            }
            else
            {
                this.btActivate.BackColor = System.Drawing.Color.Green;
                this.btActivate.Text = rm.GetString("S25");
                CondActive = true;
            }
        }
        /// <summary>
        /// Setting SelectedIndex to -1 raises the shared handler for each box that had a selection,
        /// which sets its cond entry to null.
        /// </summary>
        private void btCCond_Click(object sender, System.EventArgs e)
        {
            this.cbcond0.SelectedIndex = -1;
            this.cbcond1.SelectedIndex = -1;
            this.cbcond2.SelectedIndex = -1;
            this.cbcond3.SelectedIndex = -1;
        }
        /// <summary>
        /// Clears the four threshold boxes and their fields. ProcessAlarm reads the boxes on each
        /// tick, so the empty boxes are what keep the tests off.
        /// </summary>
        private void btCCO_Click(object sender, System.EventArgs e)
        {
            this.txtConAlt.Text = "";
            CondAlt = 0;
            this.txtConLat.Text = "";
            CondLat = 0;
            this.txtConLon.Text = "";
            CondLon = 0;
            this.txtConVit.Text = "";
            CondVit = 0;
        }
        /// <summary>
        /// Loads a .pln plan. Its last row becomes the destination airport, and ckFP is checked so
        /// that CalcDescent follows the plan.
        /// </summary>
        private void MenuItem4_Click(object sender, System.EventArgs e)
        {
            ofd.FileName = "";
            ofd.Filter = "Plan FS|*.pln";
            ofd.InitialDirectory = FSPFolder;
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A null result leaves the previous plan and state in place without a message.
                dtp = FSUtils.LoadFSPlan(ofd.FileName);
                if (dtp != null)
                {
                    MessageBox.Show(rm.GetString("S14"));
                    this.pload = true;

                    // The destination is taken from the last plan row.
                    this.curApt = new Apt();
                    DataRow dr = dtp.Rows[dtp.Rows.Count - 1];
                    txtApt.Text = dr["wpt"].ToString();
                    this.ckFP.Checked = true;
                    btReCalc.Enabled = true;

                    this.curApt.ICAO = dr["wpt"].ToString();
                    // Values are turned into text and parsed back with the invariant culture, the
                    // same culture they are formatted in.
                    this.curApt.lat = double.Parse(dr["lat"].ToString(), CultureInfo.InvariantCulture);
                    this.curApt.lon = double.Parse(dr["lon"].ToString(), CultureInfo.InvariantCulture);
                    this.curApt.alt = double.Parse(dr["alt"].ToString(), CultureInfo.InvariantCulture);
                    // curWpt is cleared so that CalcDescent searches the new plan.
                    this.curWpt = null;
                }
            }
            else
            {
                MessageBox.Show(rm.GetString("S15"));
            }
        }

        /// <summary>
        /// Merges chosen log files into the loaded plan.
        /// </summary>
        private void MenuItem5_Click(object sender, System.EventArgs e)
        {
            this.MergeLog();
            this.lload = true;
        }
        /// <summary>
        /// For each plan row, finds logged points near it, picks one, and copies that point's
        /// values into the plan row. dtp must hold rows, and LoadLog asks for the files.
        /// </summary>
        private void MergeLog()
        {
            string filter;
            if (dtp != null)
            {
                // A plan with no rows does nothing and shows no message.
                if (dtp.Rows.Count > 0)
                {
                    if (LoadLog())
                    {
                        DataView dvl;
                        dvl = this.dtl.DefaultView;
                        for (int r = 0; r <= this.dtp.Rows.Count - 1; r++)
                        {
                            DataRow dr = this.dtp.Rows[r];
                            // The filter keeps a box of whole degrees around the point. A lat of
                            // 45.3 gives Ceiling(44.3) = 45 to Ceiling(46.3) = 47.
                            filter = string.Format("(lat>={0} and lat<={1}) and (lon>={2} and lon<={3})", System.Math.Ceiling(System.Convert.ToDouble(dr["lat"]) - 1), System.Math.Ceiling(System.Convert.ToDouble(dr["lat"]) + 1),
                            System.Math.Ceiling(System.Convert.ToDouble(dr["lon"]) - 1), System.Math.Ceiling(System.Convert.ToDouble(dr["lon"]) + 1));
                            dvl.RowFilter = filter;
                            // fstime is a string column, so the sort compares the times as text.
                            dvl.Sort = "FSTime";
                            if (dvl.Count > 0)
                            {
                                SortedList scand = new SortedList();
                                double drange = 0;
                                // The first plan point takes the first log point in the box and
                                // the last plan point takes the last. Points in between take the
                                // closest one.
                                if (r==0 | r==dtp.Rows.Count - 1)
                                {
                                    if (r == 0) scand.Add("0", dvl[0]["idlog"]);
                                    if (r == dtp.Rows.Count - 1) scand.Add("0", dvl[dvl.Count - 1]["idlog"]);
                                }
                                else
                                {

                                    #region recherche distances minimales
                                    // Scans every log point in the box and keeps those within 25
                                    // of the plan point.
                                    for (int l = 0; l <= dvl.Count - 1; l++)
                                    {
                                        DataRowView drvl = dvl[l];
                                        CNav.TrueCourse(System.Convert.ToDouble(dr["lat"]), System.Convert.ToDouble(dr["lon"]),
                                            System.Convert.ToDouble(drvl["lat"]), System.Convert.ToDouble(drvl["lon"]), ref drange);
                                        // The key is the distance with one decimal: 3.46 becomes
                                        // "03.5". Keys sort as strings, which match numeric order
                                        // with two integer digits. On equal keys the first log
                                        // point is kept.
                                        if (drange < 25)
                                        {
                                             string key = drange.ToString("00.0");
                                            if (!scand.Contains(key))
                                            {
                                            scand.Add(key, drvl["idlog"]);
                                            }
                                        }
                                    }
                                    #endregion
                                }
                                if (scand.Count > 0)
                                {

                                    #region distance au wpt précédent
                                    // distwpt is the length of the leg from the previous plan row,
                                    // and 0 for the first row.
                                    if (r > 0)
                                    {
                                        double dleg = 0;
                                        CNav.TrueCourse(  double.Parse(dtp.Rows[r]["lat"].ToString(),CultureInfo.InvariantCulture),
                                            double.Parse(dtp.Rows[r]["lon"].ToString(), CultureInfo.InvariantCulture),
                                            double.Parse(dtp.Rows[r - 1]["lat"].ToString(), CultureInfo.InvariantCulture),
                                            double.Parse(dtp.Rows[r - 1]["lon"].ToString(), CultureInfo.InvariantCulture),
                                            ref dleg);
                                        
                                        // The leg length from the previous plan point is stored
                                        // as distwpt and summed in preprint.
                                        dr["distwpt"] =  dleg;
                                                                           
                                    }
                                    else
                                    {
                                        dr["distwpt"] = 0d;
                                    }
                                    #endregion

                                    // GetKey(0) is the smallest key, the closest distance, or "0"
                                    // for the end points.
                                    dr["dist"] = System.Convert.ToDecimal(scand.GetKey(0));

                                    // Narrows the view to the chosen idlog, so dvl[0] is that log
                                    // row.
                                    filter = "idlog=" + scand.GetByIndex(0);
                                    dvl.RowFilter = filter;

                                    

                                    // The same view is filtered again for the next plan row.
                                    DataRowView drdest = dvl[0];

                                    // Each copy has its own try, so a missing or mistyped column
                                    // skips only that value.
                                    try
                                    {
                                        dr["fstime"] = drdest["fstime"];
                                    }
                                    catch (Exception) { }

                                    try
                                    {
                                        dr["alt"] = drdest["alt"];
                                    }
                                    catch (Exception) { }

                                    try
                                    {
                                        dr["heading"] = drdest["heading"];
                                    }
                                    catch (Exception) { }

                                    try
                                    {
                                        dr["ias"] = drdest["ias"];
                                    }
                                    catch (Exception) { }

                                    try
                                    {
                                        dr["vspeed"] = drdest["vspeed"];
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        dr["fuel"] = drdest["fuel"];
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        dr["temp"] = drdest["temp"];
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        dr["qnh"] = drdest["qnh"];
                                    }
                                    catch (Exception) { }
                                    try
                                    {
                                        dr["wind_dir"] = drdest["wind_dir"];
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        dr["wind_speed"] = drdest["wind_speed"];
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }

                        #region Affichage
                        // Builds each plan row as text, but prints it only in debug mode.
                        for (int lr = 0; lr <= dtp.Rows.Count - 1; lr++)
                        {
                            string TestStr = "";
                            for (int lc = 0; lc <= dtp.Columns.Count - 1; lc++)
                            {
                                TestStr += dtp.Rows[lr][lc] + " ";
                            }
                            if (debug)
                            {
                                System.Console.WriteLine(TestStr);
                            }
                        }


                    #endregion
                    }
                    else
                    {
                        // LoadLog returns false when cancelled or when any line failed. Then
                        // nothing is merged, even from the lines that parsed.
                        MessageBox.Show(rm.GetString("S16"));
                    }
                }
            }
            else
            {
                // Shown when no plan has been loaded.
                MessageBox.Show(rm.GetString("S17"));
            }
        }
        /// <summary>
        /// Asks for one or more log files and fills dtl. Returns false when cancelled or when any
        /// line fails to parse, but lines that do parse are still added.
        /// </summary>
        private bool LoadLog()
        {
            bool xsuccess = true;
            string[] strrow;
            // ofd is shared with the plan and XML dialogs, so its filter, name and folder are set
            // on each use.
            ofd.Filter = "XPause Logs|XPause*.txt";
            ofd.Multiselect = true;
            ofd.FileName = "";
            ofd.InitialDirectory = this.LogFolder;
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                xsuccess = true;
                // The columns are created once. Later calls keep them and empty the rows, and
                // idlog restarts at 0.
                if (dtl == null)
                {
                    dtl = new DataTable();
                    dtl.Columns.Add(new DataColumn("idlog", Type.GetType("System.Int32")));
                    dtl.Columns.Add(new DataColumn("fstime", Type.GetType("System.String")));
                    dtl.Columns.Add(new DataColumn("lat", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("lon", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("alt", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("heading", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("ias", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("vspeed", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("fuel", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("dist", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("temp", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("qnh", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("wind_dir", Type.GetType("System.Decimal")));
                    dtl.Columns.Add(new DataColumn("wind_speed", Type.GetType("System.Decimal")));
                }
                else
                {
                    // Rows from earlier loads are dropped, so only the files chosen now are
                    // merged.
                    dtl.Rows.Clear();
                }
                string str;
                int i = 0;

                foreach (string filename in ofd.FileNames)
                {
                    System.IO.StreamReader reader;
                    reader = new System.IO.StreamReader(filename);
                    // The first line of each file is read and dropped before the data lines.
                    str = reader.ReadLine();
                    str = reader.ReadLine();

                    while (str != null)
                    {
                        // Fields are taken by position: 0 time, 1 lat, 2 lon, 3 alt, 4 heading, 5
                        // ias, 8 vspeed, 13 fuel, 17 temp, 18 wind speed, 19 wind dir and 20 qnh.
                        // A line with fewer than 21 fields throws, so its row is not added.
                        strrow = str.Split('\t');
                        DataRow drow = dtl.NewRow();
                        try
                        {
                            // i counts only the rows that parsed, across all the files chosen.
                            drow["idlog"] = i;
                            drow["fstime"] = strrow[0];
                            // Commas become dots before invariant parsing, so 45,25 and 45.25 both
                            // read as 45.25.
                            drow["lat"] = System.Convert.ToDecimal(double.Parse(strrow[1].Replace(",", "."), CultureInfo.InvariantCulture));
                            drow["lon"] = System.Convert.ToDecimal(double.Parse(strrow[2].Replace(",", "."), CultureInfo.InvariantCulture));
                            drow["alt"] = System.Convert.ToDecimal(double.Parse(strrow[3].Replace(",", "."), CultureInfo.InvariantCulture));
                            drow["heading"] = System.Convert.ToDecimal(double.Parse(strrow[4].Replace(",", "."), CultureInfo.InvariantCulture));
                            drow["ias"] = System.Convert.ToDecimal(double.Parse(strrow[5].Replace(",", "."), CultureInfo.InvariantCulture));
                            drow["vspeed"] = System.Convert.ToDecimal(double.Parse(strrow[8].Replace(",", "."), CultureInfo.InvariantCulture));
                            drow["fuel"] = System.Convert.ToDecimal(double.Parse(strrow[13].Replace(",", "."), CultureInfo.InvariantCulture));
                            drow["temp"] = System.Convert.ToDecimal(double.Parse(strrow[17].Replace(",", "."), CultureInfo.InvariantCulture));
                            double qnh = double.Parse(strrow[20].Replace(",", "."), CultureInfo.InvariantCulture);
                            // A qnh outside 500 to 2000 is replaced by 1013: 0 becomes 1013, and
                            // 1015.2 is kept.
                            if (qnh < 500 || qnh > 2000)
                            {
                                drow["qnh"] = 1013;
                            }
                            else
                            {
                                drow["qnh"] = qnh;
                            }


                            drow["wind_dir"] = System.Convert.ToDecimal(double.Parse(strrow[19].Replace(",", "."), CultureInfo.InvariantCulture));
                            drow["wind_speed"] = System.Convert.ToDecimal(double.Parse(strrow[18].Replace(",", "."), CultureInfo.InvariantCulture));

                            dtl.Rows.Add(drow);
                            i++;
                        }
                        catch (System.Exception)
                        {
                            xsuccess = false;
                        }
                        str = reader.ReadLine();

                    }
                    // Each file is closed after its last line.
                    reader.Close();

                }

                // lload is set even when some lines failed.
                this.lload = true;
                // Printing and saving need both a plan and a log read without error.
                if (this.pload && xsuccess)
                {
                    this.aload = true;
                    this.MenuItem6.Enabled = true;
                    this.MenuItem9.Enabled = true;

                }
                MessageBox.Show(rm.GetString("S18"));
            }
            else
            {
                MessageBox.Show(rm.GetString("S19"));
                xsuccess = false;
            }
            // Multiselect is reset so that the other dialogs that share ofd pick one file.
            this.ofd.Multiselect = false;
            return xsuccess;
        }
        private void MenuItem6_Click(object sender, System.EventArgs e)
        {
            PrintPlan();
        }
        /// <summary>
        /// preprint must run before prstr is set, since it rebuilds printstr.
        /// </summary>
        private void PrintPlan()
        {
            frmPrint frm = new frmPrint();
            this.preprint();
            frm.prstr = this.printstr;
            frm.Show();
        }

        /// <summary>
        /// Builds fixed-width text with one line for each plan row that has a logged time. The
        /// header is repeated each frmPrint.LinesPerPage lines, and a final line from S31 gives the
        /// total distance and the fuel used.
        /// </summary>
        private void preprint()
        {
            string straff;
            string head;

            int rl = 0;
            head = rm.GetString("S20");
            printstr = "";

            //> only plan
            if (this.dtp != null)
            {
                double t = 0;
                double tf = 0;
                // First and last rows printed, for the fuel used.
                int fr = -1;
                int lr = -1;

                //> boucle sur les rows                


                for (int r = 0; r <= dtp.Rows.Count - 1; r++)
                {
                    // A plan point with no logged point has an empty fstime and is left out.
                    if (dtp.Rows[r]["fstime"].ToString() == string.Empty) continue;
                    if (fr < 0) fr = r;
                    lr = r;
                    if (rl % frmPrint.LinesPerPage == 0)
                    {

                        printstr = printstr + head + "\n";
                        rl = rl + 1;
                    }
                    DataRow dr = dtp.Rows[r];
                    // {0,-8} left-aligns wpt in 8 columns. fstime is parsed back and shown as
                    // HH:mm:ss. Numbers are right-aligned with no decimals.
                    straff = string.Format("{0,-8} {1:HH:mm:ss} {2,11:###0} {3,7:##0} {4,8:##0} {5,12:###0} {6,9:######0} {7,7:#0} {8,5:###0} {9,5:##0}/{10,3:##0} {11,8:#0} {12,8:#0}", dr["wpt"],
                                                                                                                            DateTime.Parse((dr["fstime"].ToString()), CultureInfo.InvariantCulture),
                                                                                                                            dr["alt"],
                                                                                                                            dr["heading"],
                                                                                                                            dr["ias"],
                                                                                                                            dr["vspeed"],
                                                                                                                            dr["fuel"],
                                                                                                                            dr["temp"],
                                                                                                                            dr["qnh"],
                                                                                                                            dr["wind_dir"],
                                                                                                                            dr["wind_speed"],
                                                                                                                            dr["dist"],
                                                                                                                            dr["distwpt"]
                                                                                                                            );
                    // Each line is also written to the console.
                    System.Console.WriteLine(straff);
                    // Only printed rows add their distwpt, so a leg into a skipped row is not
                    // counted.
                    t = t + double.Parse(dr["distwpt"].ToString(), CultureInfo.InvariantCulture);

                    printstr = printstr + straff + "\n";
                    rl = rl + 1;

                }
               // Fuel used is the fuel of the first row printed minus that of the last, 0 when
               // none is printed.
               if (fr >= 0) tf = double.Parse(dtp.Rows[fr]["fuel"].ToString(), CultureInfo.InvariantCulture) - double.Parse(dtp.Rows[lr]["fuel"].ToString(), CultureInfo.InvariantCulture);

                // S31 receives the summed distance t and the fuel used tf.
                this.printstr = this.printstr + string.Format(rm.GetString("S31"),t, tf);
            }



        }

        /// <summary>
        /// Writes the plan and then the log into one XML file with its schema. MenuItem10_Click
        /// reads them back by position.
        /// </summary>
        private void MenuItem9_Click(object sender, System.EventArgs e)
        {

            if (this.sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                DataSet dt = new DataSet();
                // Copies are added because a DataTable can belong to only one DataSet, and tables
                // loaded by MenuItem10_Click already belong to one.
                dt.Tables.Add(dtp.Copy());
                dt.Tables.Add(this.dtl.Copy());
                dt.WriteXml(sfd.FileName, XmlWriteMode.WriteSchema);
                MessageBox.Show(rm.GetString("S21"));
            }
        }

        /// <summary>
        /// Loads a file written by MenuItem9_Click, with Tables[0] as the plan and Tables[1] as the
        /// log.
        /// </summary>
        private void MenuItem10_Click(object sender, System.EventArgs e)
        {
            ofd.Filter = "XPause XML|*.xml";
            ofd.FileName = "";
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                DataSet ds = new DataSet();
                XmlReaderSettings xrs = new XmlReaderSettings();
                // The reader refuses DTDs and has no resolver, so it loads nothing beyond the
                // chosen file.
                xrs.DtdProcessing = DtdProcessing.Prohibit;
                xrs.XmlResolver = null;
                using (XmlReader xr = XmlReader.Create(ofd.FileName, xrs))
                {
                    ds.ReadXml(xr, XmlReadMode.ReadSchema);
                }
                // A file that MenuItem9 didn't write has no plan and log tables: the plan and log
                // loaded stay.
                if (ds.Tables.Count < 2)
                {
                    MessageBox.Show(rm.GetString("S15"));
                    return;
                }
                // Plan and log are both replaced, and print and save are enabled. curApt is left
                // unchanged.
                dtp = null;
                dtp = ds.Tables[0];
                dtl = null;
                dtl = ds.Tables[1];
                this.pload = true;
                this.lload = true;
                this.aload = true;
                this.MenuItem6.Enabled = true;
                this.MenuItem9.Enabled = true;
                MessageBox.Show(rm.GetString("S22"));
                this.aload = true;
            }
        }
        /// <summary>
        /// Shows the about box modally.
        /// </summary>
        private void MenuItem8_Click(object sender, System.EventArgs e)
        {
            AboutBox1 frm;

            frm = new AboutBox1();
            frm.ShowDialog();
        }

        /// <summary>
        /// Finds how far ahead the top of descent lies and stores it in CondTD for ProcessAlarm.
        /// </summary>
        private void CalcDescent()
        {
            double ddist;
            double dalt;

            // Height above the airport times 3 / 1000. An Altitude of 35000 over an airport alt of
            // 500 gives 103.5.
            dalt = (fsux.CurState.Altitude - curApt.alt) * 3 / 1000;

            // At 10 or less nothing is updated, so CondTD and the boxes keep their last values.
            if (dalt > 10)
            {
                ddist = 0;
                // Reset before the branch that computes the new value.
                CondTD = 0;
                // With no plan loaded, the direct branch below is used.
                if (this.ckFP.Checked && dtp != null)
                {

                    // The plan is searched only when curWpt is null, so the top of descent is
                    // fixed at the altitude of that moment.
                    if (curWpt == null)
                    {
                        curWpt = new Apt();
                        double drange=0;
                        // Walks the rows backward from the destination, adding each leg to drange.
                        for (int l = dtp.Rows.Count - 1; l >= 0; l--)
                        {

                            double dleg = 0;
                            
                            // Row 0 has no leg before it.
                            if (l > 0) CNav.TrueCourse(double.Parse(dtp.Rows[l]["lat"].ToString(), CultureInfo.InvariantCulture),
                                double.Parse(dtp.Rows[l]["lon"].ToString(), CultureInfo.InvariantCulture),
                                double.Parse(dtp.Rows[l-1]["lat"].ToString(), CultureInfo.InvariantCulture),
                                double.Parse(dtp.Rows[l-1]["lon"].ToString(), CultureInfo.InvariantCulture),
                                ref dleg);
                            drange = drange+dleg;
                            if (drange > dalt || l == 0)
                            {
                                // Legs are summed backward from the destination until the total
                                // passes dalt. The top of descent then lies on the leg ending at
                                // row l, CondDWpt before that row. With legs of 40, 50 and 30
                                // counted from the end and dalt 100, the total reaches 120 on the
                                // third leg, so CondDWpt is 30 - (120 - 100) = 10. A plan shorter
                                // than dalt puts it dalt - drange before row 0.
                                CondDWpt = dleg - (drange - dalt);
                               this.txtCalcTD.Text =string.Format(rm.GetString("S28"),CondDWpt,dtp.Rows[l]["wpt"].ToString());
                                curWpt.ICAO = dtp.Rows[l]["wpt"].ToString();
                                curWpt.lat = double.Parse(dtp.Rows[l]["lat"].ToString(), CultureInfo.InvariantCulture);
                                curWpt.lon = double.Parse(dtp.Rows[l]["lon"].ToString(), CultureInfo.InvariantCulture);
                                break;

                            }
                        }

                    }

                    // CondTD is the absolute gap between the distance to curWpt and CondDWpt, so
                    // it grows again once that distance falls below CondDWpt.
                    CNav.TrueCourse(fsux.CurState.Lat, fsux.CurState.Lon, curWpt.lat, curWpt.lon, ref ddist);
                    CondTD = Math.Abs(ddist - CondDWpt);
                    this.txtdistTD.Text = CondTD.ToString("0.");
                    // Minutes at the current ground speed: 30 at 360 gives 5.
                    this.TxtTimeTD.Text = (CondTD / fsux.CurState.GS * 60).ToString("0.");

                }
                else
                {
                    // Direct mode puts the top of descent dalt before curApt itself.
                    this.txtCalcTD.Text =string.Format( rm.GetString("S28"),dalt,curApt.ICAO);

                     CNav.TrueCourse(fsux.CurState.Lat, fsux.CurState.Lon, curApt.lat, curApt.lon, ref ddist);
                    // At 150 from the airport with a dalt of 103.5, CondTD is 46.5.
                    CondTD = Math.Abs(ddist - dalt);
                    this.txtdistTD.Text = CondTD.ToString("0.");
                    this.TxtTimeTD.Text = (CondTD / fsux.CurState.GS * 60).ToString("0.");
                }
            }

        }

        /// <summary>
        /// Returns the first row whose ID matches and whose type is APT, or null when none does.
        /// </summary>
        private Apt SearchApt(string sapt)
        {
            Apt lapt;
            lapt=null;
            DataRow[] dr = this.dsWpt.Tables[0].Select("ID='" + sapt.Replace("'", "''") + "' and type='APT'");
            if (dr.Length > 0)
            {
                lapt = new Apt();
                lapt.ICAO = dr[0]["ID"].ToString();
                // The casts need lat, lon and alt to be stored as double.
                lapt.lat = (double)dr[0]["lat"];
                lapt.lon = (double)dr[0]["lon"];
                lapt.alt = (double)dr[0]["alt"];


            }
            return lapt;
        }

        private void txtApt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            curApt = null;
            // CondTD returns to the out-of-reach value, so a top of descent from the previous
            // airport cannot trigger the alarm.
            CondTD = 9.999999999999E+12;
            // Only four-character codes are looked up, and any other text but empty keeps the
            // focus. curApt stays null while the box is empty or the code is invalid, so
            // CalcDescent does not run.
            if (this.txtApt.Text.Length == 4)
            {

                curApt = this.SearchApt(this.txtApt.Text);
                if (curApt == null)
                {
                    System.Windows.Forms.MessageBox.Show(rm.GetString("S29"));
                    e.Cancel = true;
                }
                else
                {
                    // A typed airport switches to direct mode: ckFP is cleared, curWpt is dropped
                    // and recalculation is disabled.
                    this.ckFP.Checked = false;
                    this.curWpt = null;
                    btReCalc.Enabled = false;
                }
            }
            else if (this.txtApt.Text.Length > 0)
            {
                e.Cancel = true;
            }


        }

        private void btGetFP_Click(object sender, System.EventArgs e)
        {
            // Shows the FSPlan text that fsux.CurState holds.
            MessageBox.Show(this.fsux.CurState.FSPlan);
        }

        private void menuItem18_Click(object sender, System.EventArgs e)
        {
            // Opens the options dialog modally.
            frmOptions fopt = new frmOptions();
            fopt.ShowDialog();
        }

        /// <summary>
        /// Drops curWpt so that CalcDescent searches the plan again from the current altitude. The
        /// button is enabled by MenuItem4_Click, which also sets curApt.
        /// </summary>
        private void btReCalc_Click(object sender, EventArgs e)
        {
            this.timerData.Enabled = false;
            this.curWpt = null;
            this.CalcDescent();
            this.timerData.Enabled = true;

        }

        private void MenuItem14_Click(object sender, EventArgs e)
        {
            // The help file follows the same FR test as the constructor.
            if (XPause.Properties.Settings.Default.Lang.ToUpperInvariant().Contains("FR"))
            {
                Help.ShowHelp(this, System.IO.Path.Combine(Application.StartupPath, "XPauseFR.chm"));
            }
            else
            {
                Help.ShowHelp(this, System.IO.Path.Combine(Application.StartupPath, "XPauseEN.chm"));
            }
        }

        #region "generated code"

        /// <summary>
        /// Disposes the designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Composant Concepteur
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer setup. The five condition boxes share txtConLat_Validating, the four combo
        /// boxes share cbcond0_SelectedIndexChanged, ckAP and ckPause start checked, and timerData
        /// ticks every 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.txtTTG = new System.Windows.Forms.TextBox();
            this.txtAlert = new System.Windows.Forms.TextBox();
            this.txtAWD = new System.Windows.Forms.TextBox();
            this.txtdist = new System.Windows.Forms.TextBox();
            this.txtWPT = new System.Windows.Forms.TextBox();
            this.Label10 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.lstWPT = new System.Windows.Forms.ListBox();
            this.btSWpt = new System.Windows.Forms.Button();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.btCCO = new System.Windows.Forms.Button();
            this.txtConVit = new System.Windows.Forms.TextBox();
            this.Label5 = new System.Windows.Forms.Label();
            this.txtConAlt = new System.Windows.Forms.TextBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.txtConLon = new System.Windows.Forms.TextBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.txtConLat = new System.Windows.Forms.TextBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.GroupBox3 = new System.Windows.Forms.GroupBox();
            this.ckAP = new System.Windows.Forms.CheckBox();
            this.ckAlarm = new System.Windows.Forms.CheckBox();
            this.ckPause = new System.Windows.Forms.CheckBox();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.txtCurVit = new System.Windows.Forms.TextBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.txtCurAlt = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.txtCurLon = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.txtCurLat = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.cbcond0 = new System.Windows.Forms.ComboBox();
            this.cbcond3 = new System.Windows.Forms.ComboBox();
            this.cbcond2 = new System.Windows.Forms.ComboBox();
            this.cbcond1 = new System.Windows.Forms.ComboBox();
            this.Label11 = new System.Windows.Forms.Label();
            this.MainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.MenuItem1 = new System.Windows.Forms.MenuItem();
            this.MenuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.MenuItem2 = new System.Windows.Forms.MenuItem();
            this.MenuItem3 = new System.Windows.Forms.MenuItem();
            this.MenuItem4 = new System.Windows.Forms.MenuItem();
            this.MenuItem5 = new System.Windows.Forms.MenuItem();
            this.MenuItem11 = new System.Windows.Forms.MenuItem();
            this.MenuItem6 = new System.Windows.Forms.MenuItem();
            this.MenuItem12 = new System.Windows.Forms.MenuItem();
            this.MenuItem9 = new System.Windows.Forms.MenuItem();
            this.MenuItem10 = new System.Windows.Forms.MenuItem();
            this.MenuItem15 = new System.Windows.Forms.MenuItem();
            this.MenuItem16 = new System.Windows.Forms.MenuItem();
            this.MenuItem17 = new System.Windows.Forms.MenuItem();
            this.MenuItem7 = new System.Windows.Forms.MenuItem();
            this.MenuItem14 = new System.Windows.Forms.MenuItem();
            this.MenuItem8 = new System.Windows.Forms.MenuItem();
            this.PageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.PrintDialog1 = new System.Windows.Forms.PrintDialog();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.PrintPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.sb = new System.Windows.Forms.StatusStrip();
            this.sbp1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbp2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.sbp3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerData = new System.Windows.Forms.Timer(this.components);
            this.btCCond = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.btClear = new System.Windows.Forms.Button();
            this.ckLogs = new System.Windows.Forms.CheckBox();
            this.btActivate = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btReCalc = new System.Windows.Forms.Button();
            this.TxtTimeTD = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtdistTD = new System.Windows.Forms.TextBox();
            this.txtCalcTD = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cKPauseTOD = new System.Windows.Forms.CheckBox();
            this.ckFP = new System.Windows.Forms.CheckBox();
            this.txtApt = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.GroupBox2.SuspendLayout();
            this.GroupBox3.SuspendLayout();
            this.GroupBox1.SuspendLayout();
            this.sb.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtTTG
            // 
            this.txtTTG.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtTTG, "txtTTG");
            this.txtTTG.Name = "txtTTG";
            this.txtTTG.TabStop = false;
            // 
            // txtAlert
            // 
            this.txtAlert.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtAlert, "txtAlert");
            this.txtAlert.Name = "txtAlert";
            // 
            // txtAWD
            // 
            this.txtAWD.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtAWD, "txtAWD");
            this.txtAWD.Name = "txtAWD";
            this.txtAWD.TabStop = false;
            // 
            // txtdist
            // 
            this.txtdist.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtdist, "txtdist");
            this.txtdist.Name = "txtdist";
            this.txtdist.Validating += new System.ComponentModel.CancelEventHandler(this.txtConLat_Validating);
            // 
            // txtWPT
            // 
            this.txtWPT.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtWPT, "txtWPT");
            this.txtWPT.Name = "txtWPT";
            // 
            // Label10
            // 
            resources.ApplyResources(this.Label10, "Label10");
            this.Label10.Name = "Label10";
            // 
            // Label9
            // 
            resources.ApplyResources(this.Label9, "Label9");
            this.Label9.Name = "Label9";
            // 
            // lstWPT
            // 
            resources.ApplyResources(this.lstWPT, "lstWPT");
            this.lstWPT.Name = "lstWPT";
            this.lstWPT.SelectedIndexChanged += new System.EventHandler(this.lstWPT_SelectedIndexChanged);
            // 
            // btSWpt
            // 
            resources.ApplyResources(this.btSWpt, "btSWpt");
            this.btSWpt.Name = "btSWpt";
            this.btSWpt.Click += new System.EventHandler(this.btSWpt_Click);
            // 
            // GroupBox2
            // 
            this.GroupBox2.Controls.Add(this.btCCO);
            this.GroupBox2.Controls.Add(this.txtConVit);
            this.GroupBox2.Controls.Add(this.Label5);
            this.GroupBox2.Controls.Add(this.txtConAlt);
            this.GroupBox2.Controls.Add(this.Label6);
            this.GroupBox2.Controls.Add(this.txtConLon);
            this.GroupBox2.Controls.Add(this.Label7);
            this.GroupBox2.Controls.Add(this.txtConLat);
            this.GroupBox2.Controls.Add(this.Label8);
            resources.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            // 
            // btCCO
            // 
            resources.ApplyResources(this.btCCO, "btCCO");
            this.btCCO.Name = "btCCO";
            this.btCCO.Click += new System.EventHandler(this.btCCO_Click);
            // 
            // txtConVit
            // 
            this.txtConVit.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtConVit, "txtConVit");
            this.txtConVit.Name = "txtConVit";
            this.txtConVit.Validating += new System.ComponentModel.CancelEventHandler(this.txtConLat_Validating);
            // 
            // Label5
            // 
            resources.ApplyResources(this.Label5, "Label5");
            this.Label5.Name = "Label5";
            // 
            // txtConAlt
            // 
            this.txtConAlt.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtConAlt, "txtConAlt");
            this.txtConAlt.Name = "txtConAlt";
            this.txtConAlt.Validating += new System.ComponentModel.CancelEventHandler(this.txtConLat_Validating);
            // 
            // Label6
            // 
            resources.ApplyResources(this.Label6, "Label6");
            this.Label6.Name = "Label6";
            // 
            // txtConLon
            // 
            this.txtConLon.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtConLon, "txtConLon");
            this.txtConLon.Name = "txtConLon";
            this.txtConLon.Validating += new System.ComponentModel.CancelEventHandler(this.txtConLat_Validating);
            // 
            // Label7
            // 
            resources.ApplyResources(this.Label7, "Label7");
            this.Label7.Name = "Label7";
            // 
            // txtConLat
            // 
            this.txtConLat.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtConLat, "txtConLat");
            this.txtConLat.Name = "txtConLat";
            this.txtConLat.Validating += new System.ComponentModel.CancelEventHandler(this.txtConLat_Validating);
            // 
            // Label8
            // 
            resources.ApplyResources(this.Label8, "Label8");
            this.Label8.Name = "Label8";
            // 
            // GroupBox3
            // 
            this.GroupBox3.Controls.Add(this.ckAP);
            this.GroupBox3.Controls.Add(this.ckAlarm);
            this.GroupBox3.Controls.Add(this.ckPause);
            resources.ApplyResources(this.GroupBox3, "GroupBox3");
            this.GroupBox3.Name = "GroupBox3";
            this.GroupBox3.TabStop = false;
            // 
            // ckAP
            // 
            this.ckAP.Checked = true;
            this.ckAP.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.ckAP, "ckAP");
            this.ckAP.Name = "ckAP";
            // 
            // ckAlarm
            // 
            resources.ApplyResources(this.ckAlarm, "ckAlarm");
            this.ckAlarm.Name = "ckAlarm";
            // 
            // ckPause
            // 
            this.ckPause.Checked = true;
            this.ckPause.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.ckPause, "ckPause");
            this.ckPause.Name = "ckPause";
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.txtCurVit);
            this.GroupBox1.Controls.Add(this.Label4);
            this.GroupBox1.Controls.Add(this.txtCurAlt);
            this.GroupBox1.Controls.Add(this.Label3);
            this.GroupBox1.Controls.Add(this.txtCurLon);
            this.GroupBox1.Controls.Add(this.Label2);
            this.GroupBox1.Controls.Add(this.txtCurLat);
            this.GroupBox1.Controls.Add(this.Label1);
            resources.ApplyResources(this.GroupBox1, "GroupBox1");
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.TabStop = false;
            // 
            // txtCurVit
            // 
            this.txtCurVit.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtCurVit, "txtCurVit");
            this.txtCurVit.Name = "txtCurVit";
            this.txtCurVit.TabStop = false;
            // 
            // Label4
            // 
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Name = "Label4";
            // 
            // txtCurAlt
            // 
            this.txtCurAlt.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtCurAlt, "txtCurAlt");
            this.txtCurAlt.Name = "txtCurAlt";
            this.txtCurAlt.TabStop = false;
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // txtCurLon
            // 
            this.txtCurLon.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtCurLon, "txtCurLon");
            this.txtCurLon.Name = "txtCurLon";
            this.txtCurLon.TabStop = false;
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // txtCurLat
            // 
            this.txtCurLat.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtCurLat, "txtCurLat");
            this.txtCurLat.Name = "txtCurLat";
            this.txtCurLat.TabStop = false;
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // cbcond0
            // 
            this.cbcond0.Items.AddRange(new object[] {
            resources.GetString("cbcond0.Items"),
            resources.GetString("cbcond0.Items1")});
            resources.ApplyResources(this.cbcond0, "cbcond0");
            this.cbcond0.Name = "cbcond0";
            this.cbcond0.SelectedIndexChanged += new System.EventHandler(this.cbcond0_SelectedIndexChanged);
            // 
            // cbcond3
            // 
            this.cbcond3.Items.AddRange(new object[] {
            resources.GetString("cbcond3.Items"),
            resources.GetString("cbcond3.Items1"),
            resources.GetString("cbcond3.Items2")});
            resources.ApplyResources(this.cbcond3, "cbcond3");
            this.cbcond3.Name = "cbcond3";
            this.cbcond3.SelectedIndexChanged += new System.EventHandler(this.cbcond0_SelectedIndexChanged);
            // 
            // cbcond2
            // 
            this.cbcond2.Items.AddRange(new object[] {
            resources.GetString("cbcond2.Items"),
            resources.GetString("cbcond2.Items1"),
            resources.GetString("cbcond2.Items2")});
            resources.ApplyResources(this.cbcond2, "cbcond2");
            this.cbcond2.Name = "cbcond2";
            this.cbcond2.SelectedIndexChanged += new System.EventHandler(this.cbcond0_SelectedIndexChanged);
            // 
            // cbcond1
            // 
            this.cbcond1.Items.AddRange(new object[] {
            resources.GetString("cbcond1.Items"),
            resources.GetString("cbcond1.Items1")});
            resources.ApplyResources(this.cbcond1, "cbcond1");
            this.cbcond1.Name = "cbcond1";
            this.cbcond1.SelectedIndexChanged += new System.EventHandler(this.cbcond0_SelectedIndexChanged);
            // 
            // Label11
            // 
            resources.ApplyResources(this.Label11, "Label11");
            this.Label11.Name = "Label11";
            // 
            // MainMenu1
            // 
            this.MainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MenuItem1,
            this.MenuItem3,
            this.MenuItem15,
            this.MenuItem7});
            // 
            // MenuItem1
            // 
            this.MenuItem1.Index = 0;
            this.MenuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MenuItem13,
            this.menuItem18,
            this.MenuItem2});
            resources.ApplyResources(this.MenuItem1, "MenuItem1");
            // 
            // MenuItem13
            // 
            this.MenuItem13.Index = 0;
            resources.ApplyResources(this.MenuItem13, "MenuItem13");
            this.MenuItem13.Click += new System.EventHandler(this.MenuItem13_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 1;
            resources.ApplyResources(this.menuItem18, "menuItem18");
            this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
            // 
            // MenuItem2
            // 
            this.MenuItem2.Index = 2;
            resources.ApplyResources(this.MenuItem2, "MenuItem2");
            this.MenuItem2.Click += new System.EventHandler(this.MenuItem2_Click);
            // 
            // MenuItem3
            // 
            this.MenuItem3.Index = 1;
            this.MenuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MenuItem4,
            this.MenuItem5,
            this.MenuItem11,
            this.MenuItem6,
            this.MenuItem12,
            this.MenuItem9,
            this.MenuItem10});
            resources.ApplyResources(this.MenuItem3, "MenuItem3");
            // 
            // MenuItem4
            // 
            this.MenuItem4.Index = 0;
            resources.ApplyResources(this.MenuItem4, "MenuItem4");
            this.MenuItem4.Click += new System.EventHandler(this.MenuItem4_Click);
            // 
            // MenuItem5
            // 
            this.MenuItem5.Index = 1;
            resources.ApplyResources(this.MenuItem5, "MenuItem5");
            this.MenuItem5.Click += new System.EventHandler(this.MenuItem5_Click);
            // 
            // MenuItem11
            // 
            this.MenuItem11.Index = 2;
            resources.ApplyResources(this.MenuItem11, "MenuItem11");
            // 
            // MenuItem6
            // 
            this.MenuItem6.Index = 3;
            resources.ApplyResources(this.MenuItem6, "MenuItem6");
            this.MenuItem6.Click += new System.EventHandler(this.MenuItem6_Click);
            // 
            // MenuItem12
            // 
            this.MenuItem12.Index = 4;
            resources.ApplyResources(this.MenuItem12, "MenuItem12");
            // 
            // MenuItem9
            // 
            this.MenuItem9.Index = 5;
            resources.ApplyResources(this.MenuItem9, "MenuItem9");
            this.MenuItem9.Click += new System.EventHandler(this.MenuItem9_Click);
            // 
            // MenuItem10
            // 
            this.MenuItem10.Index = 6;
            resources.ApplyResources(this.MenuItem10, "MenuItem10");
            this.MenuItem10.Click += new System.EventHandler(this.MenuItem10_Click);
            // 
            // MenuItem15
            // 
            this.MenuItem15.Index = 2;
            this.MenuItem15.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MenuItem16,
            this.MenuItem17});
            resources.ApplyResources(this.MenuItem15, "MenuItem15");
            // 
            // MenuItem16
            // 
            this.MenuItem16.Index = 0;
            resources.ApplyResources(this.MenuItem16, "MenuItem16");
            // 
            // MenuItem17
            // 
            this.MenuItem17.Index = 1;
            resources.ApplyResources(this.MenuItem17, "MenuItem17");
            // 
            // MenuItem7
            // 
            this.MenuItem7.Index = 3;
            this.MenuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MenuItem14,
            this.MenuItem8});
            resources.ApplyResources(this.MenuItem7, "MenuItem7");
            // 
            // MenuItem14
            // 
            this.MenuItem14.Index = 0;
            resources.ApplyResources(this.MenuItem14, "MenuItem14");
            this.MenuItem14.Click += new System.EventHandler(this.MenuItem14_Click);
            // 
            // MenuItem8
            // 
            this.MenuItem8.Index = 1;
            resources.ApplyResources(this.MenuItem8, "MenuItem8");
            this.MenuItem8.Click += new System.EventHandler(this.MenuItem8_Click);
            // 
            // sfd
            // 
            this.sfd.AutoUpgradeEnabled = false;
            this.sfd.DefaultExt = "xml";
            resources.ApplyResources(this.sfd, "sfd");
            // 
            // ofd
            // 
            this.ofd.AutoUpgradeEnabled = false;
            // 
            // PrintPreviewDialog1
            // 
            resources.ApplyResources(this.PrintPreviewDialog1, "PrintPreviewDialog1");
            this.PrintPreviewDialog1.Name = "PrintPreviewDialog1";
            // 
            // sb
            // 
            this.sb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbp1,
            this.sbp2,
            this.sbp3});
            resources.ApplyResources(this.sb, "sb");
            this.sb.Name = "sb";
            // 
            // sbp1
            // 
            this.sbp1.Name = "sbp1";
            resources.ApplyResources(this.sbp1, "sbp1");
            // 
            // sbp2
            // 
            this.sbp2.Name = "sbp2";
            resources.ApplyResources(this.sbp2, "sbp2");
            // 
            // sbp3
            // 
            this.sbp3.Name = "sbp3";
            resources.ApplyResources(this.sbp3, "sbp3");
            // 
            // timerData
            // 
            this.timerData.Interval = 1000;
            this.timerData.Tick += new System.EventHandler(this.timerData_Tick);
            // 
            // btCCond
            // 
            resources.ApplyResources(this.btCCond, "btCCond");
            this.btCCond.Name = "btCCond";
            this.btCCond.Click += new System.EventHandler(this.btCCond_Click);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // btClear
            // 
            resources.ApplyResources(this.btClear, "btClear");
            this.btClear.Name = "btClear";
            this.btClear.UseVisualStyleBackColor = true;
            this.btClear.Click += new System.EventHandler(this.btClear_Click);
            // 
            // ckLogs
            // 
            resources.ApplyResources(this.ckLogs, "ckLogs");
            this.ckLogs.Name = "ckLogs";
            this.ckLogs.UseVisualStyleBackColor = true;
            this.ckLogs.CheckedChanged += new System.EventHandler(this.ckLogs_CheckedChanged);
            // 
            // btActivate
            // 
            this.btActivate.BackColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.btActivate, "btActivate");
            this.btActivate.Name = "btActivate";
            this.btActivate.UseVisualStyleBackColor = false;
            this.btActivate.Click += new System.EventHandler(this.btActivate_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btReCalc);
            this.groupBox4.Controls.Add(this.TxtTimeTD);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.txtdistTD);
            this.groupBox4.Controls.Add(this.txtCalcTD);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.cKPauseTOD);
            this.groupBox4.Controls.Add(this.ckFP);
            this.groupBox4.Controls.Add(this.txtApt);
            this.groupBox4.Controls.Add(this.label14);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // btReCalc
            // 
            resources.ApplyResources(this.btReCalc, "btReCalc");
            this.btReCalc.Name = "btReCalc";
            this.btReCalc.UseVisualStyleBackColor = true;
            this.btReCalc.Click += new System.EventHandler(this.btReCalc_Click);
            // 
            // TxtTimeTD
            // 
            this.TxtTimeTD.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.TxtTimeTD, "TxtTimeTD");
            this.TxtTimeTD.Name = "TxtTimeTD";
            this.TxtTimeTD.TabStop = false;
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // txtdistTD
            // 
            this.txtdistTD.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtdistTD, "txtdistTD");
            this.txtdistTD.Name = "txtdistTD";
            this.txtdistTD.TabStop = false;
            // 
            // txtCalcTD
            // 
            this.txtCalcTD.BackColor = System.Drawing.SystemColors.Info;
            resources.ApplyResources(this.txtCalcTD, "txtCalcTD");
            this.txtCalcTD.Name = "txtCalcTD";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // cKPauseTOD
            // 
            resources.ApplyResources(this.cKPauseTOD, "cKPauseTOD");
            this.cKPauseTOD.Name = "cKPauseTOD";
            this.cKPauseTOD.UseVisualStyleBackColor = true;
            // 
            // ckFP
            // 
            resources.ApplyResources(this.ckFP, "ckFP");
            this.ckFP.Name = "ckFP";
            this.ckFP.TabStop = false;
            this.ckFP.UseVisualStyleBackColor = true;
            // 
            // txtApt
            // 
            this.txtApt.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.txtApt, "txtApt");
            this.txtApt.Name = "txtApt";
            this.txtApt.Validating += new System.ComponentModel.CancelEventHandler(this.txtApt_Validating);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.btActivate);
            this.Controls.Add(this.ckLogs);
            this.Controls.Add(this.btClear);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.btCCond);
            this.Controls.Add(this.sb);
            this.Controls.Add(this.txtTTG);
            this.Controls.Add(this.txtAlert);
            this.Controls.Add(this.txtAWD);
            this.Controls.Add(this.txtdist);
            this.Controls.Add(this.txtWPT);
            this.Controls.Add(this.Label10);
            this.Controls.Add(this.Label9);
            this.Controls.Add(this.lstWPT);
            this.Controls.Add(this.btSWpt);
            this.Controls.Add(this.GroupBox2);
            this.Controls.Add(this.GroupBox3);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.cbcond0);
            this.Controls.Add(this.cbcond3);
            this.Controls.Add(this.cbcond2);
            this.Controls.Add(this.cbcond1);
            this.Controls.Add(this.Label11);
            this.Menu = this.MainMenu1;
            this.Name = "frmMain";
            this.GroupBox2.ResumeLayout(false);
            this.GroupBox2.PerformLayout();
            this.GroupBox3.ResumeLayout(false);
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.sb.ResumeLayout(false);
            this.sb.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        #endregion
        /// <summary>
        /// Holds code, lat, lon and alt for the destination and for the plan point that CalcDescent
        /// measures from.
        /// </summary>
        public class Apt
        {
            public string ICAO;
            public double lat;
            public double lon;
            public double alt;

        }
    }
}
