/*
 * A modal prompt for one line of text. The constructor sets the caption, the label and the
 * starting text, and the button captions come from the language provider found through the service
 * locator. The caller reads InputText after the dialog closes with OK.
 */
using Ingest.Services;
using System;
using System.Windows.Forms;
using Engine.Utility.Language;


namespace MatrixSwitchControl
{
    public partial class FrmTextInput : Elnenor.Forms.ObmenoForm
    {
        public FrmTextInput(string title, string labelText, string defVal)
        {
            InitializeComponent();
            // This runs after InitializeComponent so the localized captions replace the designer's
            // fixed "OK" and "Cancel" text.
            loadLanguageTexts();

            Text = title;
            m_lblName.Text = labelText;
            m_txtText.Text = defVal;
        }

        public string InputText
        {
            get { return m_txtText.Text; }
            set { m_txtText.Text = value; }
        }

        private void loadLanguageTexts()
        {
            IObmenoLanguageProvider lp =   ServiceLocator.GetService<IObmenoLanguageProvider>();

            m_btnOK.Text = lp.GetStatement("General", "OK");
            m_btnCancel.Text = lp.GetStatement("General", "Cancel");
        }

        #region Interface Overrides
        /// <summary>
        /// Enter pressed anywhere on the form, including inside the text box, runs the OK logic and
        /// is consumed, so the focused control never sees it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                m_btnOK_Click(null, null);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // The trimmed text is written back into the box. Blank or whitespace-only input leaves
            // the dialog open with no result set; for example, "  " becomes empty and the click
            // does nothing.
            m_txtText.Text = m_txtText.Text.Trim();
            if (String.IsNullOrEmpty(m_txtText.Text))
                return;

            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion
    }
}
