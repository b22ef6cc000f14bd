/*
 * Stores a playback choice among Ingest, SistemDeafult and UserSelected, along with a player path
 * and parameters; a new instance starts at SistemDeafult, and CopyTo copies all three fields.
 */
namespace Engine.Settings
{
    public class MIPlaybackSettings
    {
        public enum PlaybackOption
        {
            Ingest,
            SistemDeafult,
            UserSelected
        }

        public PlaybackOption PlayerChoice;
        public string PlayerPath;
        public string Parameters;

        public MIPlaybackSettings()
        {
            PlayerChoice = PlaybackOption.SistemDeafult;
        }

        public void CopyTo(MIPlaybackSettings dest)
        {
            dest.PlayerChoice = this.PlayerChoice;
            dest.PlayerPath = this.PlayerPath;
            dest.Parameters = this.Parameters;
        }
    }
}
