/*
 * Plain holder for an FTP address, user name and password, converted to and from a single string
 * by ObmenoSerializationHelper. The settings editor, the FTP file system type and the folder
 * migration all store FTP settings in this string form. Every property defaults to null until it
 * is set.
 */
using Engine.Utility;

namespace SyvoRix.FileSystemTypes.FTP
{
    public class FTPFileSystemSettings
    {
        #region Fields

        private string m_Address = null;
        private string m_UserName = null;
        private string m_Password = null;

        #endregion

        #region Properties

        public string Address
        {
            get
            {
                return m_Address;
            }
            set
            {
                m_Address = value;
            }
        }

        public string UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
            }
        }

        public string Password
        {
            get
            {
                return m_Password;
            }
            set
            {
                m_Password = value;
            }
        }

        #endregion

        public static FTPFileSystemSettings Deserialize(string base64XML)
        {
            // Callers in this program treat a null result as "no usable settings" and choose their
            // own fallback.
            FTPFileSystemSettings settings = (FTPFileSystemSettings)ObmenoSerializationHelper.DeserializeXML(
                base64XML, typeof(FTPFileSystemSettings), true);
            return settings;
        }

        public string SerializeToBase64String()
        {
            // The output is the string form that Deserialize expects as input.
            return ObmenoSerializationHelper.SerializeToXML(
                this, true);
        }

    }// End of class.
}// End of namespace.
