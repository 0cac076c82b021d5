namespace iQuoteSetup.UserControls
{
    partial class EULA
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
            this.txtEula = new System.Windows.Forms.TextBox();
            this.chkAccept = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // txtEula
            // 
            this.txtEula.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEula.Location = new System.Drawing.Point(10, 10);
            this.txtEula.Multiline = true;
            this.txtEula.Name = "txtEula";
            this.txtEula.ReadOnly = true;
            this.txtEula.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtEula.Size = new System.Drawing.Size(680, 320);
            this.txtEula.TabIndex = 0;
            // 
            // chkAccept
            // 
            this.chkAccept.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkAccept.Location = new System.Drawing.Point(10, 342);
            this.chkAccept.Name = "chkAccept";
            this.chkAccept.Size = new System.Drawing.Size(680, 24);
            this.chkAccept.TabIndex = 1;
            this.chkAccept.Text = "I accept the terms of the licence agreement";
            this.chkAccept.UseVisualStyleBackColor = true;
            this.chkAccept.CheckedChanged += new System.EventHandler(this.chkAccept_CheckedChanged);
            // 
            // EULA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkAccept);
            this.Controls.Add(this.txtEula);
            this.Name = "EULA";
            this.Size = new System.Drawing.Size(700, 380);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtEula;
        private System.Windows.Forms.CheckBox chkAccept;
    }
}
