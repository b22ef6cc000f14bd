/*
 * Edits one network path in a text-entry combo box with directory autocomplete, next to a Browse
 * button that opens a folder dialog at the current text. Captions come from the language provider
 * when one is registered, and keep their designer defaults otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Engine.Controls;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Services;
using Elnenor.Forms.Controls;

namespace SyvoRix.FileSystemTypes.Windows
{
    public class CtrlWinFileSystemSettings : MtsUserControl
    {
        public CtrlWinFileSystemSettings()
        {
            InitializeComponent();
            UpdateLanguage();
        }

        public string TransferPath
        {
            // Reads are trimmed of surrounding white space, while writes store the value as given.
            get { return textBox_TransportPath.Text.Trim(); }
            set { textBox_TransportPath.Text = value; }
        }

        void UpdateLanguage()
        {
            var lp = ServiceLocator.GetService<IObmenoLanguageProvider>();
            // With no registered provider, the button and label keep their designer texts.
            if(lp == null)
            {
                return;
            }
            button_select.Text = lp.GetStatement("STR_ID_BUTTON_BROWSE", "Browse");
            label_transferPath.Text = lp.GetStatement("STR_ID_NETWORK", "Network Path");
        }

        void button_select_Click(object sender, EventArgs e)
        {
            // An empty or null result leaves the current text untouched.
            string strPath = DialogHelper.SelectFolder(textBox_TransportPath.Text);
            if (!string.IsNullOrEmpty(strPath))
            {
                textBox_TransportPath.Text = strPath;
            }
        }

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
            this.button_select = new MtsButton();
            this.textBox_TransportPath = new MtsComboBox();
            this.label_transferPath = new MtsLabel();
            this.SuspendLayout();
            // 
            // button_select
            // 
            this.button_select.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button_select.Location = new Point(408, 25);
            this.button_select.Name = "button_select";
            this.button_select.Size = new Size(68, 23);
            this.button_select.TabIndex = 3;
            this.button_select.Text = "Browse";
            this.button_select.UseVisualStyleBackColor = true;
            this.button_select.Click += new EventHandler(this.button_select_Click);
            // 
            // textBox_TransportPath
            // 
            this.textBox_TransportPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBox_TransportPath.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.textBox_TransportPath.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            this.textBox_TransportPath.Location = new Point(9, 26);
            this.textBox_TransportPath.Name = "textBox_TransportPath";
            this.textBox_TransportPath.Size = new Size(395, 21);
            this.textBox_TransportPath.TabIndex = 2;
            // 
            // label_transferPath
            // 
            this.label_transferPath.AutoSize = true;
            this.label_transferPath.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.label_transferPath.Location = new Point(8, 6);
            this.label_transferPath.Name = "label_transferPath";
            this.label_transferPath.Size = new Size(50, 14);
            this.label_transferPath.TabIndex = 14;
            this.label_transferPath.Text = "Network Path";
            // 
            // CtrlWinFileSystemSettings
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.label_transferPath);
            this.Controls.Add(this.button_select);
            this.Controls.Add(this.textBox_TransportPath);
            this.Name = "CtrlWinFileSystemSettings";
            this.Size = new Size(485, 53);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private IContainer components = null;
        private MtsButton button_select;
        private MtsComboBox textBox_TransportPath;
        private MtsLabel label_transferPath;
    }
}
