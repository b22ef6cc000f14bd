using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Engine.Formats
{
    /// <summary>
    /// The MediaInfo library (MediaInfo.dll; on Debian libmediainfo.so.0 from libmediainfo0v5,
    /// mapped by name in SyvoRix.exe.config): open a media file, set the Inform template, read the
    /// report. Strings cross as UTF-8 through the library's narrow-character entry points.
    /// </summary>
    public class MediaInfo : IDisposable
    {
        private const string Lib = "MediaInfo.dll";

        [DllImport(Lib)] private static extern IntPtr MediaInfoA_New();
        [DllImport(Lib)] private static extern void MediaInfoA_Delete(IntPtr handle);
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_Open(IntPtr handle, byte[] fileName);
        [DllImport(Lib)] private static extern void MediaInfoA_Close(IntPtr handle);
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_Inform(IntPtr handle, IntPtr reserved);
        [DllImport(Lib)] private static extern IntPtr MediaInfoA_Option(IntPtr handle, byte[] option, byte[] value);

        private IntPtr m_Handle;

        public MediaInfo()
        {
            m_Handle = MediaInfoA_New();
            MediaInfoA_Option(m_Handle, utf8("CharSet"), utf8("UTF-8"));
        }

        /// <summary>
        /// Opens a file; 1 when the library could read it, 0 when not.
        /// </summary>
        public int Open(string fileName)
        {
            return (int)MediaInfoA_Open(m_Handle, utf8(fileName));
        }

        public void Close()
        {
            MediaInfoA_Close(m_Handle);
        }

        public string Inform()
        {
            return text(MediaInfoA_Inform(m_Handle, IntPtr.Zero));
        }

        public string Option(string option, string value = "")
        {
            return text(MediaInfoA_Option(m_Handle, utf8(option), utf8(value)));
        }

        public void Dispose()
        {
            if (m_Handle != IntPtr.Zero)
                MediaInfoA_Delete(m_Handle);
            m_Handle = IntPtr.Zero;
        }

        private static byte[] utf8(string s)
        {
            return System.Text.Encoding.UTF8.GetBytes((s ?? "") + "\0");
        }

        private static string text(IntPtr p)
        {
            if (p == IntPtr.Zero)
                return "";
            int len = 0;
            while (Marshal.ReadByte(p, len) != 0)
                len++;
            byte[] bytes = new byte[len];
            Marshal.Copy(p, bytes, 0, len);
            return System.Text.Encoding.UTF8.GetString(bytes);
        }
    }
}
