using iQuoteSetup.Enums;
using iQuoteSetup.Installers;
using iQuoteSetup.Models;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace iQuoteSetup.UserControls
{
    /// <summary>
    /// Raised by the CAD and Revit panels when their checked list changes; anyChecked tells
    /// whether at least one item is checked.
    /// </summary>
    public delegate void AppListChangedEventHandler(object sender, bool anyChecked);

    /// <summary>
    /// Settings panel for iQuoteCad: the AutoCAD versions to install it in.
    /// </summary>
    public partial class ImpostazioniCad : UserControl
    {
        public SceltaComponenti ParentControl { get; set; }

        public event AppListChangedEventHandler ListChanged;

        public ImpostazioniCad()
        {
            Log.Write("Starting ImpostazioniCad Constructor", LogFileLevel.Normal, "ImpostazioniCad", "ImpostazioniCad");

            InitializeComponent();

            // The previous choice is restored before the handler is hooked, so building the panel
            // raises nothing.
            foreach (CadApp app in IQuoteCadInstaller.SearchAutoCAD())
            {
                bool selected = SetupOptions.CadApplications.Any(c => c.Descrizione == app.Descrizione);
                clbCad.Items.Add(app, selected);
            }
            clbCad.ItemCheck += clbCad_ItemCheck;

            Log.Write("Ending ImpostazioniCad Constructor", LogFileLevel.Normal, "ImpostazioniCad", "ImpostazioniCad");
        }

        /// <summary>
        /// Checks or clears every item.
        /// </summary>
        public void SelectAll(bool value)
        {
            for (int i = 0; i < clbCad.Items.Count; i++)
            {
                clbCad.SetItemChecked(i, value);
            }
        }

        private void clbCad_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the item changes, so the changing item uses NewValue.
            List<CadApp> selected = new List<CadApp>();
            for (int i = 0; i < clbCad.Items.Count; i++)
            {
                bool isChecked = i == e.Index ? e.NewValue == CheckState.Checked : clbCad.GetItemChecked(i);
                if (isChecked)
                    selected.Add((CadApp)clbCad.Items[i]);
            }
            bool anyChecked = selected.Count > 0;

            SetupOptions.CadApplications = selected;
            SetupOptions.installCad = anyChecked;
            ListChanged?.Invoke(this, anyChecked);
            ParentControl?.RefreshGrid("iQuoteCad", anyChecked);
        }
    }
}
