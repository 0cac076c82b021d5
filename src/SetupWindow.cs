/*
 * Runs a setup wizard in a Windows Forms window that shows one step control at a time in cell
 * (1,1) of LayoutInstaller. The Load handler creates the five step controls, registers them in
 * SetupOptions.Controlls and shows the welcome step. The Next and Previous handlers read the
 * current step's Name from that cell, ask SetupOptions.NextStep or PreviousStep for the name of
 * the target step, and swap the cell's contents. Step controls raise btnNextEnabledChanged to
 * switch the Next button on or off. Cancel removes Program.TempFolder, and Advanced opens an
 * options dialog and then a PrepareForm for a fixed list of archive names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using iQuoteSetup.Enums;
using iQuoteSetup.Models;

namespace iQuoteSetup
{
    public class SetupWindow : Form
    {
        /// <summary>
        /// Kept as a field so btnNext_Click can start the installation on this control once it
        /// becomes the visible step.
        /// </summary>
        private UserControls.InstallationProgress ip;

        private IContainer components;
        private FolderBrowserDialog FolderSelector;
        private FolderBrowserDialog FolderSelector2;
        private TableLayoutPanel LayoutInstaller;
        private Panel panel1;
        private Button btnCancel;
        private Button btnNext;
        private Button btnPrevious;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Button btnAdvanced;

        /// <summary>
        /// Puts the buttons in their welcome-step state: Previous is disabled and Advanced is
        /// shown. btnNext_Click and btnPrevious_Click change these again as the wizard leaves or
        /// returns to the welcome step.
        /// </summary>
        public SetupWindow()
        {
            Log.Write("Starting SetupWindow Constructor", LogFileLevel.Normal, "SetupWindow", "SetupWindow");
            InitializeComponent();

            btnPrevious.Enabled = false;
            btnAdvanced.Visible = true;
            Log.Write("Ending SetupWindow Constructor", LogFileLevel.Normal, "SetupWindow", "SetupWindow");
        }

        /// <summary>
        /// The Name given to each step is the key that SetupOptions.NextStep/PreviousStep return
        /// and that Controlls.Find and the string checks in the click handlers match on, so
        /// renaming one breaks navigation.
        /// </summary>
        private void SetupWindow_Load(object sender, EventArgs e)
        {
            Log.Write("Starting SetupWindow_Load", LogFileLevel.Normal, "SetupWindow", "SetupWindow_Load");
            UserControls.Benvenuto Benvenuto = new UserControls.Benvenuto() { Name = "BenvenutoUsrControl", Dock = DockStyle.Fill };
            UserControls.EULA EULA = new UserControls.EULA() { Name = "EULAUsrControl", Dock = DockStyle.Fill };
            // Only the EULA and component-selection steps are subscribed, so only they can enable
            // or disable Next.
            EULA.btnNextEnabledChanged += Eula_btnNextEnabledChanged;

            UserControls.SceltaComponenti SelezioneTipoInstallazione = new UserControls.SceltaComponenti() { Name = "SelezioneTipoInstallazioneUsrControl", Dock = DockStyle.Fill };
            SelezioneTipoInstallazione.btnNextEnabledChanged += Sti_btnNextEnabledChanged;
            ip = new UserControls.InstallationProgress { Name = "InstallationProgressUsrControl", Dock = DockStyle.Fill };
            UserControls.Fine Fine = new UserControls.Fine() { Name = "FineUsrControl", Dock = DockStyle.Fill };

            SetupOptions.Controlls.Add(Benvenuto);
            SetupOptions.Controlls.Add(EULA);
            SetupOptions.Controlls.Add(SelezioneTipoInstallazione);
            SetupOptions.Controlls.Add(ip);
            SetupOptions.Controlls.Add(Fine);

            // Navigation calls Initialize only on the step it moves to, so the first visible step
            // is initialized here.
            Benvenuto.Initialize();

            // Cell (1,1) is left free by InitializeComponent. Both navigation handlers read the
            // current step from it.
            LayoutInstaller.Controls.Add(Benvenuto, 1, 1);

            Log.Write("Ending SetupWindow_Load", LogFileLevel.Normal, "SetupWindow", "SetupWindow_Load");
        }

        /// <summary>
        /// A null e disables Next. Any other e is cast to ProgressEventArgs, so a different
        /// EventArgs type throws InvalidCastException. DoEvents pumps pending messages so the
        /// button state is repainted before the handler returns.
        /// </summary>
        private void Sti_btnNextEnabledChanged(object sender, EventArgs e)
        {
            Log.Write("Starting Sti_btnNextEnabledChanged", LogFileLevel.Normal, "SetupWindow", "Sti_btnNextEnabledChanged");
            if (e != null)
            {
                btnNext.Enabled = ((UserControls.ProgressEventArgs)e).Abilita;
            }
            else
            {
                btnNext.Enabled = false;
            }
            Application.DoEvents();
            Log.Write("Ending Sti_btnNextEnabledChanged", LogFileLevel.Normal, "SetupWindow", "Sti_btnNextEnabledChanged");
        }

        /// <summary>
        /// Unlike the component-selection handler, this one has no null branch, so e must be a
        /// ProgressEventArgs.
        /// </summary>
        private void Eula_btnNextEnabledChanged(object sender, EventArgs e)
        {
            Log.Write("Starting Eula_btnNextEnabledChanged", LogFileLevel.Normal, "SetupWindow", "Eula_btnNextEnabledChanged");
            btnNext.Enabled = ((UserControls.ProgressEventArgs)e).Abilita;
            Application.DoEvents();
            Log.Write("Ending Eula_btnNextEnabledChanged", LogFileLevel.Normal, "SetupWindow", "Eula_btnNextEnabledChanged");
        }

        /// <summary>
        /// Advances one step: it handles the welcome and finish steps, picks the target step and
        /// the button caption, checks the CAD selection before installing, swaps the control, and
        /// then reacts to the step it just showed.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Log.Write("Starting btnNext_Click", LogFileLevel.Normal, "SetupWindow", "btnNext_Click");
            string controlloCorrente = LayoutInstaller.GetControlFromPosition(1, 1).Name;
            if (controlloCorrente.Equals("BenvenutoUsrControl"))
            {
                Log.Write("Start check files updates", LogFileLevel.Normal, "Program", "Main");

                // Leaving the welcome step first runs PrepareForm modally with a null list. The
                // ReturnCode is only logged and does not stop navigation.
                PrepareForm frmPrepare = new PrepareForm(null, true) { StartPosition = FormStartPosition.CenterScreen };
                frmPrepare.ShowDialog();
                ReturnCode rc = frmPrepare.ReturnCode;
                frmPrepare.Dispose();

                Log.Write("End check files updates: " + rc, LogFileLevel.Normal, "Program", "Main");
            }

            // On the finish step, Next opens SetupOptions.OpenUrl if it is set and then closes the
            // window.
            if (controlloCorrente.Equals("FineUsrControl"))
            {
                if (!string.IsNullOrEmpty(SetupOptions.OpenUrl))
                {
                    System.Diagnostics.Process.Start(SetupOptions.OpenUrl);
                }
                btnCancel.Visible = false;
                Close();
            }

            string prossimoControllo = SetupOptions.NextStep(controlloCorrente);

            // This flag is true only when all four installed flags are set. In that case the EULA
            // step asks NextStep for an empty name instead of its own, and SetupOptions decides
            // which step follows.
            bool userNotSelected = SetupOptions.installedBackoffice &&
                                       SetupOptions.installedCad &&
                                       SetupOptions.installedLiveupdate &&
                                       SetupOptions.installedWin;

            if (controlloCorrente == "EULAUsrControl" && userNotSelected)
            {
                prossimoControllo = SetupOptions.NextStep("");
            }

            // The caption describes what the following click does, so it reads Install while the
            // component-selection page is shown, because the next click starts installing.
            if (prossimoControllo.Equals("SelezioneTipoInstallazioneUsrControl"))
            {
                btnNext.Text = Helper.GetStringFromResource("Install", typeof(SetupWindow));
            }
            else if (prossimoControllo.Equals("FineUsrControl"))
            {
                btnNext.Text = Helper.GetStringFromResource("Finish", typeof(SetupWindow));
            }
            else
            {
                btnNext.Text = Helper.GetStringFromResource("btnNext.Text", typeof(SetupWindow));
            }

            // Before the progress step, non-"R" CAD versions are compared after dropping their
            // last two characters. For example, "V2401" and "V2402" both become "V24", so the
            // second one throws into the catch below. Any other exception in this loop, such as
            // Substring on a version shorter than two characters, leads to the same prompt.
            if (prossimoControllo.Equals("InstallationProgressUsrControl"))
            {
                bool proceed = true;
                try
                {
                    if (SetupOptions.installCad == true)
                    {
                        List<CadApp> selCad = new List<CadApp>();
                        foreach (CadApp cad in SetupOptions.CadApplications)
                        {
                            if (!cad.versione.ToString().StartsWith("R"))
                            {
                                foreach (CadApp altroCad in selCad)
                                {
                                    if (altroCad.versione.ToString().Substring(0, altroCad.versione.ToString().Length - 2).Equals(cad.versione.ToString().Substring(0, cad.versione.ToString().Length - 2)))
                                    {
                                        throw new Exception();
                                    }
                                }
                                selCad.Add(cad);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // The user may keep the conflicting selection: Yes continues, No cancels the
                    // move.
                    proceed = (MessageBox.Show(Properties.Resources.TooManyCadSelected, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                }

                if (!proceed)
                {
                    // The wizard stays on the current step and no control is swapped.
                    return;
                }
            }

            // Advanced is offered only on the welcome step, and once the wizard has moved past it,
            // Previous becomes available.
            btnAdvanced.Visible = false;
            btnPrevious.Enabled = true;
            LayoutInstaller.Controls.Remove(LayoutInstaller.GetControlFromPosition(1, 1));
            // The control is typed dynamic so that Initialize binds at run time to the concrete
            // step type. A name missing from Controlls makes Find return null, and the call then
            // fails.
            dynamic control = SetupOptions.Controlls.Find(a => a.Name.Equals(prossimoControllo));
            control.Initialize();
            LayoutInstaller.Controls.Add(control, 1, 1);

            // After Initialize, the component-selection step also reloads its data. The search is
            // recursive and takes the first match.
            if (prossimoControllo.Equals("SelezioneTipoInstallazioneUsrControl"))
            {
                ((UserControls.SceltaComponenti)LayoutInstaller.Controls.Find("SelezioneTipoInstallazioneUsrControl", true)[0]).RefreshData();
            }

            // Entering the progress step disables Next and starts the installation. Calling
            // btnNext_Click again then advances from the progress control, now in cell (1,1),
            // without a user click.
            if (prossimoControllo.Equals("InstallationProgressUsrControl"))
            {
                btnNext.Enabled = false;
                ip.IniziaInstallazione();
                btnNext_Click(sender, e);
            }
            else if (prossimoControllo.Equals("FineUsrControl"))
            {
                // On the finish step, Next is the only way out: it stays enabled as Finish while
                // Previous and Cancel are hidden.
                btnNext.Text = Helper.GetStringFromResource("Finish", typeof(SetupWindow));
                btnNext.Enabled = true;
                btnPrevious.Visible = false;
                btnCancel.Visible = false;
            }

            Log.Write("Ending btnNext_Click", LogFileLevel.Normal, "SetupWindow", "btnNext_Click");
        }

        /// <summary>
        /// Mirrors btnNext_Click: it swaps cell (1,1) to PreviousStep's result and restores the
        /// caption to the plain Next text.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            Log.Write("Starting btnPrevious_Click", LogFileLevel.Normal, "SetupWindow", "btnPrevious_Click");
            string controlloCorrente = LayoutInstaller.GetControlFromPosition(1, 1).Name;
            btnNext.Text = Helper.GetStringFromResource("btnNext.Text", typeof(SetupWindow));

            if (controlloCorrente.Equals("FineUsrControl"))
            {
                Log.Write("Ending btnPrevious_Click", LogFileLevel.Normal, "SetupWindow", "btnPrevious_Click");
                Close();
            }

            string prossimoControllo = SetupOptions.PreviousStep(controlloCorrente);

            // Returning to the welcome step restores the button state set in the constructor.
            if (prossimoControllo.Equals("BenvenutoUsrControl"))
            {
                btnAdvanced.Visible = true;
                btnPrevious.Enabled = false;
            }

            // Next is enabled unconditionally. A restored step that raises btnNextEnabledChanged
            // can disable it again.
            btnNext.Enabled = true;
            LayoutInstaller.Controls.Remove(LayoutInstaller.GetControlFromPosition(1, 1));
            dynamic control = SetupOptions.Controlls.Find(a => a.Name.Equals(prossimoControllo));
            control.Initialize();
            LayoutInstaller.Controls.Add(control, 1, 1);
            Log.Write("Ending btnPrevious_Click", LogFileLevel.Normal, "SetupWindow", "btnPrevious_Click");
        }

        /// <summary>
        /// When the user confirms, a modeless wait form is shown and DoEvents lets it paint before
        /// the synchronous folder delete runs. When confirmed, the ending line is logged twice,
        /// once before Close and once after the if.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Helper.GetStringFromResource("CancelInstallationQuestion", typeof(SetupWindow)), Helper.GetStringFromResource("CancelInstallation", typeof(SetupWindow)), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                frmWait wait = new frmWait() { StartPosition = FormStartPosition.CenterScreen };
                wait.Show(this);
                Application.DoEvents();
                DeleteTemporaryFolder();
                wait.Close();
                Log.Write("Ending btnCancel_Click", LogFileLevel.Normal, "SetupWindow", "btnCancel_Click");
                Close();
            }
            Log.Write("Ending btnCancel_Click", LogFileLevel.Normal, "SetupWindow", "btnCancel_Click");
        }

        /// <summary>
        /// Static so it can run without a window instance. It deletes recursively and does nothing
        /// when the folder is absent. Exceptions thrown by Directory.Delete reach the caller.
        /// </summary>
        public static void DeleteTemporaryFolder()
        {
            Log.Write("Starting DeleteTemporaryFolder", LogFileLevel.Normal, "SetupWindow", "DeleteTemporaryFolder");
            if (Directory.Exists(Program.TempFolder))
                Directory.Delete(Program.TempFolder, true);
            Log.Write("Ending DeleteTemporaryFolder", LogFileLevel.Normal, "SetupWindow", "DeleteTemporaryFolder");
        }

        /// <summary>
        /// Only an OK result from OptionsForm starts PrepareForm, here with the explicit file list
        /// and false. A ReturnCode other than Ok is only logged at VeryHigh, and the wizard stays
        /// on the welcome step.
        /// </summary>
        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            UserControls.OptionsForm of = new UserControls.OptionsForm();
            if (of.ShowDialog() == DialogResult.OK)
            {
                PrepareForm frmPrepare = new PrepareForm(fillListaFile(), false) { StartPosition = FormStartPosition.CenterParent };
                frmPrepare.ShowDialog();

                ReturnCode rc = frmPrepare.ReturnCode;
                frmPrepare.Dispose();

                if (rc != ReturnCode.Ok)
                {
                    Log.Write("GetNecessaryData of Data_Local.iqz Error: Return Code " + rc, LogFileLevel.VeryHigh, "Program", "Main");
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Builds a new list on each call with the fixed archive names passed to PrepareForm. The
        /// CAD OEM entries come in Full/Update pairs per language and release.
        /// </summary>
        private List<string> fillListaFile()
        {
            return new List<string>
            {
                "Data_Database.iqz",
                "Data_Local.iqz",
                "Data_Server.iqz",
                "Setup_iQuoteBackOffice.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_EN_x64_R2024_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_EN_x64_R2024_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_IT_x64_R2024_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_IT_x64_R2024_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_DE_x64_R2024_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_DE_x64_R2024_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_FR_x64_R2024_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_FR_x64_R2024_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_ES_x64_R2024_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_ES_x64_R2024_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_EN_x64_R2025_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_EN_x64_R2025_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_IT_x64_R2025_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_IT_x64_R2025_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_DE_x64_R2025_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_DE_x64_R2025_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_FR_x64_R2025_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_FR_x64_R2025_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_ES_x64_R2025_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_ES_x64_R2025_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_EN_x64_R2026_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_EN_x64_R2026_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_IT_x64_R2026_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_IT_x64_R2026_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_DE_x64_R2026_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_DE_x64_R2026_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_FR_x64_R2026_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_FR_x64_R2026_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_ES_x64_R2026_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_ES_x64_R2026_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_EN_x64_R2027_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_EN_x64_R2027_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_IT_x64_R2027_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_IT_x64_R2027_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_DE_x64_R2027_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_DE_x64_R2027_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_FR_x64_R2027_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_FR_x64_R2027_Update.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_ES_x64_R2027_Full.iqz",
                "Setup_iQuoteCad_AutoCAD OEM_ES_x64_R2027_Update.iqz",
                "Setup_iQuoteCad_AutoCAD_x64_R2024.iqz",
                "Setup_iQuoteCad_AutoCAD_x64_R2025.iqz",
                "Setup_iQuoteCad_AutoCAD_x64_R2026.iqz",
                "Setup_iQuoteCad_AutoCAD_x64_R2027.iqz",
                "Setup_iQuoteLiveUpdate.iqz",
                "Setup_iQuoteRevit_Revit_x64_R2024.iqz",
                "Setup_iQuoteRevit_Revit_x64_R2025.iqz",
                "Setup_iQuoteRevit_Revit_x64_R2026.iqz",
                "Setup_iQuoteRevit_Revit_x64_R2027.iqz",
                "Setup_iQuoteService.iqz",
                "Setup_iQuoteWin.iqz",
                "Third Parts_SQL_2014.iqz",
                "Third Parts_SQL_2016.iqz",
                "Third Parts_SQL_2019.iqz",
                "Third Parts_WebDeploy.iqz"
            };
        }

        /// <summary>
        /// Disposes the designer container when disposing from code, then lets Form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies resource-based sizes and texts, places panel1 at (1,2), pictureBox1 at (1,0) and
        /// pictureBox2 at (0,0) spanning three rows, and wires the click and Load handlers. Layout
        /// is suspended until every property is set.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SetupWindow));
            this.FolderSelector = new FolderBrowserDialog();
            this.FolderSelector2 = new FolderBrowserDialog();
            this.LayoutInstaller = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.btnCancel = new Button();
            this.btnNext = new Button();
            this.btnPrevious = new Button();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.btnAdvanced = new Button();
            this.LayoutInstaller.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // LayoutInstaller
            // 
            resources.ApplyResources(this.LayoutInstaller, "LayoutInstaller");
            this.LayoutInstaller.Controls.Add(this.panel1, 1, 2);
            this.LayoutInstaller.Controls.Add(this.pictureBox1, 1, 0);
            this.LayoutInstaller.Controls.Add(this.pictureBox2, 0, 0);
            this.LayoutInstaller.Name = "LayoutInstaller";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAdvanced);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnNext);
            this.panel1.Controls.Add(this.btnPrevious);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            resources.ApplyResources(this.btnPrevious, "btnPrevious");
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.LayoutInstaller.SetRowSpan(this.pictureBox2, 3);
            this.pictureBox2.TabStop = false;
            // 
            // btnAdvanced
            // 
            resources.ApplyResources(this.btnAdvanced, "btnAdvanced");
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.UseVisualStyleBackColor = true;
            this.btnAdvanced.Click += new EventHandler(this.btnAdvanced_Click);
            // 
            // SetupWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.LayoutInstaller);
            this.Name = "SetupWindow";
            this.Load += new EventHandler(this.SetupWindow_Load);
            this.LayoutInstaller.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
