/*
 * Decides whether a named operation may run, using settings restored from and saved to a
 * rearranged XML string. The CheckOperation overloads build on one another. The basic check passes
 * when security is off, when the session or operation is unlocked, when the operation is
 * unprotected or when the name is unknown. The password overload adds the global password, and the
 * prompt overload falls back to the UI service's window. Lock and unlock calls raise
 * OperationChanged, and settings changes raise IsActiveChanged and SettingsChanged.
 */
using Ingest.Services;
using Ingest.Services.UI;
using Engine.Utility;
using System;
using System.Collections.Generic;


namespace Engine.Security
{
    public class MISecurity : ISecurityController
    {

        #region Properties

        private MISecuritySettings m_Settings;
        private Provider<IUserInterfaceService> m_UIService;

        #endregion

        #region Events

        public event MI2SecureOperationChangedHandler OperationChanged;
        public event EventHandler IsActiveChanged;
        public event EventHandler SettingsChanged;

        #endregion

        #region Public methods

        public MISecuritySettings Settings
        {
            get
            {
                return m_Settings;
            }

            // Moves the PropertyChanged subscription to the new object so only the current
            // settings raise events; value must not be null, since the += would throw.
            private set
            {
                if (m_Settings != null)
                    m_Settings.PropertyChanged -= m_Settings_PropertyChanged;

                m_Settings = value;
                m_Settings.PropertyChanged += m_Settings_PropertyChanged;
            }
        }

        public MISecurity(string encodedSettings, Provider<IUserInterfaceService> uiServ)
        {
            m_UIService = uiServ;
            if (!string.IsNullOrEmpty(encodedSettings))
                loadSettings(encodedSettings);

            // Covers empty input as well as input that loadSettings rejects (shorter than 21
            // characters or not deserializable), so m_Settings is never left null.
            if (m_Settings == null)
                this.Settings = new MISecuritySettings();
        }

        public MISecurityResult CheckOperation(string opName)
        {
            if (m_Settings.SecurityActive == false || m_Settings.SessionUnlocked)
                return MISecurityResult.OK;

            MI2SecureOperation op = m_Settings.GetOperation(opName);

            if (op != null)
                if (op.Protect == false || op.Unlocked)
                    return MISecurityResult.OK;

            // A non-null name with no matching operation counts as unprotected; a protected,
            // locked operation, or a null name that matches nothing, falls through.
            if (opName != null && op == null)
                return MISecurityResult.OK;

            return MISecurityResult.AuthenticationRequired;
        }

        public MISecurityResult CheckOperation(string opName, string pass)
        {
            if (m_Settings.SecurityActive == false || m_Settings.SessionUnlocked)
                return MISecurityResult.OK;

            MI2SecureOperation op = m_Settings.GetOperation(opName);
            if (op != null)
                if (op.Protect == false || op.Unlocked)
                    return MISecurityResult.OK;

            if (opName != null && op == null )
                return MISecurityResult.OK;

            // Checked only after the per-operation rules, so the global password opens any
            // protected operation; anything else gives WrongPassword rather than
            // AuthenticationRequired.
            if (pass == m_Settings.GlobalPassword)
                return MISecurityResult.OK;

            return MISecurityResult.WrongPassword;
        }

        public MISecurityResult CheckOperation(object caller, string opName, string pass, bool prompt)
        {
            if (CheckOperation(opName, pass) == MISecurityResult.OK)
                return MISecurityResult.OK;

            // Only with prompt does the UI service's window decide, and its result is returned as
            // is; without prompt a failed check becomes WrongPassword.
            if (prompt)
            {
                MISecurityResult result = m_UIService.Value.ShowAuthenticationWindow(opName,
                    pass);

                return result;
            }
            return MISecurityResult.WrongPassword;
        }

