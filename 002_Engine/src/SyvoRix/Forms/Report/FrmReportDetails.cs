/*
 * A read-only dialog shows one event report: its type, date and time, source and details, each in
 * a read-only text box. A single button closes it. The constructor builds the controls first, then
 * stores the report, applies localized labels and copies the report's fields into the boxes.
 * SetLanguage and LoadReport write to controls, so they must run after InitializeComponent. A null
 * report leaves all four boxes empty but still shows the labels.
 */
using System;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using Elnenor.Ingest.Db;
using Engine.Utility.Language;
using SyvoRix.Forms.Preview;
using SyvoRix.Properties;
using System.Drawing;
using Ingest.Services;
using System.Windows.Forms;
using SecureTitleIDs = Resources2.CryptoHelper;

namespace SyvoRix.Forms.Report
{
	public class FrmReportDetails : ObmenoForm
	{   
        /// <summary>
        /// Set once by the constructor and only read afterwards; it may be null.
        /// </summary>
        private EventReport m_report = null;

        private System.ComponentModel.IContainer components;
        private Elnenor.Forms.Controls.MtsLabel mtsLabel1;
        private Elnenor.Forms.Controls.MtsLabel mtsLabel2;
        private Elnenor.Forms.Controls.MtsLabel mtsLabel3;
        private Elnenor.Forms.Controls.ObmenoTextBox txtReportType;
        private Elnenor.Forms.Controls.ObmenoTextBox txtReportDate;
        private Elnenor.Forms.Controls.ObmenoTextBox txtReportSource;
        private Elnenor.Forms.Controls.MtsLabel mtsLabel4;
        private Elnenor.Forms.Controls.ObmenoTextBox txtReportDetails;
        private Elnenor.Forms.Controls.MtsButton BtnApply;

        public FrmReportDetails(EventReport rep)
            : base()
        {
            InitializeComponent();
            m_report = rep;
            SetLanguage();
            LoadReport();
        }

        private void SetLanguage()
        {
            // A language provider must be registered when this form is built, because its result
            // is used with no null check.
            IObmenoLanguageProvider lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
            this.mtsLabel1.Text = lang.GetStatement(SecureTitleIDs.DecryptPayloadText(602), SecureTitleIDs.DecryptPayloadText(29684));
            this.mtsLabel2.Text = lang.GetStatement(SecureTitleIDs.DecryptPayloadText(602), SecureTitleIDs.DecryptPayloadText(30422));
            this.mtsLabel3.Text = lang.GetStatement(SecureTitleIDs.DecryptPayloadText(602), SecureTitleIDs.DecryptPayloadText(29902));
            this.BtnApply.Text = lang.GetStatement(SecureTitleIDs.DecryptPayloadText(602), SecureTitleIDs.DecryptPayloadText(10396));
            this.mtsLabel4.Text = lang.GetStatement(SecureTitleIDs.DecryptPayloadText(602), SecureTitleIDs.DecryptPayloadText(29696));
            this.Text = lang.GetStatement(SecureTitleIDs.DecryptPayloadText(29662), SecureTitleIDs.DecryptPayloadText(30434));
        }

        private void LoadReport()
        {
            if (m_report == null)
            {
                return;
            }

            // The report type's string form is the lookup key, so the box shows the localized text
            // for that type.
            txtReportType.Text = ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement(SecureTitleIDs.DecryptPayloadText(602), m_report.ReportType.ToString());

            // The box shows the short date, a separator and the long time, both in the current
            // culture's formats.
            txtReportDate.Text = m_report.ReportDate.ToShortDateString() + SecureTitleIDs.DecryptPayloadText(30450) + m_report.ReportDate.ToLongTimeString();
            // Source and details are copied as they stand, with no formatting.
            txtReportSource.Text = m_report.Source;
            txtReportDetails.Text = m_report.Details;
        }

