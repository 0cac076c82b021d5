namespace iQuoteSetup.UserControls
{
    partial class ImpostazioniLiveUpdate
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
            this.lblPercorso = new System.Windows.Forms.Label();
            this.txtPercorso = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblPercorso
            // 
            this.lblPercorso.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPercorso.Location = new System.Drawing.Point(10, 10);
            this.lblPercorso.Name = "lblPercorso";
            this.lblPercorso.Size = new System.Drawing.Size(380, 13);
            this.lblPercorso.TabIndex = 0;
            this.lblPercorso.Text = "iQuote LiveUpdate will be installed in:";
            // 
            // txtPercorso
            // 
            this.txtPercorso.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPercorso.Location = new System.Drawing.Point(13, 26);
            this.txtPercorso.Name = "txtPercorso";
            this.txtPercorso.ReadOnly = true;
            this.txtPercorso.Size = new System.Drawing.Size(374, 20);
            this.txtPercorso.TabIndex = 1;
            // 
            // ImpostazioniLiveUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtPercorso);
            this.Controls.Add(this.lblPercorso);
            this.Name = "ImpostazioniLiveUpdate";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPercorso;
        private System.Windows.Forms.TextBox txtPercorso;
    }
}
