using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Engine.Security
{
    /// <summary>
    /// Security settings, stored (encoded by MISecurity) in ApplicationSettings.SecuritySettings:
    /// whether security is on, the global password and the protected operations.
    /// PropertyChanged names the changed property, or "" once after an EndUpdate.
    /// </summary>
    public class MISecuritySettings : INotifyPropertyChanged
    {
        private bool m_SecurityActive;
        private bool m_SessionUnlocked;
        private string m_GlobalPassword;
        private int m_UpdateCount;
        private bool m_ChangedInUpdate;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool SecurityActive
        {
            get { return m_SecurityActive; }
            set { m_SecurityActive = value; OnPropertyChanged(nameof(SecurityActive)); }
        }

        /// <summary>
        /// Every operation passes while the session is unlocked; not stored.
        /// </summary>
        [XmlIgnore]
        public bool SessionUnlocked
        {
            get { return m_SessionUnlocked; }
            set { m_SessionUnlocked = value; OnPropertyChanged(nameof(SessionUnlocked)); }
        }

        public string GlobalPassword
        {
            get { return m_GlobalPassword; }
            set { m_GlobalPassword = value; OnPropertyChanged(nameof(GlobalPassword)); }
        }

        public List<MI2SecureOperation> Operations;

        public MISecuritySettings()
        {
            Operations = new List<MI2SecureOperation>();
        }

        public MI2SecureOperation GetOperation(string opName)
        {
            return Operations.Find(op => op.Name == opName);
        }

        public bool IsProtected(string opName)
        {
            MI2SecureOperation op = GetOperation(opName);
            return op != null && op.Protect;
        }

        /// <summary>
        /// Holds PropertyChanged back until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        public void EndUpdate()
        {
            if (m_UpdateCount > 0 && --m_UpdateCount == 0 && m_ChangedInUpdate)
            {
                m_ChangedInUpdate = false;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
            }
        }

        private void OnPropertyChanged(string name)
        {
            if (m_UpdateCount > 0)
                m_ChangedInUpdate = true;
            else
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
