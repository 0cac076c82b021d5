using iQuoteSetup.Enums;
using System.Windows.Forms;

namespace iQuoteSetup.UserControls
{
    /// <summary>
    /// First wizard page: a short welcome text.
    /// </summary>
    public partial class Benvenuto : UserControl
    {
        public Benvenuto()
        {
            Log.Write("Starting Benvenuto Constructor", LogFileLevel.Normal, "Benvenuto", "Benvenuto");

            InitializeComponent();

            Log.Write("Ending Benvenuto Constructor", LogFileLevel.Normal, "Benvenuto", "Benvenuto");
        }

        /// <summary>
        /// Called each time the page is shown; it only logs.
        /// </summary>
        public void Initialize()
        {
            Log.Write("Initialize", LogFileLevel.Normal, "Benvenuto", "Initialize");
        }
    }
}
