/*
 * Serves images and files embedded in an assembly that is loaded once from MISys.Resource.dll,
 * resolved against the current working directory. Both methods put "MISys.Resource." in front of
 * the given path, so "Icons.play.png" becomes "MISys.Resource.Icons.play.png". They return null or
 * false when no such resource exists.
 */
using System;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Drawing;

namespace Engine.Resource
{
    public class MI2ResourceManager
    {
        private static Assembly m_Resource;

        static MI2ResourceManager()
        {
            // Any load failure is swallowed and leaves m_Resource null, after which both methods
            // throw NullReferenceException on first use.
            try
            {
                String strResPath = Path.GetFullPath("MISys.Resource.dll");
                m_Resource = Assembly.LoadFile(strResPath);
            }
            catch (Exception)
            {
            }
        }

        public static Image FromResourcePath(String _resourcePath)
        {
            Stream stream = m_Resource.GetManifestResourceStream("MISys.Resource." + _resourcePath);

            if (stream == null)
            {
                return null;
            }

            Image bmp;
            using (Image src = Image.FromStream(stream))
            {
                // Copying into a new Bitmap detaches the result from the stream, which an
                // Image.FromStream image needs kept open, so the source and stream can be closed
                // below.
                bmp = new Bitmap(src);
            }
            stream.Close();

            return bmp;
        }

        public static Boolean CreateFile(String _resourcePath, String _destFilename)
        {
            Stream ins = m_Resource.GetManifestResourceStream("MISys.Resource." + _resourcePath);

            if (ins == null)
            {
                return false;
            }

            FileStream fs = new FileStream(_destFilename, FileMode.Create);

            if (fs == null)
            {
                return false;
            }

            // Copies in 1024-byte chunks until Read returns 0; FileMode.Create above overwrites
            // any existing file.
            byte[] readBytes = new byte[1024];
            while (true)
            {
                int readEle = ins.Read(readBytes, 0, 1024);
                if (readEle == 0)
                {
                    break;
                }
                fs.Write(readBytes, 0, readEle);
            }

            fs.Close();
            ins.Close();

            return true;
        }
    }
}
