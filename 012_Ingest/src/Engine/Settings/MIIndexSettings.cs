/*
 * Settings for video index creation and an optional shared index folder; CopyTo copies all three
 * values onto an existing instance, which must not be null.
 */
namespace Engine.Settings
{
    public class MIIndexSettings
    {
        public bool EnableVideoIndexCreation;

        public bool SaveToCommonIndexFolder;
        public string CommonIndexFolderPath;

        public MIIndexSettings()
        {
        }

        public void CopyTo(MIIndexSettings dest)
        {
            dest.EnableVideoIndexCreation = this.EnableVideoIndexCreation;

            dest.SaveToCommonIndexFolder = this.SaveToCommonIndexFolder;
            dest.CommonIndexFolderPath = this.CommonIndexFolderPath;
        }
    }
}
