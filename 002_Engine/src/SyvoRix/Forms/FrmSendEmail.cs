/*
 * Builds a dialog that composes one e-mail alert and passes it to the e-mail alerter's queue. The
 * four-argument constructor stores the services, builds the controls, localizes their texts and
 * fills the recipient list from the snapshot settings. The five-argument constructor chains to it
 * and then prefills the fields from an existing item. Send validates the recipient, copies the
 * fields into the item and queues it, then closes with OK. Cancel closes with Cancel. Only one
 * attachment path is handled.
 */
using Engine.Controls;
using Engine.Forms;
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.Alerters;
using Ingest.Services.UI;
using System;
using System.Windows.Forms;

namespace SyvoRix.Forms
{
    public partial class FrmSendEmail : FrmMI2Base
    {
        private IObmenoLanguageProvider _lang;
        private IEmailAlerter _emailAlerter;
        private IUserInterfaceService _uiService;
        private Engine.ApplicationSettings _appSettings;
        /// <summary>
        /// Stays null until SendEmail for the four-argument constructor; in edit mode the item
        /// passed in is the one that gets updated and queued.
        /// </summary>
        private EmailItem _email;

        /// <summary>
        /// E-mail editing for existing message
        /// </summary>
        public FrmSendEmail(EmailItem email, IObmenoLanguageProvider lang, Engine.IIngestManager mng, IUserInterfaceService uiServ, IEmailAlerter emAlerter)
            : this(lang, mng, uiServ, emAlerter)
        {
            // This runs after the chained constructor, so the controls and recipient list already
            // exist; a non-empty To replaces the first-address preselection.
            _email = email;
            if (!string.IsNullOrEmpty(_email.To))
            {
                cmbRecipient.Text = _email.To;
            }
            txtSubject.Text = _email.Subject;
            txtMessage.Text = _email.MessageText;
            if (_email.Attachments != null && _email.Attachments.Length > 0)
            {
                // Only the first attachment is shown; SendEmail rebuilds Attachments from this box
                // alone.
                txtFile.Text = _email.Attachments[0];
            }
        }

        /// <summary>
        /// E-mail sending for other situations
        /// </summary>
        public FrmSendEmail(IObmenoLanguageProvider lang, Engine.IIngestManager mng, IUserInterfaceService uiServ, IEmailAlerter emAlerter)
        {
            _lang = lang;
            _appSettings = mng.ApplicationSettings;
            _uiService = uiServ;
            _emailAlerter = emAlerter;
            // Must come before SetLanguage and the recipient loop, since both touch controls it
            // creates.
            InitializeComponent();
            SetLanguage();

            var recipients = _appSettings.SnapshotGeneralSettings.EmailList;
            // A null list is treated as empty, so nothing is added and nothing is selected.
            if (recipients == null)
            {
                recipients = new System.Collections.Generic.List<ObmenoEmailAdressItem>();
            }

            for (int i = 0; i < recipients.Count; i++)
            {
                cmbRecipient.Items.Add(recipients[i].Address);
            }
            if (cmbRecipient.Items.Count > 0)
            {
                // Preselects the first configured address, for example index 0 of three.
                cmbRecipient.SelectedIndex = 0;
            }
        }
        
        private void SetLanguage()
        {
            IObmenoLanguageProvider lang = _lang;
            // Without a provider the designer's English texts stay in place.
            if (lang == null)
            {
                return;
            }
            cmdSend.Text = lang.GetStatement("602", "Send");
            cmdCancel.Text = lang.GetStatement("602", "Cancel");
            this.Text = lang.GetStatement("22516", "E-mail alert");
            lblRecipient.Text = lang.GetStatement("22516", "Recipient");
            lblSubject.Text = lang.GetStatement("22516", "Subject");
            lblMessage.Text = lang.GetStatement("22516", "Message");
            lblAttachments.Text = lang.GetStatement("22516", "Attachments");
        }
        
        private bool SendEmail()
        {
            txtFile.Text = txtFile.Text.Trim();
            cmbRecipient.Text = cmbRecipient.Text.Trim();
            if (string.IsNullOrEmpty(cmbRecipient.Text))
            {
                _uiService.MessageBox.Show(_lang.GetStatement("642", "E-mail address is not valid."), MessageBoxIcon.Hand);
                return false;
            }
            else if (!System.Text.RegularExpressions.Regex.IsMatch(cmbRecipient.Text, Properties.Resources.DomainAddresseValidationRegex))
            {
                _uiService.MessageBox.Show(_lang.GetStatement("642", "E-mail address is not valid."), MessageBoxIcon.Hand);
                return false;
            }

            if (_email == null)
            {
                // Four-argument path: a fresh item is created on the first send.
                _email = new EmailItem();
            }
            _email.Subject = txtSubject.Text;
            _email.MessageText = txtMessage.Text;
            _email.To = cmbRecipient.Text;
            if (!string.IsNullOrEmpty(txtFile.Text))
            {
                _email.Attachments = new string[] { txtFile.Text };
            }
            else
            {
                // An empty path clears attachments rather than keeping earlier ones.
                _email.Attachments = null;
            }
            // The item is only queued here; returning true lets the caller close the dialog.
            _emailAlerter.QueueMessage(_email);
            return true;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void cmdSend_Click(object sender, EventArgs e)
        {
            // On a failed validation the dialog stays open so the user can correct the address.
            if (SendEmail())
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }
        
        private void cmdAddFiles_Click(object sender, EventArgs e)
        {
            var filename = DialogHelper.SelectFile("Select e-mail attachment", null);
            // An empty or null result, such as a cancelled file dialog, leaves the current path
            // unchanged.
            if (!string.IsNullOrEmpty(filename))
            {
                txtFile.Text = filename;
            }
        }
    }
}
