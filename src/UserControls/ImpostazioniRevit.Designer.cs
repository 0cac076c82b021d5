namespace iQuoteSetup.UserControls
{
    partial class ImpostazioniRevit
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
            this.lblRevit = new System.Windows.Forms.Label();
            this.clbRevit = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // lblRevit
            // 
            this.lblRevit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRevit.Location = new System.Drawing.Point(10, 10);
            this.lblRevit.Name = "lblRevit";
            this.lblRevit.Size = new System.Drawing.Size(380, 13);
            this.lblRevit.TabIndex = 0;
            this.lblRevit.Text = "Revit versions where iQuoteRevit will be installed:";
            // 
            // clbRevit
            // 
            this.clbRevit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbRevit.CheckOnClick = true;
            this.clbRevit.FormattingEnabled = true;
            this.clbRevit.Location = new System.Drawing.Point(13, 30);
            this.clbRevit.Name = "clbRevit";
            this.clbRevit.Size = new System.Drawing.Size(374, 259);
            this.clbRevit.TabIndex = 1;
            // 
            // ImpostazioniRevit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.clbRevit);
            this.Controls.Add(this.lblRevit);
            this.Name = "ImpostazioniRevit";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblRevit;
        private System.Windows.Forms.CheckedListBox clbRevit;
    }
}
