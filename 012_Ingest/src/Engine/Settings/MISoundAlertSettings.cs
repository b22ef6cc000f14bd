/*
 * Sound alert options: a master switch and four per-event entries, each named in the constructor.
 * CopyTo copies values into the destination's existing entries rather than replacing them, so
 * anything holding those entries sees the new values.
 */
namespace Engine.Settings
{
    /// <summary>
    /// Sounds played on encoder and signal events, kept in Settings.xml.
    /// </summary>
    public class MISoundAlertSettings
    {
        /// <summary>
        /// One event's sound. Name is the event name the sound alerter matches.
        /// </summary>
        public class SoundEventAlert
        {
            public string Name;
            public bool Enabled;
            public string SoundFile;

            /// <summary>
            /// Leaves Name null; the named constructor below is the one that sets the event name.
            /// </summary>
            public SoundEventAlert()
            {
            }

            public SoundEventAlert(string name)
            {
                Name = name;
            }

            public void CopyTo(SoundEventAlert dest)
            {
                // Name is copied too, so dest takes the source's event name even if it was built
                // with another.
                dest.Name = this.Name;
                dest.Enabled = this.Enabled;
                dest.SoundFile = this.SoundFile;
            }
        }

        public bool EnableSoundAlerts;
        public SoundEventAlert EncoderRun;
        public SoundEventAlert EncoderStop;
        public SoundEventAlert VidSigLost;
        public SoundEventAlert AudSigLost;

        public MISoundAlertSettings()
        {
            EncoderRun = new SoundEventAlert("EncoderRun");
            EncoderStop = new SoundEventAlert("EncoderStop");
            VidSigLost = new SoundEventAlert("VidSigLost");
            AudSigLost = new SoundEventAlert("AudSigLost");
        }

        public void CopyTo(MISoundAlertSettings dest)
        {
            dest.EnableSoundAlerts = this.EnableSoundAlerts;
            // Requires all four of dest's entries to be non-null, as its constructor creates them;
            // a null entry here throws.
            this.EncoderRun.CopyTo(dest.EncoderRun);
            this.EncoderStop.CopyTo(dest.EncoderStop);
            this.VidSigLost.CopyTo(dest.VidSigLost);
            this.AudSigLost.CopyTo(dest.AudSigLost);
        }
    }
}
