using iQuoteSetup.Enums;
using iQuoteSetup.Installers;
using iQuoteSetup.Models;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace iQuoteSetup.UserControls
{
    /// <summary>
    /// Settings panel for iQuoteRevit: the Revit versions to install it in.
    /// </summary>
    public partial class ImpostazioniRevit : UserControl
    {
        public SceltaComponenti ParentControl { get; set; }

        public event AppListChangedEventHandler ListChanged;

        public ImpostazioniRevit()
        {
            Log.Write("Starting ImpostazioniRevit Constructor", LogFileLevel.Normal, "ImpostazioniRevit", "ImpostazioniRevit");

            InitializeComponent();

            // The previous choice is restored before the handler is hooked, so building the panel
            // raises nothing.
            foreach (RevitApp app in IQuoteRevitInstaller.SearchRevit())
            {
                bool selected = SetupOptions.RevitApplications.Any(c => c.Descrizione == app.Descrizione);
                clbRevit.Items.Add(app, selected);
            }
            clbRevit.ItemCheck += clbRevit_ItemCheck;

            Log.Write("Ending ImpostazioniRevit Constructor", LogFileLevel.Normal, "ImpostazioniRevit", "ImpostazioniRevit");
        }

        /// <summary>
        /// Checks or clears every item.
        /// </summary>
        public void SelectAll(bool value)
        {
            for (int i = 0; i < clbRevit.Items.Count; i++)
            {
                clbRevit.SetItemChecked(i, value);
            }
        }

        private void clbRevit_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the item changes, so the changing item uses NewValue.
            List<RevitApp> selected = new List<RevitApp>();
            for (int i = 0; i < clbRevit.Items.Count; i++)
            {
                bool isChecked = i == e.Index ? e.NewValue == CheckState.Checked : clbRevit.GetItemChecked(i);
                if (isChecked)
                    selected.Add((RevitApp)clbRevit.Items[i]);
            }
            bool anyChecked = selected.Count > 0;

            SetupOptions.RevitApplications = selected;
            SetupOptions.installRevit = anyChecked;
            ListChanged?.Invoke(this, anyChecked);
            ParentControl?.RefreshGrid("iQuoteRevit", anyChecked);
        }
    }
}
