using System;
using System.Windows.Forms;

namespace XPause
{
    /// <summary>
    /// The log folder, the flight-plan folder and the language. They take effect at the next
    /// start, when frmMain's constructor reads them.
    /// </summary>
    public partial class frmOptions : Form
    {
        /// <summary>
        /// Culture names kept in Lang, in the order of cbLang's items.
        /// </summary>
        private static readonly string[] Languages = { "en-US", "fr-FR" };

        public frmOptions()
        {
            InitializeComponent();
        }

        private void frmOptions_Load(object sender, EventArgs e)
        {
            this.txtLogFolder.Text = XPause.Properties.Settings.Default.LogFolder;
            this.txtFSPFolder.Text = XPause.Properties.Settings.Default.FSPFolder;
            this.cbLang.SelectedIndex = XPause.Properties.Settings.Default.Lang.ToUpperInvariant().Contains("FR") ? 1 : 0;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            XPause.Properties.Settings.Default.LogFolder = this.txtLogFolder.Text;
            XPause.Properties.Settings.Default.FSPFolder = this.txtFSPFolder.Text;
            XPause.Properties.Settings.Default.Lang = Languages[this.cbLang.SelectedIndex];
            XPause.Properties.Settings.Default.Save();
        }
    }
}
