using Engine.Formats;

namespace SyvoRix.Forms
{
    /// <summary>
    /// Reads a media file's frame rate and duration (milliseconds) through MediaInfo. Analyze
    /// throws when the file gives no information.
    /// </summary>
    public class MediaFileAnalyzer
    {
        public double FrameRate { get; private set; }

        public int Duration { get; private set; }

        public void Analyze(string fileName)
        {
            MediaInformation info = ElnenorMediaInfo.GetMediaInfo(fileName);
            if (info == null)
                throw new System.IO.InvalidDataException(fileName);
            FrameRate = info.FrameRate;
            Duration = info.Duration;
        }
    }
}
