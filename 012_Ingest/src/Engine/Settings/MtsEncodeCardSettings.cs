namespace Engine.Settings
{
    /// <summary>
    /// Capture card options kept in Settings.xml: timecode-synced encoder actions and the cards
    /// re-initialised before each run.
    /// </summary>
    public class MtsEncodeCardSettings
    {
        public bool SyncEncoderActions;
        /// <summary>
        /// Milliseconds added to the nearest common timecode of a synced action.
        /// </summary>
        public int SyncEncoderActionsDelay;

        public bool ReinitDecklinkOnRun;
        public bool ReinitOspreyOnRun;
        public bool ReinitDRCOnRun;

        public MtsEncodeCardSettings()
        {
            SyncEncoderActionsDelay = 500;
        }

        public void CopyTo(MtsEncodeCardSettings dest)
        {
            dest.SyncEncoderActions = this.SyncEncoderActions;
            dest.SyncEncoderActionsDelay = this.SyncEncoderActionsDelay;
            dest.ReinitDecklinkOnRun = this.ReinitDecklinkOnRun;
            dest.ReinitOspreyOnRun = this.ReinitOspreyOnRun;
            dest.ReinitDRCOnRun = this.ReinitDRCOnRun;
        }
    }
}
