namespace iQuoteSetup.UserControls
{
    partial class OptionsForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblRemoteDataPath = new System.Windows.Forms.Label();
            this.txtRemoteDataPath = new System.Windows.Forms.TextBox();
            this.lblLocalIqzPath = new System.Windows.Forms.Label();
            this.txtLocalIqzPath = new System.Windows.Forms.TextBox();
            this.chkPassiveMode = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblRemoteDataPath
            // 
            this.lblRemoteDataPath.AutoSize = true;
            this.lblRemoteDataPath.Location = new System.Drawing.Point(12, 15);
            this.lblRemoteDataPath.Name = "lblRemoteDataPath";
            this.lblRemoteDataPath.Size = new System.Drawing.Size(80, 13);
            this.lblRemoteDataPath.TabIndex = 0;
            this.lblRemoteDataPath.Text = "Package server";
            // 
            // txtRemoteDataPath
            // 
            this.txtRemoteDataPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRemoteDataPath.Location = new System.Drawing.Point(15, 31);
            this.txtRemoteDataPath.Name = "txtRemoteDataPath";
            this.txtRemoteDataPath.Size = new System.Drawing.Size(427, 20);
            this.txtRemoteDataPath.TabIndex = 1;
            // 
            // lblLocalIqzPath
            // 
            this.lblLocalIqzPath.AutoSize = true;
            this.lblLocalIqzPath.Location = new System.Drawing.Point(12, 64);
            this.lblLocalIqzPath.Name = "lblLocalIqzPath";
            this.lblLocalIqzPath.Size = new System.Drawing.Size(110, 13);
            this.lblLocalIqzPath.TabIndex = 2;
            this.lblLocalIqzPath.Text = "Local package folder";
            // 
            // txtLocalIqzPath
            // 
            this.txtLocalIqzPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLocalIqzPath.Location = new System.Drawing.Point(15, 80);
            this.txtLocalIqzPath.Name = "txtLocalIqzPath";
            this.txtLocalIqzPath.Size = new System.Drawing.Size(427, 20);
            this.txtLocalIqzPath.TabIndex = 3;
            // 
            // chkPassiveMode
            // 
            this.chkPassiveMode.AutoSize = true;
            this.chkPassiveMode.Location = new System.Drawing.Point(15, 115);
            this.chkPassiveMode.Name = "chkPassiveMode";
            this.chkPassiveMode.Size = new System.Drawing.Size(130, 17);
            this.chkPassiveMode.TabIndex = 4;
            this.chkPassiveMode.Text = "Use FTP passive mode";
            this.chkPassiveMode.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(286, 150);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(367, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(454, 185);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkPassiveMode);
            this.Controls.Add(this.txtLocalIqzPath);
            this.Controls.Add(this.lblLocalIqzPath);
            this.Controls.Add(this.txtRemoteDataPath);
            this.Controls.Add(this.lblRemoteDataPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Advanced options";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblRemoteDataPath;
        private System.Windows.Forms.TextBox txtRemoteDataPath;
        private System.Windows.Forms.Label lblLocalIqzPath;
        private System.Windows.Forms.TextBox txtLocalIqzPath;
        private System.Windows.Forms.CheckBox chkPassiveMode;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
