using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Engine;
using Engine.Utility.Language;
using HaspLicensing;
using Ingest.Services;
using LicenseSourceType;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using SyvoRix.Properties;
using NamedValues;
using Resources2;

namespace SyvoRix.UI
{
    internal class AboutDialog : ObmenoForm
    {
        private string titleFormat;
        private string versionCaption;
        private string descriptionCaption;
        private string maxEncodersFormat;
        private string localLicenseText;
        private string networkLicenseText;
        private string noticesText;
        private string pppLicensedText;
        private string pppUnlicensedText;
        private string j2kLicensedText;
        private string j2kUnlicensedText;
        private IContainer components;
        private MtsLabel productNameLabel;
        private MtsLabel versionLabel;
        private MtsLabel copyrightLabel;
        private MtsLabel companyLabel;
        private MtsButton okButton;
        private MtsLabel maxEncodersLabel;
        private MtsLabel licenseSourceLabel;
        private MtsLabel encoderProfilesLabel;
        private Panel logoPanel;
        private MtsLabel maintenanceDateLabel;
        private MtsLabel licenseeLabel;
        private MtsLabel pppLicenseLabel;
        private MtsLabel j2kLicenseLabel;
        private RichTextBox noticesTextBox;

        public AboutDialog()
        {
            titleFormat = CryptoHelper.DecryptPayloadText(10476);
            versionCaption = CryptoHelper.DecryptPayloadText(10498);
            descriptionCaption = CryptoHelper.DecryptPayloadText(10546);
            maxEncodersFormat = CryptoHelper.DecryptPayloadText(10604);
            localLicenseText = CryptoHelper.DecryptPayloadText(10680);
            networkLicenseText = CryptoHelper.DecryptPayloadText(10728);
            noticesText = CryptoHelper.DecryptPayloadText(10794);
            InitializeComponent();
            ApplyLanguage();
            this.Text = string.Format(titleFormat, AssemblyTitle);
            productNameLabel.Text = ElnenorIngestSettings.ApplicationName;
            versionLabel.Text = ElnenorIngestSettings.Version;
            copyrightLabel.Text = AssemblyCopyright;
            companyLabel.Text = AssemblyCompany;
            maintenanceDateLabel.Text = string.Concat(CryptoHelper.DecryptPayloadText(10960), LicenseGuard.licenseDate.ToShortDateString());
            licenseeLabel.Text = string.Concat(CryptoHelper.DecryptPayloadText(11014), LicenseGuard.licensee);
            pppLicenseLabel.Text = LicenseGuard.HasPPPLicense ? pppLicensedText : pppUnlicensedText;
            j2kLicenseLabel.Text = LicenseGuard.HasJ2KLicense ? j2kLicensedText : j2kUnlicensedText;
            maxEncodersLabel.Text = string.Format(maxEncodersFormat, LicenseGuard.MaxEncoders);
            licenseSourceLabel.Text = LicenseGuard.SourceLicenseType == LicenseSourceKind.Network ? networkLicenseText : localLicenseText;
            List<NamedValue> profiles = LicenseGuard.GetEncoderProfiles();
            encoderProfilesLabel.Text = null;
            for (int i = 0; i < profiles.Count; i++)
            {
                encoderProfilesLabel.Text = string.Concat(encoderProfilesLabel.Text, CryptoHelper.DecryptPayloadText(11040), profiles[i].Value, CryptoHelper.DecryptPayloadText(11048));
            }
            noticesTextBox.Text = noticesText;
            noticesTextBox.Text += CryptoHelper.DecryptPayloadText(11056);
            noticesTextBox.Text += CryptoHelper.DecryptPayloadText(11194);
            noticesTextBox.Text += CryptoHelper.DecryptPayloadText(11350);
            noticesTextBox.Text += CryptoHelper.DecryptPayloadText(11504);
            noticesTextBox.Text += CryptoHelper.DecryptPayloadText(11700);
            noticesTextBox.BackColor = this.BackColor;
        }

