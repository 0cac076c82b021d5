using iQuoteSetup.Enums;
using System.Windows.Forms;

namespace iQuoteSetup.UserControls
{
    /// <summary>
    /// Last wizard page: tells the user the setup has ended.
    /// </summary>
    public partial class Fine : UserControl
    {
        public Fine()
        {
            Log.Write("Starting Fine Constructor", LogFileLevel.Normal, "Fine", "Fine");

            InitializeComponent();

            Log.Write("Ending Fine Constructor", LogFileLevel.Normal, "Fine", "Fine");
        }

        /// <summary>
        /// Called each time the page is shown; it only logs.
        /// </summary>
        public void Initialize()
        {
            Log.Write("Initialize", LogFileLevel.Normal, "Fine", "Initialize");
        }
    }
}
