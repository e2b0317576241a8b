namespace mellarel.VersionControl
{
    partial class UpdaterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnUpdate = new System.Windows.Forms.Button();
            this.pbDownloading = new System.Windows.Forms.ProgressBar();
            this.lblDownloading = new System.Windows.Forms.Label();
            this.lblDownloadingStatus = new System.Windows.Forms.Label();
            this.lblInstalledVersionLabel = new System.Windows.Forms.Label();
            this.lblInstalledVersion = new System.Windows.Forms.Label();
            this.lblAvailableVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblExpiration = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(320, 162);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(133, 37);
            this.btnUpdate.TabIndex = 0;
            this.btnUpdate.Text = "Download & Update";
            this.btnUpdate.UseMnemonic = false;
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // pbDownloading
            // 
            this.pbDownloading.Location = new System.Drawing.Point(15, 226);
            this.pbDownloading.Name = "pbDownloading";
            this.pbDownloading.Size = new System.Drawing.Size(438, 33);
            this.pbDownloading.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbDownloading.TabIndex = 2;
            this.pbDownloading.Visible = false;
            // 
            // lblDownloading
            // 
            this.lblDownloading.AutoSize = true;
            this.lblDownloading.Location = new System.Drawing.Point(12, 198);
            this.lblDownloading.Name = "lblDownloading";
            this.lblDownloading.Size = new System.Drawing.Size(108, 13);
            this.lblDownloading.TabIndex = 3;
            this.lblDownloading.Text = "Downloading update:";
            this.lblDownloading.Visible = false;
            // 
            // lblDownloadingStatus
            // 
            this.lblDownloadingStatus.AutoSize = true;
            this.lblDownloadingStatus.Location = new System.Drawing.Point(126, 198);
            this.lblDownloadingStatus.Name = "lblDownloadingStatus";
            this.lblDownloadingStatus.Size = new System.Drawing.Size(68, 13);
            this.lblDownloadingStatus.TabIndex = 4;
            this.lblDownloadingStatus.Text = "3 of 45 bytes";
            this.lblDownloadingStatus.Visible = false;
            // 
            // lblInstalledVersionLabel
            // 
            this.lblInstalledVersionLabel.AutoSize = true;
            this.lblInstalledVersionLabel.Location = new System.Drawing.Point(15, 13);
            this.lblInstalledVersionLabel.Name = "lblInstalledVersionLabel";
            this.lblInstalledVersionLabel.Size = new System.Drawing.Size(87, 13);
            this.lblInstalledVersionLabel.TabIndex = 5;
            this.lblInstalledVersionLabel.Text = "Installed Version:";
            // 
            // lblInstalledVersion
            // 
            this.lblInstalledVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInstalledVersion.Location = new System.Drawing.Point(166, 13);
            this.lblInstalledVersion.Name = "lblInstalledVersion";
            this.lblInstalledVersion.Size = new System.Drawing.Size(72, 13);
            this.lblInstalledVersion.TabIndex = 6;
            this.lblInstalledVersion.Text = "1.2.5";
            this.lblInstalledVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAvailableVersion
            // 
            this.lblAvailableVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAvailableVersion.Location = new System.Drawing.Point(163, 60);
            this.lblAvailableVersion.Name = "lblAvailableVersion";
            this.lblAvailableVersion.Size = new System.Drawing.Size(77, 13);
            this.lblAvailableVersion.TabIndex = 8;
            this.lblAvailableVersion.Text = "1.3";
            this.lblAvailableVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Version expiration:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(91, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Available Version:";
            // 
            // lblExpiration
            // 
            this.lblExpiration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExpiration.Location = new System.Drawing.Point(160, 36);
            this.lblExpiration.Name = "lblExpiration";
            this.lblExpiration.Size = new System.Drawing.Size(83, 13);
            this.lblExpiration.TabIndex = 12;
            this.lblExpiration.Text = "05-15-2017";
            this.lblExpiration.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(15, 92);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(441, 46);
            this.lblStatus.TabIndex = 13;
            this.lblStatus.Text = "Your current version is expired.";
            // 
            // UpdaterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 271);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblExpiration);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblAvailableVersion);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblInstalledVersion);
            this.Controls.Add(this.lblInstalledVersionLabel);
            this.Controls.Add(this.lblDownloadingStatus);
            this.Controls.Add(this.lblDownloading);
            this.Controls.Add(this.pbDownloading);
            this.Controls.Add(this.btnUpdate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "UpdaterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update Available!";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.ProgressBar pbDownloading;
        private System.Windows.Forms.Label lblDownloading;
        private System.Windows.Forms.Label lblDownloadingStatus;
        private System.Windows.Forms.Label lblInstalledVersionLabel;
        private System.Windows.Forms.Label lblInstalledVersion;
        private System.Windows.Forms.Label lblAvailableVersion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblExpiration;
        private System.Windows.Forms.Label lblStatus;
    }
}
