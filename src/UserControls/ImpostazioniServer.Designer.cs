namespace iQuoteSetup.UserControls
{
    partial class ImpostazioniServer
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblTipoServer = new System.Windows.Forms.Label();
            this.cmbTipoServer = new System.Windows.Forms.ComboBox();
            this.lblSitoAmministrazione = new System.Windows.Forms.Label();
            this.txtSitoAmministrazione = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblTipoServer
            // 
            this.lblTipoServer.AutoSize = true;
            this.lblTipoServer.Location = new System.Drawing.Point(10, 10);
            this.lblTipoServer.Name = "lblTipoServer";
            this.lblTipoServer.Size = new System.Drawing.Size(62, 13);
            this.lblTipoServer.TabIndex = 0;
            this.lblTipoServer.Text = "Server type";
            // 
            // cmbTipoServer
            // 
            this.cmbTipoServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTipoServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTipoServer.FormattingEnabled = true;
            this.cmbTipoServer.Location = new System.Drawing.Point(13, 26);
            this.cmbTipoServer.Name = "cmbTipoServer";
            this.cmbTipoServer.Size = new System.Drawing.Size(374, 21);
            this.cmbTipoServer.TabIndex = 1;
            // 
            // lblSitoAmministrazione
            // 
            this.lblSitoAmministrazione.AutoSize = true;
            this.lblSitoAmministrazione.Location = new System.Drawing.Point(10, 60);
            this.lblSitoAmministrazione.Name = "lblSitoAmministrazione";
            this.lblSitoAmministrazione.Size = new System.Drawing.Size(96, 13);
            this.lblSitoAmministrazione.TabIndex = 2;
            this.lblSitoAmministrazione.Text = "Administration site";
            // 
            // txtSitoAmministrazione
            // 
            this.txtSitoAmministrazione.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSitoAmministrazione.Location = new System.Drawing.Point(13, 76);
            this.txtSitoAmministrazione.Name = "txtSitoAmministrazione";
            this.txtSitoAmministrazione.Size = new System.Drawing.Size(374, 20);
            this.txtSitoAmministrazione.TabIndex = 3;
            // 
            // ImpostazioniServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtSitoAmministrazione);
            this.Controls.Add(this.lblSitoAmministrazione);
            this.Controls.Add(this.cmbTipoServer);
            this.Controls.Add(this.lblTipoServer);
            this.Name = "ImpostazioniServer";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTipoServer;
        private System.Windows.Forms.ComboBox cmbTipoServer;
        private System.Windows.Forms.Label lblSitoAmministrazione;
        private System.Windows.Forms.TextBox txtSitoAmministrazione;
    }
}
