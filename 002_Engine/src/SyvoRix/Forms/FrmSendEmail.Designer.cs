using Elnenor.Forms.Controls;

namespace SyvoRix.Forms
{
    partial class FrmSendEmail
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSendEmail));
            this.txtSubject = new ObmenoTextBox();
            this.cmbRecipient = new MtsComboBox();
            this.cmdSend = new MtsButton();
            this.cmdCancel = new MtsButton();
            this.lblSubject = new MtsLabel();
            this.lblRecipient = new MtsLabel();
            this.lblMessage = new MtsLabel();
            this.txtMessage = new ObmenoTextBox();
            this.lblAttachments = new MtsLabel();
            this.txtFile = new ObmenoTextBox();
            this.cmdAddFiles = new MtsButton();
            this.SuspendLayout();
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.txtSubject.Location = new System.Drawing.Point(118, 36);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(355, 22);
            this.txtSubject.TabIndex = 0;
            // 
            // cmbRecipient
            // 
            this.cmbRecipient.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.cmbRecipient.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbRecipient.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbRecipient.FormattingEnabled = true;
            this.cmbRecipient.Location = new System.Drawing.Point(118, 8);
            this.cmbRecipient.Name = "cmbRecipient";
            this.cmbRecipient.Size = new System.Drawing.Size(355, 22);
            this.cmbRecipient.TabIndex = 1;
            // 
            // cmdSend
            // 
            this.cmdSend.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSend.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdSend.Image = global::SyvoRix.Properties.Resources.dialog_apply;
            this.cmdSend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdSend.Location = new System.Drawing.Point(300, 219);
            this.cmdSend.Name = "cmdSend";
            this.cmdSend.Size = new System.Drawing.Size(85, 25);
            this.cmdSend.TabIndex = 5;
            this.cmdSend.Text = "Send";
            this.cmdSend.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdSend.Click += new System.EventHandler(this.cmdSend_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdCancel.Image = global::SyvoRix.Properties.Resources.dialog_cancel;
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancel.Location = new System.Drawing.Point(388, 219);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(85, 25);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(7, 44);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(49, 14);
            this.lblSubject.TabIndex = 7;
            this.lblSubject.Text = "Subject";
            // 
            // lblRecipient
            // 
            this.lblRecipient.AutoSize = true;
            this.lblRecipient.Location = new System.Drawing.Point(7, 15);
            this.lblRecipient.Name = "lblRecipient";
            this.lblRecipient.Size = new System.Drawing.Size(50, 14);
            this.lblRecipient.TabIndex = 8;
            this.lblRecipient.Text = "Recipient";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(7, 69);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(52, 14);
            this.lblMessage.TabIndex = 9;
            this.lblMessage.Text = "Message";
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.txtMessage.Location = new System.Drawing.Point(118, 64);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.Size = new System.Drawing.Size(355, 112);
            this.txtMessage.TabIndex = 10;
            // 
            // lblAttachments
            // 
            this.lblAttachments.AutoSize = true;
            this.lblAttachments.Location = new System.Drawing.Point(7, 189);
            this.lblAttachments.Name = "lblAttachments";
            this.lblAttachments.Size = new System.Drawing.Size(73, 14);
            this.lblAttachments.TabIndex = 11;
            this.lblAttachments.Text = "Attachments";
            // 
            // txtFile
            // 
            this.txtFile.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.txtFile.Location = new System.Drawing.Point(118, 182);
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(314, 22);
            this.txtFile.TabIndex = 12;
            // 
            // cmdAddFiles
            // 
            this.cmdAddFiles.Location = new System.Drawing.Point(438, 181);
            this.cmdAddFiles.Name = "cmdAddFiles";
            this.cmdAddFiles.Size = new System.Drawing.Size(35, 23);
            this.cmdAddFiles.TabIndex = 13;
            this.cmdAddFiles.Text = "...";
            this.cmdAddFiles.UseVisualStyleBackColor = true;
            this.cmdAddFiles.Click += new System.EventHandler(this.cmdAddFiles_Click);
            // 
            // FrmSendEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 252);
            this.Controls.Add(this.cmdAddFiles);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.lblAttachments);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblRecipient);
            this.Controls.Add(this.lblSubject);
            this.Controls.Add(this.cmdSend);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmbRecipient);
            this.Controls.Add(this.txtSubject);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSendEmail";
            this.Text = "E-mail alert";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ObmenoTextBox txtSubject;
        private MtsComboBox cmbRecipient;
        private MtsButton cmdSend;
        private MtsButton cmdCancel;
        private MtsLabel lblSubject;
        private MtsLabel lblRecipient;
        private MtsLabel lblMessage;
        private ObmenoTextBox txtMessage;
        private MtsLabel lblAttachments;
        private ObmenoTextBox txtFile;
        private MtsButton cmdAddFiles;
    }
}