        private void ApplyLanguage()
        {
            IObmenoLanguageProvider provider = ServiceLocator.GetService<IObmenoLanguageProvider>();
            if (provider == null)
            {
                return;
            }
            titleFormat = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(11926));
            versionCaption = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(11940));
            descriptionCaption = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(11958));
            maxEncodersFormat = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(11972));
            localLicenseText = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(11990));
            networkLicenseText = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(12002));
            noticesText = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(12016));
            pppLicensedText = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(12042));
            pppUnlicensedText = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(12070));
            j2kLicensedText = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(12090));
            j2kUnlicensedText = provider.GetStatement(CryptoHelper.DecryptPayloadText(11906), CryptoHelper.DecryptPayloadText(12118));
            okButton.Text = provider.GetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(10396));
        }

        public string AssemblyTitle
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length != 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public string AssemblyDescription
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            productNameLabel = new MtsLabel();
            versionLabel = new MtsLabel();
            copyrightLabel = new MtsLabel();
            companyLabel = new MtsLabel();
            maxEncodersLabel = new MtsLabel();
            licenseSourceLabel = new MtsLabel();
            okButton = new MtsButton();
            encoderProfilesLabel = new MtsLabel();
            logoPanel = new Panel();
            maintenanceDateLabel = new MtsLabel();
            licenseeLabel = new MtsLabel();
            pppLicenseLabel = new MtsLabel();
            j2kLicenseLabel = new MtsLabel();
            noticesTextBox = new RichTextBox();
            this.SuspendLayout();
            // 
            // productNameLabel
            // 
            productNameLabel.Location = new Point(9, 106);
            productNameLabel.Margin = new Padding(6, 0, 3, 0);
            productNameLabel.Name = CryptoHelper.DecryptPayloadText(12138);
            productNameLabel.Size = new Size(201, 17);
            productNameLabel.TabIndex = 19;
            productNameLabel.Text = CryptoHelper.DecryptPayloadText(12174);
            productNameLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // versionLabel
            // 
            versionLabel.Location = new Point(285, 106);
            versionLabel.Margin = new Padding(6, 0, 3, 0);
            versionLabel.Name = CryptoHelper.DecryptPayloadText(12202);
            versionLabel.Size = new Size(166, 17);
            versionLabel.TabIndex = 0;
            versionLabel.Text = CryptoHelper.DecryptPayloadText(12230);
            versionLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // copyrightLabel
            // 
            copyrightLabel.Location = new Point(9, 311);
            copyrightLabel.Margin = new Padding(6, 0, 3, 0);
            copyrightLabel.Name = CryptoHelper.DecryptPayloadText(12248);
            copyrightLabel.Size = new Size(449, 17);
            copyrightLabel.TabIndex = 21;
            copyrightLabel.Text = CryptoHelper.DecryptPayloadText(12280);
            copyrightLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // companyLabel
            // 
            companyLabel.Location = new Point(266, 162);
            companyLabel.Margin = new Padding(6, 0, 3, 0);
            companyLabel.MaximumSize = new Size(0, 17);
            companyLabel.Name = CryptoHelper.DecryptPayloadText(12302);
            companyLabel.Size = new Size(0, 17);
            companyLabel.TabIndex = 22;
            companyLabel.Text = CryptoHelper.DecryptPayloadText(12338);
            companyLabel.TextAlign = ContentAlignment.MiddleLeft;
            companyLabel.Visible = false;
            // 
            // maxEncodersLabel
            // 
            maxEncodersLabel.Location = new Point(9, 134);
            maxEncodersLabel.Margin = new Padding(6, 0, 3, 0);
            maxEncodersLabel.Name = CryptoHelper.DecryptPayloadText(12366);
            maxEncodersLabel.Size = new Size(244, 17);
            maxEncodersLabel.TabIndex = 25;
            maxEncodersLabel.Text = CryptoHelper.DecryptPayloadText(11940);
            maxEncodersLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // licenseSourceLabel
            // 
            licenseSourceLabel.Location = new Point(9, 162);
            licenseSourceLabel.Margin = new Padding(6, 0, 3, 0);
            licenseSourceLabel.Name = CryptoHelper.DecryptPayloadText(12394);
            licenseSourceLabel.Size = new Size(325, 17);
            licenseSourceLabel.TabIndex = 26;
            licenseSourceLabel.Text = CryptoHelper.DecryptPayloadText(12438);
            licenseSourceLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.Cancel;
            okButton.Location = new Point(374, 484);
            okButton.Name = CryptoHelper.DecryptPayloadText(12474);
            okButton.Size = new Size(85, 23);
            okButton.TabIndex = 24;
            okButton.Text = CryptoHelper.DecryptPayloadText(12494);
            // 
            // encoderProfilesLabel
            // 
            encoderProfilesLabel.AutoSize = true;
            encoderProfilesLabel.Location = new Point(584, 655);
            encoderProfilesLabel.Name = CryptoHelper.DecryptPayloadText(12504);
            encoderProfilesLabel.Size = new Size(10, 13);
            encoderProfilesLabel.TabIndex = 3;
            encoderProfilesLabel.Text = CryptoHelper.DecryptPayloadText(214);
            encoderProfilesLabel.Visible = false;
            // 
            // logoPanel
            // 
            logoPanel.BackgroundImage = Resources.ingestabout;
            logoPanel.BackgroundImageLayout = ImageLayout.None;
            logoPanel.Location = new Point(15, 11);
            logoPanel.Name = CryptoHelper.DecryptPayloadText(12532);
            logoPanel.Size = new Size(436, 82);
            logoPanel.TabIndex = 25;
            // 
            // maintenanceDateLabel
            // 
            maintenanceDateLabel.Location = new Point(9, 252);
            maintenanceDateLabel.Margin = new Padding(6, 0, 3, 0);
            maintenanceDateLabel.Name = CryptoHelper.DecryptPayloadText(12548);
            maintenanceDateLabel.Size = new Size(266, 17);
            maintenanceDateLabel.TabIndex = 27;
            maintenanceDateLabel.Text = CryptoHelper.DecryptPayloadText(12584);
            maintenanceDateLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // licenseeLabel
            // 
            licenseeLabel.Location = new Point(9, 282);
            licenseeLabel.Margin = new Padding(6, 0, 3, 0);
            licenseeLabel.Name = CryptoHelper.DecryptPayloadText(12612);
            licenseeLabel.Size = new Size(298, 17);
            licenseeLabel.TabIndex = 28;
            licenseeLabel.Text = CryptoHelper.DecryptPayloadText(12642);
            licenseeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pppLicenseLabel
            // 
            pppLicenseLabel.Location = new Point(9, 192);
            pppLicenseLabel.Margin = new Padding(6, 0, 3, 0);
            pppLicenseLabel.Name = CryptoHelper.DecryptPayloadText(12666);
            pppLicenseLabel.Size = new Size(266, 17);
            pppLicenseLabel.TabIndex = 29;
            pppLicenseLabel.Text = CryptoHelper.DecryptPayloadText(12700);
            pppLicenseLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // j2kLicenseLabel
            // 
            j2kLicenseLabel.Location = new Point(9, 222);
            j2kLicenseLabel.Margin = new Padding(6, 0, 3, 0);
            j2kLicenseLabel.Name = CryptoHelper.DecryptPayloadText(12726);
            j2kLicenseLabel.Size = new Size(266, 17);
            j2kLicenseLabel.TabIndex = 30;
            j2kLicenseLabel.Text = CryptoHelper.DecryptPayloadText(12760);
            j2kLicenseLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // noticesTextBox
            // 
            noticesTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            noticesTextBox.Location = new Point(10, 348);
            noticesTextBox.Name = CryptoHelper.DecryptPayloadText(12786);
            noticesTextBox.Size = new Size(449, 130);
            noticesTextBox.TabIndex = 31;
            noticesTextBox.Text = "";
            // 
            // AboutDialog
            // 
            this.AcceptButton = okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(470, 509);
            this.Controls.Add(noticesTextBox);
            this.Controls.Add(j2kLicenseLabel);
            this.Controls.Add(pppLicenseLabel);
            this.Controls.Add(licenseeLabel);
            this.Controls.Add(maintenanceDateLabel);
            this.Controls.Add(licenseSourceLabel);
            this.Controls.Add(maxEncodersLabel);
            this.Controls.Add(companyLabel);
            this.Controls.Add(copyrightLabel);
            this.Controls.Add(versionLabel);
            this.Controls.Add(productNameLabel);
            this.Controls.Add(logoPanel);
            this.Controls.Add(encoderProfilesLabel);
            this.Controls.Add(okButton);
            this.Font = new Font(CryptoHelper.DecryptPayloadText(2194), 9F, FontStyle.Regular, GraphicsUnit.Point, 162);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = CryptoHelper.DecryptPayloadText(12822);
            this.Padding = new Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = CryptoHelper.DecryptPayloadText(12822);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
