/*
 * Defines the transfer configuration: a daily preferred time window in minutes since midnight, a
 * concurrency limit, an optional action, and a list of per-folder destinations. CopyTo on
 * TransferSettings also copies each folder entry into a new TransferFolderSettings, so the source
 * and destination do not share folder objects. Setting Enabled raises OnUpdate.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Engine.Settings;

namespace Ingest.Services.Transfer
{
    public class TransferFolderSettings
    {
        public string Folder;
        public TransferTimeTypes TransferTimeType;
        public bool TransferToLocalOrNetwork;
        public string Address;
        public string Username;
        public string Password;
        public int MinutesAfterCreation;
        public bool DeleteAfterTransfer;
        public string FileSystemName;
        public string FileSystemSettings;

        public TransferFolderSettings()
        {
            // By default a folder transfers one minute after creation, inside the preferred
            // window, and keeps the source files.
            TransferTimeType = TransferTimeTypes.BetweenThePreferredTransferTimes;
            MinutesAfterCreation = 1;
            TransferToLocalOrNetwork = true;
            DeleteAfterTransfer = false;
            FileSystemName = Engine.FileSystem.FileSystem.SystemNames.FileSystem;
        }

        /// <summary>
        /// Copies every field, so the destination ends up matching this instance.
        /// </summary>
        public void CopyTo(TransferFolderSettings _dest)
        {
            _dest.Folder = Folder;
            _dest.TransferTimeType = TransferTimeType;
            _dest.MinutesAfterCreation = MinutesAfterCreation;
            _dest.TransferToLocalOrNetwork = TransferToLocalOrNetwork;
            _dest.Address = Address;
            _dest.Username = Username;
            _dest.Password = Password;
            _dest.DeleteAfterTransfer = DeleteAfterTransfer;
            _dest.FileSystemName = FileSystemName;
            _dest.FileSystemSettings = FileSystemSettings;
        }
    }

    public class TransferSettings
    {
        bool m_Enabled;
        public int PreferredTransferStartTime;
        public int PreferredTransferFinishTime;
        public List<TransferFolderSettings> TransferFolders;
        public bool RunAction;
        public int MaxConcurrentTransfers;
        MI2Action m_Action;

        /// <summary>
        /// In this code it is raised only by the Enabled setter, with null event arguments.
        /// </summary>
        public event EventHandler OnUpdate;

        public TransferSettings()
        {
            TransferFolders = new List<TransferFolderSettings>();
            PreferredTransferStartTime = 0;
            // The window is counted in minutes since midnight, so 0 to 180 is 00:00 to 03:00.
            PreferredTransferFinishTime = 3 * 60;
            MaxConcurrentTransfers = 1;
        }

        /// <summary>
        /// Enabled and Action are set through their properties, so the destination raises its own
        /// OnUpdate and gets its own MI2Action copy.
        /// </summary>
        public void CopyTo(TransferSettings _dest)
        {
            _dest.Enabled = Enabled;
            _dest.PreferredTransferStartTime = PreferredTransferStartTime;
            _dest.PreferredTransferFinishTime = PreferredTransferFinishTime;
            _dest.RunAction = RunAction;
            _dest.Action = Action;
            _dest.MaxConcurrentTransfers = MaxConcurrentTransfers;

            // Clearing first makes the destination hold only the copied folders, with no leftovers
            // from earlier entries.
            _dest.TransferFolders.Clear();
            foreach (TransferFolderSettings transferFolder in TransferFolders)
            {
                TransferFolderSettings newTransferFolderSettings = new TransferFolderSettings();
                transferFolder.CopyTo(newTransferFolderSettings);
                _dest.TransferFolders.Add(newTransferFolderSettings);
            }
        }

		public bool Enabled
		{
			get { return m_Enabled; }
			set
			{
				m_Enabled = value;
				OnUpdate?.Invoke(this, null);
			}
		}

        /// <summary>
        /// Computed from the clock, so it is left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public bool IsCurrentTimeBetweenPreferedTimes
        {
            get
            {
                // Only hours and minutes count, so 14:30 gives 14 * 60 + 30 = 870.
                int currentMinutes = DateTime.Now.Hour * 60 + DateTime.Now.Minute;

                // When start is after finish the window crosses midnight. For example, start 1320
                // (22:00) and finish 180 (03:00) match at 23:00 (1380 >= 1320) and at 02:00 (120
                // <= 180). Both ends are inclusive.
                if (PreferredTransferStartTime <= PreferredTransferFinishTime)
                    return PreferredTransferStartTime <= currentMinutes && currentMinutes <= PreferredTransferFinishTime;
                else
                    return PreferredTransferStartTime <= currentMinutes || currentMinutes <= PreferredTransferFinishTime;
            }
        }

        public MI2Action Action
        {
            get
            {
                return m_Action;
            }
            set
            {
                // A non-null value is copied field by field into a new MI2Action, so later
                // assigning the passed object's fields does not change this setting.
                if (value == null)
                    m_Action = null;
                else
                {
                    m_Action = new MI2Action();
                    m_Action.ActionType = value.ActionType;
                    m_Action.Block = value.Block;
                    m_Action.Parameters = value.Parameters;
                    m_Action.Program = value.Program;
                    m_Action.Name = value.Name;
                }
            }
        }

        /// <summary>
        /// Rejects a folder that overlaps an existing entry in either direction by substring. For
        /// example, "D:\In" is refused if "D:\In\A" is already listed. With no folders configured,
        /// any candidate is accepted.
        /// </summary>
        public bool CheckTransferFolderCandicate(string _folder)
        {
            foreach (TransferFolderSettings transferFolderSettings in TransferFolders)
            {
                if (transferFolderSettings.Folder.Contains(_folder) ||
                    _folder.Contains(transferFolderSettings.Folder))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
