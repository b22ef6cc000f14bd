/*
 * Upgrades transfer folders that have no serialized file system settings yet. Each such folder
 * gets a file system type name and a settings string built from its Address, Username and
 * Password. TransferToLocalOrNetwork decides between Windows and FTP. The method returns whether
 * any folder was changed.
 */
using Ingest.Services.Transfer;
using SyvoRix.FileSystemTypes.Windows;

namespace TransferSettingsMigration
{
    class TransferSettingsMigrator
    {
        internal static bool MigrateTransferFolders(TransferSettings settings)
        {
            bool hasChanged = false;

            for (int i = 0; i < settings.TransferFolders.Count; i++)
            {
                // The cast assumes every entry is a TransferFolderSettings; any other entry throws
                // InvalidCastException.
                TransferFolderSettings transferFolder = (TransferFolderSettings)settings.TransferFolders[i];
                // Folders that already have settings are skipped, so a second run changes nothing
                // and returns false.
                if (string.IsNullOrEmpty(transferFolder.FileSystemSettings) == true)
                {
                    if (transferFolder.TransferToLocalOrNetwork == true)
                    {
                        // Windows settings carry only the address; the folder's credentials are
                        // not copied.
                        SyvoRix.FileSystemTypes.Windows.WinFileSystemSettings serializedSettings = new SyvoRix.FileSystemTypes.Windows.WinFileSystemSettings();
                        serializedSettings.Address = transferFolder.Address;

                        transferFolder.FileSystemName = new FileSystemProviders.WindowsFileSystemType().TypeName;
                        transferFolder.FileSystemSettings = serializedSettings.SerializeToBase64String();
                    }
                    else
                    {
                        SyvoRix.FileSystemTypes.FTP.FTPFileSystemSettings serializedSettings = new SyvoRix.FileSystemTypes.FTP.FTPFileSystemSettings();
                        serializedSettings.Address = transferFolder.Address;
                        serializedSettings.UserName = transferFolder.Username;
                        serializedSettings.Password = transferFolder.Password;

                        // The type name is read from a new registration instance, so it matches
                        // what FtpFileSystemType reports ("FTP").
                        transferFolder.FileSystemName = new FtpFileSystemRegistration.FtpFileSystemType().TypeName;
                        transferFolder.FileSystemSettings = serializedSettings.SerializeToBase64String();
                    }
                    hasChanged = true;
                }
            }

            return hasChanged;
        }
    }
}
