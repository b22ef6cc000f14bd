using System.Collections.Generic;

namespace Engine.Settings
{
    /// <summary>
    /// One recipient of the snapshot e-mails.
    /// </summary>
    public class ObmenoEmailAdressItem
    {
        public string Address { get; set; }
    }

    /// <summary>
    /// Snapshot options kept in Settings.xml: whether a snapshot is sent by e-mail, and to whom.
    /// </summary>
    public class ObmenoSnapshotGeneralSettings
    {
        public bool SendAsEmail;
        public List<ObmenoEmailAdressItem> EmailList;

        public ObmenoSnapshotGeneralSettings()
        {
            EmailList = new List<ObmenoEmailAdressItem>();
        }

        public void CopyTo(ObmenoSnapshotGeneralSettings dest)
        {
            dest.SendAsEmail = this.SendAsEmail;
            dest.EmailList = new List<ObmenoEmailAdressItem>();
            foreach (ObmenoEmailAdressItem item in this.EmailList)
            {
                dest.EmailList.Add(new ObmenoEmailAdressItem { Address = item.Address });
            }
        }
    }
}
