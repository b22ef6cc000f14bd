/*
 * Bundles a capture list with batch capture settings; the constructor creates the settings object,
 * while CaptureList stays null until assigned.
 */
namespace Engine.Settings
{
    public class MI2BatchCaptureSettingsEx
    {
        #region Variables

        public Ingest.Batch.BatchCapture.CaptureList CaptureList;
        public Engine.Settings.BatchCaptureSettings Settings;

        #endregion

        public MI2BatchCaptureSettingsEx()
        {
            Settings = new Engine.Settings.BatchCaptureSettings();
        }
    }
}
