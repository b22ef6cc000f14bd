using Engine.ExternalDevice.Sony9Pin;

namespace Engine.Settings
{
    /// <summary>
    /// Deck and timing options of the batch recorder (record to tape): the serial port, the
    /// timecode read from the deck, and the leader and trailer recorded around each item.
    /// </summary>
    public class BatchRecorderSettings
    {
        public string Port;
        public int PortDelay;
        public int Preroll;
        public double Framerate;
        public TimeRequestDataType TCType;
        public bool IsDropFrame;
        public bool OnlyForOutput;
        public string LeaderVideoFile;
        /// <summary>
        /// Milliseconds.
        /// </summary>
        public int LeaderRecordDuration;
        /// <summary>
        /// Milliseconds.
        /// </summary>
        public int TrailerRecordDuration;

        public BatchRecorderSettings()
        {
            Port = Localization.Strings.COMAnyAvailable;
            PortDelay = 10;
            Preroll = 120;
            Framerate = 25;
            TCType = TimeRequestDataType.LTC_TIME;
            LeaderRecordDuration = 3000;
            TrailerRecordDuration = 5000;
        }
    }
}
