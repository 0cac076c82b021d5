using iQuoteSetup.Enums;
using iQuoteSetup.Properties;
using System;
using System.Windows.Forms;

namespace iQuoteSetup.UserControls
{
    /// <summary>
    /// Licence page: Next stays disabled until the licence is accepted.
    /// </summary>
    public partial class EULA : UserControl
    {
        public event EventHandler btnNextEnabledChanged;

        public EULA()
        {
            Log.Write("Starting EULA Constructor", LogFileLevel.Normal, "EULA", "EULA");

            InitializeComponent();
            txtEula.Text = Resources.EulaText;

            Log.Write("Ending EULA Constructor", LogFileLevel.Normal, "EULA", "EULA");
        }

        /// <summary>
        /// Shows the stored acceptance and tells the wizard whether Next can be enabled.
        /// </summary>
        public void Initialize()
        {
            Log.Write("Starting Initialize", LogFileLevel.Normal, "EULA", "Initialize");

            chkAccept.Checked = SetupOptions.AcceptedEULA;
            btnNextEnabledChanged?.Invoke(this, new ProgressEventArgs(SetupOptions.AcceptedEULA));

            Log.Write("Ending Initialize", LogFileLevel.Normal, "EULA", "Initialize");
        }

        private void chkAccept_CheckedChanged(object sender, EventArgs e)
        {
            SetupOptions.AcceptedEULA = chkAccept.Checked;
            btnNextEnabledChanged?.Invoke(this, new ProgressEventArgs(chkAccept.Checked));
        }
    }
}
