using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Engine.Security
{
    /// <summary>
    /// The security settings: whether security is on, the global password and the protected
    /// operations. Saved as XML by the security controller.
    /// </summary>
    [Serializable]
    public class MISecuritySettings : INotifyPropertyChanged
    {
        private bool m_SecurityActive;
        private string m_GlobalPassword;
        private int m_UpdateCount;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool SecurityActive
        {
            get { return m_SecurityActive; }
            set { m_SecurityActive = value; OnPropertyChanged(nameof(SecurityActive)); }
        }

        public string GlobalPassword
        {
            get { return m_GlobalPassword; }
            set { m_GlobalPassword = value; OnPropertyChanged(nameof(GlobalPassword)); }
        }

        public List<MI2SecureOperation> Operations { get; set; } = new List<MI2SecureOperation>();

        /// <summary>
        /// Set for the running session once the password was given; not saved.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool SessionUnlocked { get; set; }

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
        /// Holds back PropertyChanged until the matching EndUpdate, which raises it once for all.
        /// </summary>
        public void BeginUpdate()
        {
            m_UpdateCount++;
        }

        public void EndUpdate()
        {
            if (m_UpdateCount > 0 && --m_UpdateCount == 0)
                OnPropertyChanged("");
        }

        private void OnPropertyChanged(string name)
        {
            if (m_UpdateCount == 0)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// An operation that security can protect, and whether it is unlocked.
    /// </summary>
    [Serializable]
    public class MI2SecureOperation
    {
        public string Name { get; set; }
        public bool Protect { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public bool Unlocked { get; set; }

        public MI2SecureOperation()
        {
        }

        public MI2SecureOperation(string name, bool protect, bool unlocked)
        {
            Name = name;
            Protect = protect;
            Unlocked = unlocked;
        }
    }
}
