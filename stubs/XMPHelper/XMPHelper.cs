// Stand-in for XMPHelper.dll, the native helper the XMP exporter calls to put an XMP packet
// into a media file, and for the shell's file properties that the metadata set writes the
// description into. Written from its callers: WAV and AVI get an "_PMX" RIFF chunk, MP4 and MOV
// a top-level XMP "uuid" box, both appended to the file; other files are refused. The comment
// goes to the file system's "user.xdg.comment" attribute where the system has one.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace XMPHelper
{
    public static class NativeMethods
    {
        private static readonly byte[] s_XmpUuid = { 0xBE, 0x7A, 0xCF, 0xCB, 0x97, 0xA9, 0x42, 0xE8, 0x9C, 0x71, 0x99, 0x94, 0x91, 0xE3, 0xAF, 0xAC };

        /// <summary>
        /// Both arguments are null-terminated UTF-8, as the native call took them.
        /// </summary>
        public static bool WriteXMPToFile(byte[] targetFilePath, byte[] strXMPData)
        {
            try
            {
                string path = System.Text.Encoding.UTF8.GetString(targetFilePath).TrimEnd('\0');
                byte[] xmp = System.Text.Encoding.UTF8.GetBytes(System.Text.Encoding.UTF8.GetString(strXMPData).TrimEnd('\0'));
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
                {
                    byte[] head = new byte[12];
                    fs.Read(head, 0, 12);
                    string kind = System.Text.Encoding.ASCII.GetString(head, 0, 4);
                    string type = System.Text.Encoding.ASCII.GetString(head, 4, 8);
                    BinaryWriter writer = new BinaryWriter(fs);
                    fs.Seek(0, SeekOrigin.End);
                    if (kind == "RIFF")
                    {
                        writer.Write(System.Text.Encoding.ASCII.GetBytes("_PMX"));
                        writer.Write(xmp.Length);
                        writer.Write(xmp);
                        if (xmp.Length % 2 == 1)
                            writer.Write((byte)0);
                        fs.Seek(4, SeekOrigin.Begin);
                        writer.Write((int)(fs.Length - 8));
                    }
                    else if (type.StartsWith("ftyp") || type.StartsWith("moov") || type.StartsWith("mdat") || type.StartsWith("wide"))
                    {
                        byte[] size = BitConverter.GetBytes(8 + s_XmpUuid.Length + xmp.Length);
                        Array.Reverse(size);
                        writer.Write(size);
                        writer.Write(System.Text.Encoding.ASCII.GetBytes("uuid"));
                        writer.Write(s_XmpUuid);
                        writer.Write(xmp);
                    }
                    else
                    {
                        return false;
                    }
                    writer.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int setxattr(string path, string name, byte[] value, IntPtr size, int flags);

        public static bool SetFileComment(string filePath, string comment)
        {
            try
            {
                byte[] value = System.Text.Encoding.UTF8.GetBytes(comment);
                return File.Exists(filePath) && setxattr(filePath, "user.xdg.comment", value, (IntPtr)value.Length, 0) == 0;
            }
            catch
            {
                return false;
            }
        }
    }
}
