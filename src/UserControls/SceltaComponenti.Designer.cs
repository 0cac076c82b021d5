namespace iQuoteSetup.UserControls
{
    partial class SceltaComponenti
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SceltaComponenti));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridComponents = new System.Windows.Forms.DataGridView();
            this.colCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colComponente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSceltaPercorsoInstallazione = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbSceltaPercorsoInstallazione = new System.Windows.Forms.TextBox();
            this.btnSceltaPercorsoFile = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbSceltaPercorsoFile = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridComponents)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gridComponents);
            // 
            // gridComponents
            // 
            this.gridComponents.AllowUserToAddRows = false;
            this.gridComponents.AllowUserToDeleteRows = false;
            this.gridComponents.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridComponents.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gridComponents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridComponents.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCheck,
            this.colComponente});
            resources.ApplyResources(this.gridComponents, "gridComponents");
            this.gridComponents.GridColor = System.Drawing.SystemColors.Window;
            this.gridComponents.Name = "gridComponents";
            this.gridComponents.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gridComponents.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridComponents.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridComponents_CellContentClick);
            this.gridComponents.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridComponents_CellValueChanged);
            this.gridComponents.SelectionChanged += new System.EventHandler(this.gridComponents_SelectionChanged);
            // 
            // colCheck
            // 
            this.colCheck.FillWeight = 32F;
            resources.ApplyResources(this.colCheck, "colCheck");
            this.colCheck.Name = "colCheck";
            // 
            // colComponente
            // 
            this.colComponente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colComponente.FillWeight = 75F;
            resources.ApplyResources(this.colComponente, "colComponente");
            this.colComponente.Name = "colComponente";
            this.colComponente.ReadOnly = true;
            this.colComponente.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colComponente.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnSceltaPercorsoInstallazione
            // 
            resources.ApplyResources(this.btnSceltaPercorsoInstallazione, "btnSceltaPercorsoInstallazione");
            this.btnSceltaPercorsoInstallazione.Name = "btnSceltaPercorsoInstallazione";
            this.btnSceltaPercorsoInstallazione.UseVisualStyleBackColor = true;
            this.btnSceltaPercorsoInstallazione.Click += new System.EventHandler(this.btnSceltaPercorsoInstallazione_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbSceltaPercorsoInstallazione
            // 
            resources.ApplyResources(this.tbSceltaPercorsoInstallazione, "tbSceltaPercorsoInstallazione");
            this.tbSceltaPercorsoInstallazione.Name = "tbSceltaPercorsoInstallazione";
            this.tbSceltaPercorsoInstallazione.ReadOnly = true;
            // 
            // btnSceltaPercorsoFile
            // 
            resources.ApplyResources(this.btnSceltaPercorsoFile, "btnSceltaPercorsoFile");
            this.btnSceltaPercorsoFile.Name = "btnSceltaPercorsoFile";
            this.btnSceltaPercorsoFile.UseVisualStyleBackColor = true;
            this.btnSceltaPercorsoFile.Click += new System.EventHandler(this.btnSceltaPercorsoFile_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbSceltaPercorsoFile
            // 
            resources.ApplyResources(this.tbSceltaPercorsoFile, "tbSceltaPercorsoFile");
            this.tbSceltaPercorsoFile.Name = "tbSceltaPercorsoFile";
            this.tbSceltaPercorsoFile.ReadOnly = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // SceltaComponenti
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnSceltaPercorsoInstallazione);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbSceltaPercorsoInstallazione);
            this.Controls.Add(this.btnSceltaPercorsoFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbSceltaPercorsoFile);
            this.Controls.Add(this.splitContainer1);
            this.Name = "SceltaComponenti";
            this.Load += new System.EventHandler(this.SceltaComponenti_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridComponents)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnSceltaPercorsoInstallazione;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbSceltaPercorsoInstallazione;
        private System.Windows.Forms.Button btnSceltaPercorsoFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbSceltaPercorsoFile;
        private System.Windows.Forms.DataGridView gridComponents;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn colComponente;
        private System.Windows.Forms.Panel panel1;
    }
}
