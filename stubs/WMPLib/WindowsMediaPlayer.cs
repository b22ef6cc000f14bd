// Stand-in for WMPLib, the Windows Media Player COM control (not on this system). It keeps the
// media item it is given; it plays nothing.
namespace WMPLib
{
    public interface IWMPMedia
    {
        string sourceURL { get; }
    }

    public class WindowsMediaPlayer
    {
        private class Media : IWMPMedia
        {
            public string sourceURL { get; set; }
        }

        public IWMPMedia currentMedia { get; set; }

        public IWMPMedia newMedia(string bstrURL)
        {
            return new Media { sourceURL = bstrURL };
        }
    }
}
