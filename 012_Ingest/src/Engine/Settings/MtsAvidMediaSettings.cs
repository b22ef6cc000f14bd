/*
 * Holds the Avid media layout and Interplay check-in options with their defaults, and CopyTo
 * copies every field into an existing instance.
 */
namespace Engine.Settings
{
    /// <summary>
    /// Avid media output (folder layout, AAF folder) and Interplay check-in, part of the output
    /// settings.
    /// </summary>
    public class MtsAvidMediaSettings
    {
        public bool AvidCompatibleStructure;
        public string MediaFolder;
        /// <summary>
        /// The settings pages accept 1..5000.
        /// </summary>
        public int MaxFilesPerSubFolder;
        public string AAFFolder;

        /// <summary>
        /// The fields from here on describe the Interplay connection and check-in, and they stay
        /// null until set.
        /// </summary>
        public bool EnableInterplayIntegration;
        public string WebServiceHost;
        public string WebServiceUserName;
        public string WebServicePassword;
        public string WorkgroupName;
        public string CheckinFolderPath;
        public bool EnableEditWhileIngest;
        public string PMRHostname;

        public MtsAvidMediaSettings()
        {
            // New settings start with the Avid folder layout on and 1000 files per subfolder,
            // inside the 1..5000 the pages accept.
            AvidCompatibleStructure = true;
            MaxFilesPerSubFolder = 1000;
        }

        public void CopyTo(MtsAvidMediaSettings dest)
        {
            dest.AvidCompatibleStructure = this.AvidCompatibleStructure;
            dest.MediaFolder = this.MediaFolder;
            dest.MaxFilesPerSubFolder = this.MaxFilesPerSubFolder;
            dest.AAFFolder = this.AAFFolder;
            dest.EnableInterplayIntegration = this.EnableInterplayIntegration;
            dest.WebServiceHost = this.WebServiceHost;
            dest.WebServiceUserName = this.WebServiceUserName;
            dest.WebServicePassword = this.WebServicePassword;
            dest.WorkgroupName = this.WorkgroupName;
            dest.CheckinFolderPath = this.CheckinFolderPath;
            dest.EnableEditWhileIngest = this.EnableEditWhileIngest;
            dest.PMRHostname = this.PMRHostname;
        }
    }
}
