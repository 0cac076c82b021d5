using iQuoteSetup.Enums;
using System.Windows.Forms;

namespace iQuoteSetup
{
    /// <summary>
    /// Small modeless form that shows "Please wait..." during a blocking operation.
    /// </summary>
    public partial class frmWait : Form
    {
        public frmWait()
        {
            Log.Write("Starting frmWait Constructor", LogFileLevel.Normal, "frmWait", "frmWait");

            InitializeComponent();

            Log.Write("Ending frmWait Constructor", LogFileLevel.Normal, "frmWait", "frmWait");
        }
    }
}
