using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace XPause
{
    /// <summary>
    /// Shows the report that preprint wrote in prstr, and prints it.
    /// </summary>
    public partial class frmPrint : Form
    {
        /// <summary>
        /// Lines on a page: preprint repeats its header every 71 lines.
        /// </summary>
        public const int LinesPerPage = 71;

        public string prstr;

        private string[] lines;
        private int nextLine;

        public frmPrint()
        {
            InitializeComponent();
        }

        private void frmPrint_Load(object sender, EventArgs e)
        {
            this.txtReport.Text = this.prstr.Replace("\n", Environment.NewLine);
        }

        private void btPrint_Click(object sender, EventArgs e)
        {
            if (this.PrintDialog1.ShowDialog() == DialogResult.OK)
            {
                this.PrintDocument1.Print();
            }
        }

        private void PrintDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            this.lines = this.prstr.Split('\n');
            this.nextLine = 0;
        }

        /// <summary>
        /// Draws the next 71 lines, so that each page starts with preprint's header.
        /// </summary>
        private void PrintDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            float y = e.MarginBounds.Top;
            int last = Math.Min(this.nextLine + LinesPerPage, this.lines.Length);
            // 7 points of Courier New fit a report line across a page, and 71 lines down it.
            using (Font font = new Font("Courier New", 7F))
            {
                for (; this.nextLine < last; this.nextLine++)
                {
                    e.Graphics.DrawString(this.lines[this.nextLine], font, Brushes.Black, e.MarginBounds.Left, y);
                    y += font.GetHeight(e.Graphics);
                }
            }
            e.HasMorePages = this.nextLine < this.lines.Length;
        }
    }
}
