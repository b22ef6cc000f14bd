namespace AmazonS3Transfer
{
	partial class CtrlS3FileSystemSettings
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
         this.m_lblAccessKey = new Elnenor.Forms.Controls.MtsLabel();
         this.m_txtRegion = new Elnenor.Forms.Controls.ObmenoTextBox();
         this.m_txtBucketName = new Elnenor.Forms.Controls.ObmenoTextBox();
         this.m_txtAccessKey = new Elnenor.Forms.Controls.ObmenoTextBox();
         this.m_lblBucketName = new Elnenor.Forms.Controls.MtsLabel();
         this.m_lblRegion = new Elnenor.Forms.Controls.MtsLabel();
         this.m_lblSecretKey = new Elnenor.Forms.Controls.MtsLabel();
         this.m_txtSecretKey = new Elnenor.Forms.Controls.ObmenoTextBox();
         this.m_lblServer = new Elnenor.Forms.Controls.MtsLabel();
         this.m_txtServer = new Elnenor.Forms.Controls.ObmenoTextBox();
         this.SuspendLayout();
         // 
         // m_lblAccessKey
         // 
         this.m_lblAccessKey.AutoSize = true;
         this.m_lblAccessKey.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
         this.m_lblAccessKey.Location = new System.Drawing.Point(9, 9);
         this.m_lblAccessKey.Name = "m_lblAccessKey";
         this.m_lblAccessKey.Size = new System.Drawing.Size(65, 14);
         this.m_lblAccessKey.TabIndex = 19;
         this.m_lblAccessKey.Text = "#AccessKey";
         // 
         // m_txtAccessKey
         // 
         this.m_txtAccessKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.m_txtAccessKey.Location = new System.Drawing.Point(91, 5);
         this.m_txtAccessKey.Name = "m_txtAccessKey";
         this.m_txtAccessKey.Size = new System.Drawing.Size(200, 20);
         this.m_txtAccessKey.TabIndex = 14;
         // 
         // m_lblSecretKey
         // 
         this.m_lblSecretKey.AutoSize = true;
         this.m_lblSecretKey.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
         this.m_lblSecretKey.Location = new System.Drawing.Point(315, 9);
         this.m_lblSecretKey.Name = "m_lblSecretKey";
         this.m_lblSecretKey.Size = new System.Drawing.Size(65, 14);
         this.m_lblSecretKey.TabIndex = 21;
         this.m_lblSecretKey.Text = "#SecretKey";
         // 
         // m_txtSecretKey
         // 
         this.m_txtSecretKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.m_txtSecretKey.Location = new System.Drawing.Point(380, 5);
         this.m_txtSecretKey.Name = "m_txtSecretKey";
         this.m_txtSecretKey.PasswordChar = '*';
         this.m_txtSecretKey.Size = new System.Drawing.Size(225, 20);
         this.m_txtSecretKey.TabIndex = 20;
         // 
         // m_lblServer
         // 
         this.m_lblServer.AutoSize = true;
         this.m_lblServer.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
         this.m_lblServer.Location = new System.Drawing.Point(9, 35);
         this.m_lblServer.Name = "m_lblServer";
         this.m_lblServer.Size = new System.Drawing.Size(65, 14);
         this.m_lblServer.TabIndex = 19;
         this.m_lblServer.Text = "#Server";
         // 
         // m_txtServer
         // 
         this.m_txtServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.m_txtServer.Location = new System.Drawing.Point(91, 31);
         this.m_txtServer.Name = "m_txtServer";
         this.m_txtServer.Size = new System.Drawing.Size(514, 20);
         this.m_txtServer.TabIndex = 14;
         // 
         // m_lblRegion
         // 
         this.m_lblRegion.AutoSize = true;
         this.m_lblRegion.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
         this.m_lblRegion.Location = new System.Drawing.Point(9, 60);
         this.m_lblRegion.Name = "m_lblRegion";
         this.m_lblRegion.Size = new System.Drawing.Size(61, 14);
         this.m_lblRegion.TabIndex = 18;
         this.m_lblRegion.Text = "#Region";
         // 
         // m_txtRegion
         // 
         this.m_txtRegion.Location = new System.Drawing.Point(91, 56);
         this.m_txtRegion.Name = "m_txtRegion";
         this.m_txtRegion.Size = new System.Drawing.Size(220, 20);
         this.m_txtRegion.TabIndex = 15;
         // 
         // m_lblBucketName
         // 
         this.m_lblBucketName.AutoSize = true;
         this.m_lblBucketName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
         this.m_lblBucketName.Location = new System.Drawing.Point(315, 60);
         this.m_lblBucketName.Name = "m_lblBucketName";
         this.m_lblBucketName.Size = new System.Drawing.Size(58, 14);
         this.m_lblBucketName.TabIndex = 16;
         this.m_lblBucketName.Text = "/";
         // 
         // m_txtBucketName
         // 
         this.m_txtBucketName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.m_txtBucketName.Location = new System.Drawing.Point(380, 57);
         this.m_txtBucketName.Name = "m_txtBucketName";
         this.m_txtBucketName.Size = new System.Drawing.Size(225, 20);
         this.m_txtBucketName.TabIndex = 17;
         // 
         // CtrlS3FileSystemSettings
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.Controls.Add(this.m_lblSecretKey);
         this.Controls.Add(this.m_txtSecretKey);
         this.Controls.Add(this.m_lblAccessKey);
         this.Controls.Add(this.m_lblServer);
         this.Controls.Add(this.m_txtServer);
         this.Controls.Add(this.m_txtRegion);
         this.Controls.Add(this.m_txtBucketName);
         this.Controls.Add(this.m_txtAccessKey);
         this.Controls.Add(this.m_lblBucketName);
         this.Controls.Add(this.m_lblRegion);
         this.Name = "CtrlS3FileSystemSettings";
         this.Size = new System.Drawing.Size(612, 81);
         this.ResumeLayout(false);
         this.PerformLayout();

		}

		#endregion

      private Elnenor.Forms.Controls.MtsLabel m_lblAccessKey;
      private Elnenor.Forms.Controls.ObmenoTextBox m_txtAccessKey;
      private Elnenor.Forms.Controls.MtsLabel m_lblSecretKey;
      private Elnenor.Forms.Controls.ObmenoTextBox m_txtSecretKey;
      private Elnenor.Forms.Controls.MtsLabel m_lblRegion;
      private Elnenor.Forms.Controls.ObmenoTextBox m_txtRegion;
      private Elnenor.Forms.Controls.MtsLabel m_lblBucketName;
      private Elnenor.Forms.Controls.ObmenoTextBox m_txtBucketName;
      private Elnenor.Forms.Controls.MtsLabel m_lblServer;
      private Elnenor.Forms.Controls.ObmenoTextBox m_txtServer;

	}
}
