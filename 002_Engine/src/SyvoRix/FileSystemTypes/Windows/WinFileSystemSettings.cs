/*
 * Holds the network address and converts it to and from text through ObmenoSerializationHelper.
 * Deserialize returns the helper's result cast to this type, and the callers shown treat null as
 * unreadable input.
 */
using Engine.Utility;

namespace SyvoRix.FileSystemTypes.Windows
{
    public class WinFileSystemSettings
    {
        private string _address;
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public static WinFileSystemSettings Deserialize(string base64XML)
        {
            WinFileSystemSettings settings = (WinFileSystemSettings)ObmenoSerializationHelper.DeserializeXML(base64XML, typeof(WinFileSystemSettings), true);
            return settings;
        }

        public string SerializeToBase64String()
        {
            return ObmenoSerializationHelper.SerializeToXML(this, true);
        }
    }
}
