/*
 * Shows the backoffice server type and administration site, loading both from SetupOptions when
 * the panel is built and writing each later edit straight back to it.
 */
using iQuoteSetup.Enums;
using System;
using System.Windows.Forms;

namespace iQuoteSetup.UserControls
{
    /// <summary>
    /// Settings panel for the backoffice: server type and administration site.
    /// </summary>
    public partial class ImpostazioniServer : UserControl
    {
        public ImpostazioniServer()
        {
            Log.Write("Starting ImpostazioniServer Constructor", LogFileLevel.Normal, "ImpostazioniServer", "ImpostazioniServer");

            InitializeComponent();

            // Each enum member is listed by name, and the one whose integer equals the stored
            // option is selected; if none matches, the list starts with nothing selected.
            foreach (TipoServer tipo in Enum.GetValues(typeof(TipoServer)))
            {
                int index = cmbTipoServer.Items.Add(tipo.ToString());
                if ((int)tipo == SetupOptions.TipoServer)
                    cmbTipoServer.SelectedIndex = index;
            }
            txtSitoAmministrazione.Text = SetupOptions.SitoAmministrazione;

            // Handlers are attached only after the initial fill, so selecting the stored entry and
            // setting the text above do not write back to SetupOptions.
            cmbTipoServer.SelectedIndexChanged += cmbTipoServer_SelectedIndexChanged;
            txtSitoAmministrazione.TextChanged += txtSitoAmministrazione_TextChanged;

            Log.Write("Ending ImpostazioniServer Constructor", LogFileLevel.Normal, "ImpostazioniServer", "ImpostazioniServer");
        }

        private void cmbTipoServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item text is the enum name, so parsing it recovers the member whose integer is
            // stored.
            SetupOptions.TipoServer = (int)(TipoServer)Enum.Parse(typeof(TipoServer), cmbTipoServer.SelectedItem.ToString());
        }

        private void txtSitoAmministrazione_TextChanged(object sender, EventArgs e)
        {
            SetupOptions.SitoAmministrazione = txtSitoAmministrazione.Text;
        }
    }
}
