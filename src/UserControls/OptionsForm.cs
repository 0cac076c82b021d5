/*
 * Dialog that edits the package server, local package folder and FTP passive mode held on Program,
 * copying them in when built and back only when OK is pressed.
 */
using iQuoteSetup.Enums;
using System;
using System.Windows.Forms;

namespace iQuoteSetup.UserControls
{
    /// <summary>
    /// "Advanced" dialog: package server, local package folder and FTP passive mode.
    /// </summary>
    public partial class OptionsForm : Form
    {
        public OptionsForm()
        {
            Log.Write("Starting OptionsForm Constructor", LogFileLevel.Normal, "OptionsForm", "OptionsForm");

            InitializeComponent();

            // Fields start from the current Program values; Cancel stores nothing, so those values
            // stay as they were.
            txtRemoteDataPath.Text = Program.RemoteDataPath;
            txtLocalIqzPath.Text = Program.localIqzPath;
            chkPassiveMode.Checked = Program.UseFtpPassiveMode;

            Log.Write("Ending OptionsForm Constructor", LogFileLevel.Normal, "OptionsForm", "OptionsForm");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Log.Write("Starting btnOK_Click", LogFileLevel.Normal, "OptionsForm", "btnOK_Click");

            // The OK button's DialogResult is OK, so the dialog closes after this handler has
            // stored the values.
            Program.RemoteDataPath = txtRemoteDataPath.Text;
            Program.localIqzPath = txtLocalIqzPath.Text;
            Program.UseFtpPassiveMode = chkPassiveMode.Checked;

            Log.Write("Ending btnOK_Click", LogFileLevel.Normal, "OptionsForm", "btnOK_Click");
        }
    }
}
