/*
 * A setup-wizard step where the user ticks which components to install and picks the program and
 * library folders. Initialize sets default paths, replaces them with any values found in the
 * registry, fills the grid with components not already installed, then calls RefreshData. Changing
 * the selected row rebuilds the right-hand panel with that component's settings control. Ticking a
 * checkbox writes the matching install flag into the static SetupOptions and raises
 * btnNextEnabledChanged with whether anything is chosen. RefreshGrid lets those child controls set
 * a row's checkbox while disableCadEvent keeps the change from cascading back into them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using iQuoteSetup.Enums;
using Microsoft.Win32;
using iQuoteSetup.Installers;

namespace iQuoteSetup.UserControls
{
    public partial class SceltaComponenti : UserControl
    {
        /// <summary>
        /// Lets Initialize run only once, so a second call neither appends duplicate rows nor
        /// resets paths the user already picked.
        /// </summary>
        public bool isInitialized = false;
        /// <summary>
        /// True only while RefreshGrid writes a checkbox; the CAD and Revit cases of the
        /// value-changed handler then skip both SelectAll and their install flag.
        /// </summary>
        private bool disableCadEvent = false;
        /// <summary>
        /// Last enable state sent to listeners, kept so the Load handler can resend it; it stays
        /// null until a refresh or checkbox change sets it.
        /// </summary>
        ProgressEventArgs check;

        /// <summary>
        /// Handlers receive the event's own delegate as sender, not this control, and a
        /// ProgressEventArgs built from the install flags.
        /// </summary>
        public event EventHandler btnNextEnabledChanged;

        public SceltaComponenti()
        {
            Log.Write("Starting SceltaComponenti Constructor", LogFileLevel.Normal, "SceltaComponenti", "SceltaComponenti");

            InitializeComponent();

            Log.Write("Ending SceltaComponenti Constructor", LogFileLevel.Normal, "SceltaComponenti", "SceltaComponenti");
        }

        /// <summary>
        /// Order matters: defaults first, then registry values override them, and RefreshData runs
        /// last because it copies SetupOptions into the read-only text boxes.
        /// </summary>
        public void Initialize()
        {
            if (isInitialized == true)
                return;

            SetupOptions.SelectedPercorsoProgramma = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            SetupOptions.SelectedLibraryPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            SetupOptions.TipoServer = (int)TipoServer.Server;
            SetupOptions.SitoAmministrazione = "http://localhost/iQuote/Account/Login.aspx";
            try
            {
                // A missing key returns null and the defaults stay; an exception while opening or
                // reading, such as lacking rights to open it writable, is logged and the defaults
                // are kept.
                using (RegistryKey chiaveSoftware = Registry.LocalMachine.OpenSubKey("Software\\Dranedex Consulting", true))
                {
                    if (chiaveSoftware != null)
                    {
                        object ret = chiaveSoftware.GetValue("SelectedPercorsoProgramma");
                        // Every occurrence of the vendor subfolder is removed, case-sensitively,
                        // so a stored path ending in that subfolder becomes its parent folder.
                        if (ret != null)
                            SetupOptions.SelectedPercorsoProgramma = ret.ToString().Replace("\\Dranedex Consulting", string.Empty);
                        ret = chiaveSoftware.GetValue("SelectedLibraryPath");
                        if (ret != null)
                            SetupOptions.SelectedLibraryPath = ret.ToString().Replace("\\Dranedex Consulting", string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(string.Format("Exception in SceltaComponenti: {0}", ex.Message), LogFileLevel.VeryHigh, "SceltaComponenti", "SceltaComponenti");
            }

            // Rows must exist before RefreshData, which reads the selected row to choose the
            // settings panel.
            LoadList();

            gridComponents.RowHeadersVisible = false;
            gridComponents.ColumnHeadersVisible = false;
            gridComponents.AllowUserToResizeRows = false; 
            gridComponents.AllowUserToResizeColumns = false;
            gridComponents.MultiSelect = false;

            RefreshData();
            isInitialized = true;
        }

        /// <summary>
        /// Adds one row per component whose installed flag is false, in a fixed order; the row text
        /// must match the switch cases in RefreshData and the value-changed handler exactly, or the
        /// row gets no panel and no flag.
        /// </summary>
        void LoadList()
        {
            Log.Write("Starting LoadList", LogFileLevel.Normal, "SceltaComponenti", "LoadList");

            // Rows are added empty and the name set through the cell, so the checkbox cell keeps a
            // null Value until the user ticks it.
            int index;

            //don't use DataColumns so don't need to add a column, just add a new row
            if (!SetupOptions.installedBackoffice)
            {
                index = gridComponents.Rows.Add(new DataGridViewRow());
                gridComponents.Rows[index].Cells["colComponente"].Value = "iQuote Backoffice";
            }

            if (!SetupOptions.installedWin)
            {
                index = gridComponents.Rows.Add(new DataGridViewRow());
                gridComponents.Rows[index].Cells["colComponente"].Value = "iQuoteWin";
            }

            // The CAD row is offered only if some found installation has its x64 package name
            // inside a server or local file name, compared as a case-insensitive substring; a null
            // list counts as no match, and the loop stops at the first hit.
            var ListaCad = IQuoteCadInstaller.SearchAutoCAD();
            bool AddCad = false;
            foreach (var ca in ListaCad)
            {
                if ((Program.ListaIqzOnServer?.Any(a => a.file.IndexOf(ca.GetIQZname("x64"), StringComparison.OrdinalIgnoreCase) >= 0) ?? false) ||
                    (Program.ListaIqzOnLocal?.Any(a => a.file.IndexOf(ca.GetIQZname("x64"), StringComparison.OrdinalIgnoreCase) >= 0) ?? false))
                {
                    AddCad = true;
                    break;
                }
            }
            if (AddCad && !SetupOptions.installedCad)
            {
                index = gridComponents.Rows.Add(new DataGridViewRow());
                gridComponents.Rows[index].Cells["colComponente"].Value = "iQuoteCad";
            }

            // Same test as for CAD, using the Revit installations found on this machine.
            var ListaRevit = IQuoteRevitInstaller.SearchRevit();
            bool AddRevit = false;
            foreach (var ca in ListaRevit)
            {
                if ((Program.ListaIqzOnServer?.Any(a => a.file.IndexOf(ca.GetIQZname("x64"), StringComparison.OrdinalIgnoreCase) >= 0) ?? false) ||
                    (Program.ListaIqzOnLocal?.Any(a => a.file.IndexOf(ca.GetIQZname("x64"), StringComparison.OrdinalIgnoreCase) >= 0) ?? false))
                {
                    AddRevit = true;
                    break;
                }
            }
            if (AddRevit && !SetupOptions.installedRevit)
            {
                index = gridComponents.Rows.Add(new DataGridViewRow());
                gridComponents.Rows[index].Cells["colComponente"].Value = "iQuoteRevit";
            }

            if (!SetupOptions.installedLiveupdate)
            {
                index = gridComponents.Rows.Add(new DataGridViewRow());
                gridComponents.Rows[index].Cells["colComponente"].Value = "iQuote LiveUpdate";
            }

            Log.Write("Ending LoadList", LogFileLevel.Normal, "SceltaComponenti", "LoadList");
        }

        void listComponents_SelectedIndexChanged(object sender, EventArgs e)
        {
            Log.Write("Starting listComponents_SelectedIndexChanged", LogFileLevel.Normal, "SceltaComponenti", "listComponents_SelectedIndexChanged");

            RefreshData();

            Log.Write("Ending listComponents_SelectedIndexChanged", LogFileLevel.Normal, "SceltaComponenti", "listComponents_SelectedIndexChanged");
        }

        /// <summary>
        /// Called on selection changes, after a folder is picked, and once by Initialize; each call
        /// rebuilds the settings panel from scratch.
        /// </summary>
        public void RefreshData()
        {
            Log.Write("Starting RefreshData", LogFileLevel.Normal, "SceltaComponenti", "RefreshData");

            tbSceltaPercorsoInstallazione.Text = SetupOptions.SelectedPercorsoProgramma;
            tbSceltaPercorsoFile.Text = SetupOptions.SelectedLibraryPath;

            // Cleared before the selection check, so with no selected row the panel stays empty
            // instead of showing the previous component. The panel taken out is disposed, since
            // each refresh builds a new one.
            foreach (Control panel in splitContainer1.Panel2.Controls.Cast<Control>().ToList())
                panel.Dispose();
            splitContainer1.Panel2.Controls.Clear();

            if (gridComponents.SelectedRows.Count == 0)
                return;

            // Row text is always set by LoadList, so Value is not null for rows this control
            // added.
            string selectedItem = gridComponents.SelectedRows[0].Cells["colComponente"].Value.ToString();

            switch (selectedItem)
            {
                case "iQuote Backoffice":
                    splitContainer1.Panel2.Controls.Add(new ImpostazioniServer() { Dock = DockStyle.Fill });
                    break;
                case "iQuoteWin":
                    splitContainer1.Panel2.Controls.Add(new ImpostazioniClient() { Dock = DockStyle.Fill });
                    break;
                case "iQuoteCad":
                    // The CAD and Revit panels get a back reference to this control and a
                    // ListChanged subscription; the other panels are added without either.
                    ImpostazioniCad ic = new ImpostazioniCad() { Dock = DockStyle.Fill };
                    ic.ParentControl = this;
                    ic.ListChanged += Ic_ListChanged;
                    splitContainer1.Panel2.Controls.Add(ic);
                    break;
                case "iQuoteRevit":
                    ImpostazioniRevit ir = new ImpostazioniRevit() { Dock = DockStyle.Fill };
                    ir.ParentControl = this;
                    ir.ListChanged += Ir_ListChanged;
                    splitContainer1.Panel2.Controls.Add(ir);
                    break;
                case "iQuote LiveUpdate":
                    splitContainer1.Panel2.Controls.Add(new ImpostazioniLiveUpdate() { Dock = DockStyle.Fill });
                    break;
                default:
                    splitContainer1.Panel2.Controls.Clear();
                    break;
            }

            // Next is enabled when any one install flag is true; e.g. only installWin true gives
            // true.
            check = new ProgressEventArgs(SetupOptions.installBackoffice || SetupOptions.installLiveupdate ||
                SetupOptions.installWin || SetupOptions.installCad || SetupOptions.installRevit);
            btnNextEnabledChanged?.Invoke(btnNextEnabledChanged, check);

            Log.Write("Ending RefreshData", LogFileLevel.Normal, "SceltaComponenti", "RefreshData");
        }

        /// <summary>
        /// Uses only the CAD flag and the panel's reported value: installCad true and e false gives
        /// false even when installWin is true.
        /// </summary>
        private void Ic_ListChanged(object sender, bool e)
        {
            check = new ProgressEventArgs(SetupOptions.installCad & e);
            btnNextEnabledChanged?.Invoke(btnNextEnabledChanged, check);
        }

        /// <summary>
        /// Same rule as for CAD, combining installRevit with the Revit panel's value.
        /// </summary>
        private void Ir_ListChanged(object sender, bool e)
        {
            check = new ProgressEventArgs(SetupOptions.installRevit & e);
            btnNextEnabledChanged?.Invoke(btnNextEnabledChanged, check);
        }

        /// <summary>
        /// The dialog opens at the current library path; Cancel leaves it unchanged and skips the
        /// refresh.
        /// </summary>
        void btnSceltaPercorsoFile_Click(object sender, EventArgs e)
        {
            Log.Write("Starting btnSceltaPercorsoFile_Click", LogFileLevel.Normal, "SceltaComponenti", "btnSceltaPercorsoFile_Click");

            using FolderBrowserDialog ofd = new FolderBrowserDialog();
            ofd.SelectedPath = SetupOptions.SelectedLibraryPath;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                SetupOptions.SelectedLibraryPath = ofd.SelectedPath;
                RefreshData();
            }

            Log.Write("Ending btnSceltaPercorsoFile_Click", LogFileLevel.Normal, "SceltaComponenti", "btnSceltaPercorsoFile_Click");
        }

        /// <summary>
        /// Same flow for the program folder; on OK the text box is updated through RefreshData.
        /// </summary>
        void btnSceltaPercorsoInstallazione_Click(object sender, EventArgs e)
        {
            Log.Write("Starting btnSceltaPercorsoInstallazione_Click", LogFileLevel.Normal, "SceltaComponenti", "btnSceltaPercorsoInstallazione_Click");

            using FolderBrowserDialog ofd = new FolderBrowserDialog();
            ofd.SelectedPath = SetupOptions.SelectedPercorsoProgramma;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                SetupOptions.SelectedPercorsoProgramma = ofd.SelectedPath;
                RefreshData();
            }

            Log.Write("Ending btnSceltaPercorsoInstallazione_Click", LogFileLevel.Normal, "SceltaComponenti", "btnSceltaPercorsoInstallazione_Click");
        }

        private void gridComponents_SelectionChanged(object sender, EventArgs e)
        {
            Log.Write("Starting gridComponents_SelectedIndexChanged", LogFileLevel.Normal, "SceltaComponenti", "gridComponents_SelectedIndexChanged");

            RefreshData();

            Log.Write("Ending gridComponents_SelectedIndexChanged", LogFileLevel.Normal, "SceltaComponenti", "gridComponents_SelectedIndexChanged");
        }

        /// <summary>
        /// A checkbox edit stays pending until committed; committing on click makes
        /// CellValueChanged fire at once instead of when the cell loses focus.
        /// </summary>
        private void gridComponents_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            gridComponents.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void gridComponents_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            Log.Write("Starting listComponents_ItemCheck", LogFileLevel.Normal, "SceltaComponenti", "listComponents_ItemCheck");

            // Header cells report index -1 and are ignored; a change in either column of a row
            // rereads that row's checkbox.
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                string selectedItem = gridComponents.Rows[e.RowIndex].Cells["colComponente"].Value.ToString();

                switch (selectedItem)
                {
                    case "iQuote Backoffice":
                        // A checkbox never ticked has a null Value, read as false through the
                        // fallback string.
                        SetupOptions.installBackoffice = bool.Parse(gridComponents.Rows[e.RowIndex].Cells["colCheck"].Value?.ToString() ?? "false");
                        break;
                    case "iQuoteWin":
                        SetupOptions.installWin = bool.Parse(gridComponents.Rows[e.RowIndex].Cells["colCheck"].Value?.ToString() ?? "false");
                        break;
                    case "iQuoteCad":
                        // When RefreshGrid caused this change, the break also skips setting
                        // installCad, so the flag is left as it was.
                        if (disableCadEvent)
                            break;
                        bool checkCad = bool.Parse(gridComponents.Rows[e.RowIndex].Cells["colCheck"].Value?.ToString() ?? "false");
                        // The cast holds only when the changed row is also the selected one;
                        // otherwise the panel holds another control or none, the exception is
                        // swallowed, and only the flag is set.
                        try
                        {
                            ((ImpostazioniCad)splitContainer1.Panel2.Controls[0]).SelectAll(checkCad);
                        }
                        catch (Exception) { }

                        SetupOptions.installCad = checkCad;
                        break;
                    case "iQuoteRevit":
                        if (disableCadEvent)
                            break;
                        bool checkRevit = bool.Parse(gridComponents.Rows[e.RowIndex].Cells["colCheck"].Value?.ToString() ?? "false");
                        try
                        {
                            ((ImpostazioniRevit)splitContainer1.Panel2.Controls[0]).SelectAll(checkRevit);
                        }
                        catch (Exception) { }
                        SetupOptions.installRevit = checkRevit;
                        break;
                    case "iQuote LiveUpdate":
                        SetupOptions.installLiveupdate = bool.Parse(gridComponents.Rows[e.RowIndex].Cells["colCheck"].Value?.ToString() ?? "false");
                        break;
                }

                // Recomputed after every checkbox change, so unticking the last chosen component
                // disables Next.
                check = new ProgressEventArgs(SetupOptions.installBackoffice || SetupOptions.installLiveupdate ||
                    SetupOptions.installWin || SetupOptions.installCad || SetupOptions.installRevit);
                btnNextEnabledChanged?.Invoke(btnNextEnabledChanged, check);
            }

            Log.Write("Ending listComponents_ItemCheck", LogFileLevel.Normal, "SceltaComponenti", "listComponents_ItemCheck");
        }

        /// <summary>
        /// Sets the checkbox of the first row whose text equals Component; with no match nothing
        /// changes.
        /// </summary>
        public void RefreshGrid(string Component, bool value)
        {
            // Writing the cell raises CellValueChanged synchronously, so the flag must be set
            // before the write and cleared after it to stop SelectAll from calling back into the
            // panel that asked for the change.
            disableCadEvent = true;
            // Every row is searched, shown or scrolled away; the first row whose name matches
            // gets the value.
            int count = gridComponents.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                if (gridComponents.Rows[i].Cells["colComponente"].Value?.ToString() == Component)
                {
                    gridComponents.Rows[i].Cells["colCheck"].Value = value;
                    break;
                }
            }
            disableCadEvent = false;
        }

        /// <summary>
        /// Resends the last computed state once the control loads; if no refresh or checkbox change
        /// has run yet, the argument is null.
        /// </summary>
        private void SceltaComponenti_Load(object sender, EventArgs e)
        {
            btnNextEnabledChanged?.Invoke(btnNextEnabledChanged, check);
        }
    }
}