        public MISecurityResult CheckOperationWithSessionUnlock(object caller, string opName, string pass, bool unlockSession)
        {
            if (CheckOperation(opName, pass) == MISecurityResult.OK)
            {
                // Once SessionUnlocked is set, every later CheckOperation returns OK until the
                // flag is cleared.
                if (unlockSession)
                    m_Settings.SessionUnlocked = true;

                return MISecurityResult.OK;
            }

            return MISecurityResult.WrongPassword;
        }

        public void LockOperation(string opName)
        {
            MI2SecureOperation op = m_Settings.GetOperation(opName);
            if (op == null)
                return;

            op.Unlocked = false;
            this.OnOperationChanged(op);
        }

        public void UnlockOperation(string opName, string pass, bool prompt)
        {
            MI2SecureOperation op = m_Settings.GetOperation(opName);
            if (op == null)
                return;

            MISecurityResult result = this.CheckOperation(this, opName, pass, prompt);
            if (result == MISecurityResult.OK)
                op.Unlocked = true;

            // Raised whether or not the unlock succeeded, so listeners must read op.Unlocked to
            // learn the outcome.
            this.OnOperationChanged(op);
        }

        public string GetSettings()
        {
            string strSettings = ObmenoSerializationHelper.SerializeToXML(m_Settings, true);
            if (strSettings == null)
                return null;

            // char + char + char adds the character codes, so the prefix is the decimal text of
            // their sum; for example, codes 100, 101 and 102 give "303".
            strSettings = (strSettings[19] + strSettings[15] + strSettings[17]).ToString() + strSettings;

            string strPartOne = strSettings.Substring(0, 13);
            string strPartTwo = strSettings.Substring(13, 7);
            string strPartThree = strSettings.Substring(20, strSettings.Length - 20);

            // Moves the first 20 characters to the end: "ABCDEFGHIJKLMNOPQRSTUVWXYZ" becomes
            // "UVWXYZ" followed by "ABCDEFGHIJKLMNOPQRST".
            strSettings = strPartThree + strPartOne + strPartTwo;

            return strSettings;
        }

        private void loadSettings(string strSettings)
        {
            if (String.IsNullOrEmpty(strSettings) || strSettings.Length < 21)
                return;

            string strPartOne = strSettings.Substring(strSettings.Length - 7, 7);
            string strPartTwo = strSettings.Substring(strSettings.Length - 20, 13);
            string strPartThree = strSettings.Substring(0, strSettings.Length - 20);

            // Undoes GetSettings by moving the last 20 characters back to the front:
            // "UVWXYZABCDEFGHIJKLMNOPQRST" gives "ABCDEFGHIJKLM" + "NOPQRST" + "UVWXYZ".
            strSettings = strPartTwo + strPartOne + strPartThree;
            // Drops the first three characters, where GetSettings placed its numeric prefix.
            strSettings = strSettings.Remove(0, 3);

            object objSettings = ObmenoSerializationHelper.DeserializeXML(strSettings, typeof(MISecuritySettings), true);

            if (objSettings == null)
                return;

            MISecuritySettings settings = objSettings as MISecuritySettings;
            if (settings != null)
                this.Settings = settings;
            OnSettingsChanged();
        }

        #endregion

        #region Private methods

        private void OnSettingsChanged()
        {
            if (this.IsActiveChanged != null)
                this.IsActiveChanged(this, EventArgs.Empty);

            if (SettingsChanged != null)
                SettingsChanged(this, EventArgs.Empty);
        }

        private void OnOperationChanged(MI2SecureOperation op)
        {
            if (OperationChanged != null)
                OperationChanged(this, op);
        }

        /// <summary>
        /// An empty PropertyName signals that all properties changed, so it is handled like a
        /// SecurityActive change; other properties raise nothing.
        /// </summary>
        private void m_Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Check for the Active property.
            if (e.PropertyName == nameof(MISecuritySettings.SecurityActive) || e.PropertyName == "")
                OnSettingsChanged();
        }

        #endregion
    }
}
