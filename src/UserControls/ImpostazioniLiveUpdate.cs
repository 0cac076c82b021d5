using iQuoteSetup.Enums;
using System.Windows.Forms;

namespace iQuoteSetup.UserControls
{
    /// <summary>
    /// Settings panel for iQuote LiveUpdate: shows the folder it will be installed in.
    /// </summary>
    public partial class ImpostazioniLiveUpdate : UserControl
    {
        public ImpostazioniLiveUpdate()
        {
            Log.Write("Starting ImpostazioniLiveUpdate Constructor", LogFileLevel.Normal, "ImpostazioniLiveUpdate", "ImpostazioniLiveUpdate");

            InitializeComponent();
            txtPercorso.Text = SetupOptions.PercorsoProgrammaLiveUpdate;

            Log.Write("Ending ImpostazioniLiveUpdate Constructor", LogFileLevel.Normal, "ImpostazioniLiveUpdate", "ImpostazioniLiveUpdate");
        }
    }
}
