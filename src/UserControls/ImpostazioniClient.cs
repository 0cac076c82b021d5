using iQuoteSetup.Enums;
using System.Windows.Forms;

namespace iQuoteSetup.UserControls
{
    /// <summary>
    /// Settings panel for iQuoteWin: shows the folder it will be installed in.
    /// </summary>
    public partial class ImpostazioniClient : UserControl
    {
        public ImpostazioniClient()
        {
            Log.Write("Starting ImpostazioniClient Constructor", LogFileLevel.Normal, "ImpostazioniClient", "ImpostazioniClient");

            InitializeComponent();
            txtPercorso.Text = SetupOptions.PercorsoProgrammaWin;

            Log.Write("Ending ImpostazioniClient Constructor", LogFileLevel.Normal, "ImpostazioniClient", "ImpostazioniClient");
        }
    }
}
