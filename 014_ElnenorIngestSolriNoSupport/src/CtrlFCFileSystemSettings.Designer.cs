namespace Elnenor.Ingest.SolriNoSupport
{
    partial class CtrlFCFileSystemSettings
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_lblHost = new Elnenor.Forms.Controls.MtsLabel();
            this.m_txtUsername = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.m_txtPassword = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.m_txtHost = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.m_lblPass = new Elnenor.Forms.Controls.MtsLabel();
            this.m_lblUser = new Elnenor.Forms.Controls.MtsLabel();
            this.m_lblDirectory = new Elnenor.Forms.Controls.MtsLabel();
            this.m_txtDirectory = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.m_btnSettings = new Elnenor.Forms.Controls.MtsButton();
            this.SuspendLayout();
            // 
            // m_lblHost
            // 
            this.m_lblHost.AutoSize = true;
            this.m_lblHost.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblHost.Location = new System.Drawing.Point(9, 9);
            this.m_lblHost.Name = "m_lblHost";
            this.m_lblHost.Size = new System.Drawing.Size(32, 14);
            this.m_lblHost.TabIndex = 19;
            this.m_lblHost.Text = "Host";
            // 
            // m_txtUsername
            // 
            this.m_txtUsername.Location = new System.Drawing.Point(183, 56);
            this.m_txtUsername.Name = "m_txtUsername";
            this.m_txtUsername.Size = new System.Drawing.Size(95, 20);
            this.m_txtUsername.TabIndex = 15;
            // 
            // m_txtPassword
            // 
            this.m_txtPassword.Location = new System.Drawing.Point(387, 57);
            this.m_txtPassword.Name = "m_txtPassword";
            this.m_txtPassword.PasswordChar = '*';
            this.m_txtPassword.Size = new System.Drawing.Size(95, 20);
            this.m_txtPassword.TabIndex = 17;
            // 
            // m_txtHost
            // 
            this.m_txtHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtHost.Location = new System.Drawing.Point(91, 5);
            this.m_txtHost.Name = "m_txtHost";
            this.m_txtHost.Size = new System.Drawing.Size(518, 20);
            this.m_txtHost.TabIndex = 14;
            // 
            // m_lblPass
            // 
            this.m_lblPass.AutoSize = true;
            this.m_lblPass.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblPass.Location = new System.Drawing.Point(297, 60);
            this.m_lblPass.Name = "m_lblPass";
            this.m_lblPass.Size = new System.Drawing.Size(58, 14);
            this.m_lblPass.TabIndex = 16;
            this.m_lblPass.Text = "Password";
            // 
            // m_lblUser
            // 
            this.m_lblUser.AutoSize = true;
            this.m_lblUser.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblUser.Location = new System.Drawing.Point(88, 60);
            this.m_lblUser.Name = "m_lblUser";
            this.m_lblUser.Size = new System.Drawing.Size(61, 14);
            this.m_lblUser.TabIndex = 18;
            this.m_lblUser.Text = "Username";
            // 
            // m_lblDirectory
            // 
            this.m_lblDirectory.AutoSize = true;
            this.m_lblDirectory.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_lblDirectory.Location = new System.Drawing.Point(9, 35);
            this.m_lblDirectory.Name = "m_lblDirectory";
            this.m_lblDirectory.Size = new System.Drawing.Size(56, 14);
            this.m_lblDirectory.TabIndex = 21;
            this.m_lblDirectory.Text = "Directory";
            // 
            // m_txtDirectory
            // 
            this.m_txtDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtDirectory.Location = new System.Drawing.Point(91, 31);
            this.m_txtDirectory.Name = "m_txtDirectory";
            this.m_txtDirectory.Size = new System.Drawing.Size(518, 20);
            this.m_txtDirectory.TabIndex = 20;
            // 
            // m_btnSettings
            // 
            this.m_btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnSettings.Location = new System.Drawing.Point(525, 54);
            this.m_btnSettings.Name = "m_btnSettings";
            this.m_btnSettings.Size = new System.Drawing.Size(84, 23);
            this.m_btnSettings.TabIndex = 22;
            this.m_btnSettings.Text = "Settings";
            this.m_btnSettings.UseVisualStyleBackColor = true;
            this.m_btnSettings.Click += new System.EventHandler(this.m_btnSettings_Click);
            // 
            // CtrlFCFileSystemSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_btnSettings);
            this.Controls.Add(this.m_lblDirectory);
            this.Controls.Add(this.m_txtDirectory);
            this.Controls.Add(this.m_lblHost);
            this.Controls.Add(this.m_txtUsername);
            this.Controls.Add(this.m_txtPassword);
            this.Controls.Add(this.m_txtHost);
            this.Controls.Add(this.m_lblPass);
            this.Controls.Add(this.m_lblUser);
            this.Name = "CtrlFCFileSystemSettings";
            this.Size = new System.Drawing.Size(612, 81);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Forms.Controls.MtsLabel m_lblHost;
        private Forms.Controls.ObmenoTextBox m_txtUsername;
        private Forms.Controls.ObmenoTextBox m_txtPassword;
        private Forms.Controls.ObmenoTextBox m_txtHost;
        private Forms.Controls.MtsLabel m_lblPass;
        private Forms.Controls.MtsLabel m_lblUser;
        private Forms.Controls.MtsLabel m_lblDirectory;
        private Forms.Controls.ObmenoTextBox m_txtDirectory;
        private Forms.Controls.MtsButton m_btnSettings;

    }
}
