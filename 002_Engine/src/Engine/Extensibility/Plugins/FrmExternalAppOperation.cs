using System;
using System.Windows.Forms;
using Ingest.Services.UI;
using Ingest.Services;
using Engine.Utility.Language;
using Engine.Controls;

namespace Engine.Extensibility.Plugins
{
    /// <summary>
    /// Dialog for editing the settings of the external application operation
    /// </summary>
    public partial class FrmExternalAppOperation : Elnenor.Forms.ObmenoForm
    {
        #region Identity

        /// <summary>
        /// Holds the stored settings in the form "path&lt;BEL&gt;arguments&lt;BEL&gt;working dir";
        /// it is replaced only when OK passes validation.
        /// </summary>
        private string settings;

        #endregion

        #region C'Tors

        /// <summary>
        /// C'Tor
        /// </summary>
        /// <param name="settings"></param>
        public FrmExternalAppOperation(string settings)
        {
            // required by win forms designer            
            InitializeComponent();

            LocalizeUsingStatements();

            this.settings = settings;

            // A null or empty string means a new operation, so the fields stay blank instead of
            // being parsed.
            if (!string.IsNullOrEmpty(this.settings))
            {
                LoadUsingStatements();
            }
        }

        #endregion

        #region Properties

        public string Settings
        {
            get { return settings; }
        }

        #endregion

        #region UI - Localization

        private void LocalizeUsingStatements()
        {
            IObmenoLanguageProvider _ilp = ServiceLocator.GetService<IObmenoLanguageProvider>();
            // Button and label captions come from the language provider, replacing the "#" keys
            // the designer sets.
            buttonOK.Text = _ilp.GetStatement("Common", "#117");
            buttonCancel.Text = _ilp.GetStatement("Common", "#3908");
            mtsLabelExePath.Text = _ilp.GetStatement("Common", "#49338");
            mtsLabelArguments.Text = _ilp.GetStatement("ExternalApplication", "#49372");
            mtsLabelWorkingDir.Text = _ilp.GetStatement("ExternalApplication", "#49388");

            Text = _ilp.GetStatement("ExternalApplication", "#49350");
        }
        #endregion

        #region UI - Load and Save

        private void LoadUsingStatements()
        {
            // Three fields split on (char)7; fields missing from a shorter string stay blank.
            // Example: "a.exe" + BEL + "-x" + BEL + "C:\w" gives { "a.exe", "-x", "C:\w" }.
            string[] settingsArray = settings.Split(new char[] { (char)7 });
            // exe path
            textPath.Text = settingsArray[0];
            // agruments
            textArguments.Text = settingsArray.Length > 1 ? settingsArray[1] : "";
            // working dir
            textDir.Text = settingsArray.Length > 2 ? settingsArray[2] : "";
        }

        private bool SaveUsingStatements()
        {
            // make sure we grab the stuff the user wanted to type in but we didn't
            // force a change event on so it doesn't reflect in the properties of 
            // this object
            textPath.Text = textPath.Text.Trim();
            textArguments.Text = textArguments.Text.Trim();
            textDir.Text = textDir.Text.Trim();

            // Only the path is required; empty arguments and an empty working folder are still
            // stored as empty fields, so the string always keeps both separators.
            if (String.IsNullOrEmpty(textPath.Text))
            {
                IUserInterfaceService _uisCur = ServiceLocator.GetService<IUserInterfaceService>();

                _uisCur.MessageBox.Show("Please select a valid location.");
                return false;
            }

            // settings are "path<BEL>arguments<BEL>working dir"
            this.settings = textPath.Text + (char)7 + textArguments.Text + (char)7 + textDir.Text;

            return true;
        }

        private void SelectExe(object sender, EventArgs e)
        {
            // The file dialog opens in the working folder field's current value, so picking the
            // folder first points the browser there.
            string _sel = DialogHelper.SelectFile("Exe Files (*.exe)|*.exe|Bat Files (*.bat)|*.bat|All Files (*.*)|*.*",
                                          textDir.Text);
            // A null result means the user cancelled, so the existing text is kept.
            if (_sel != null)
            {
                textPath.Text = _sel;
            }
        }

        private void SelectWorkingDir(object sender, EventArgs e)
        {
            string _sel = DialogHelper.SelectFolder(textDir.Text);
            if (_sel != null)
            {
                textDir.Text = _sel;
            }
        }

        /// <summary>
        /// The dialog stays open when validation fails, so the user can correct the path.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            // if we have valid input close w/ ok response (which stores the result in settings prop)
            if (SaveUsingStatements())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #endregion
    }
}