        private void BtnApply_Click(object sender, System.EventArgs e)
        {
            // Closes without setting DialogResult, and the report is left unchanged.
            this.Close();
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only when disposing is true.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmReportDetails));
			this.mtsLabel1 = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsLabel2 = new Elnenor.Forms.Controls.MtsLabel();
			this.mtsLabel3 = new Elnenor.Forms.Controls.MtsLabel();
			this.txtReportType = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.txtReportDate = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.txtReportSource = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.mtsLabel4 = new Elnenor.Forms.Controls.MtsLabel();
			this.txtReportDetails = new Elnenor.Forms.Controls.ObmenoTextBox();
			this.BtnApply = new Elnenor.Forms.Controls.MtsButton();
			this.SuspendLayout();
			// 
			// mtsLabel1
			// 
			this.mtsLabel1.AutoSize = true;
			this.mtsLabel1.Font = new System.Drawing.Font(SecureTitleIDs.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.mtsLabel1.Location = new System.Drawing.Point(10, 17);
			this.mtsLabel1.Name = SecureTitleIDs.DecryptPayloadText(30460);
			this.mtsLabel1.Size = new System.Drawing.Size(35, 14);
			this.mtsLabel1.TabIndex = 0;
			this.mtsLabel1.Text = SecureTitleIDs.DecryptPayloadText(29684);
			this.mtsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mtsLabel2
			// 
			this.mtsLabel2.AutoSize = true;
			this.mtsLabel2.Font = new System.Drawing.Font(SecureTitleIDs.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.mtsLabel2.Location = new System.Drawing.Point(10, 48);
			this.mtsLabel2.Name = SecureTitleIDs.DecryptPayloadText(30482);
			this.mtsLabel2.Size = new System.Drawing.Size(34, 14);
			this.mtsLabel2.TabIndex = 1;
			this.mtsLabel2.Text = SecureTitleIDs.DecryptPayloadText(30422);
			this.mtsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mtsLabel3
			// 
			this.mtsLabel3.AutoSize = true;
			this.mtsLabel3.Font = new System.Drawing.Font(SecureTitleIDs.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.mtsLabel3.Location = new System.Drawing.Point(10, 77);
			this.mtsLabel3.Name = SecureTitleIDs.DecryptPayloadText(30504);
			this.mtsLabel3.Size = new System.Drawing.Size(45, 14);
			this.mtsLabel3.TabIndex = 2;
			this.mtsLabel3.Text = SecureTitleIDs.DecryptPayloadText(29902);
			this.mtsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtReportType
			// 
			this.txtReportType.Location = new System.Drawing.Point(109, 11);
			this.txtReportType.Name = SecureTitleIDs.DecryptPayloadText(30530);
			this.txtReportType.ReadOnly = true;
			this.txtReportType.Size = new System.Drawing.Size(297, 22);
			this.txtReportType.TabIndex = 3;
			// 
			// txtReportDate
			// 
			this.txtReportDate.Location = new System.Drawing.Point(109, 40);
			this.txtReportDate.Name = SecureTitleIDs.DecryptPayloadText(30552);
			this.txtReportDate.ReadOnly = true;
			this.txtReportDate.Size = new System.Drawing.Size(297, 22);
			this.txtReportDate.TabIndex = 4;
			// 
			// txtReportSource
			// 
			this.txtReportSource.Location = new System.Drawing.Point(109, 69);
			this.txtReportSource.Name = SecureTitleIDs.DecryptPayloadText(30574);
			this.txtReportSource.ReadOnly = true;
			this.txtReportSource.Size = new System.Drawing.Size(297, 22);
			this.txtReportSource.TabIndex = 5;
			// 
			// mtsLabel4
			// 
			this.mtsLabel4.AutoSize = true;
			this.mtsLabel4.Font = new System.Drawing.Font(SecureTitleIDs.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.mtsLabel4.Location = new System.Drawing.Point(10, 114);
			this.mtsLabel4.Name = SecureTitleIDs.DecryptPayloadText(30600);
			this.mtsLabel4.Size = new System.Drawing.Size(67, 14);
			this.mtsLabel4.TabIndex = 6;
			this.mtsLabel4.Text = SecureTitleIDs.DecryptPayloadText(12016);
			this.mtsLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtReportDetails
			// 
			this.txtReportDetails.Location = new System.Drawing.Point(13, 140);
			this.txtReportDetails.Multiline = true;
			this.txtReportDetails.Name = SecureTitleIDs.DecryptPayloadText(30636);
			this.txtReportDetails.ReadOnly = true;
			this.txtReportDetails.Size = new System.Drawing.Size(393, 166);
			this.txtReportDetails.TabIndex = 7;
			// 
			// BtnApply
			// 
			this.BtnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnApply.Cursor = System.Windows.Forms.Cursors.Default;
			this.BtnApply.Image = ((System.Drawing.Image)(global::SyvoRix.Properties.Resources.dialog_apply));
			this.BtnApply.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.BtnApply.Location = new System.Drawing.Point(322, 312);
			this.BtnApply.Name = SecureTitleIDs.DecryptPayloadText(10378);
			this.BtnApply.Size = new System.Drawing.Size(85, 25);
			this.BtnApply.TabIndex = 8;
			this.BtnApply.Text = SecureTitleIDs.DecryptPayloadText(10396);
			this.BtnApply.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.BtnApply.Click += new System.EventHandler(this.BtnApply_Click);
			// 
			// FrmReportDetails
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(417, 345);
			this.Controls.Add(this.BtnApply);
			this.Controls.Add(this.txtReportDetails);
			this.Controls.Add(this.mtsLabel4);
			this.Controls.Add(this.txtReportSource);
			this.Controls.Add(this.txtReportDate);
			this.Controls.Add(this.txtReportType);
			this.Controls.Add(this.mtsLabel3);
			this.Controls.Add(this.mtsLabel2);
			this.Controls.Add(this.mtsLabel1);
			this.Font = new System.Drawing.Font(SecureTitleIDs.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = SecureTitleIDs.DecryptPayloadText(30672);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = SecureTitleIDs.DecryptPayloadText(30672);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
    }
}
