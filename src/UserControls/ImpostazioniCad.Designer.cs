namespace iQuoteSetup.UserControls
{
    partial class ImpostazioniCad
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
            this.lblCad = new System.Windows.Forms.Label();
            this.clbCad = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // lblCad
            // 
            this.lblCad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCad.Location = new System.Drawing.Point(10, 10);
            this.lblCad.Name = "lblCad";
            this.lblCad.Size = new System.Drawing.Size(380, 13);
            this.lblCad.TabIndex = 0;
            this.lblCad.Text = "AutoCAD versions where iQuoteCad will be installed:";
            // 
            // clbCad
            // 
            this.clbCad.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbCad.CheckOnClick = true;
            this.clbCad.FormattingEnabled = true;
            this.clbCad.Location = new System.Drawing.Point(13, 30);
            this.clbCad.Name = "clbCad";
            this.clbCad.Size = new System.Drawing.Size(374, 259);
            this.clbCad.TabIndex = 1;
            // 
            // ImpostazioniCad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.clbCad);
            this.Controls.Add(this.lblCad);
            this.Name = "ImpostazioniCad";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblCad;
        private System.Windows.Forms.CheckedListBox clbCad;
    }
}
