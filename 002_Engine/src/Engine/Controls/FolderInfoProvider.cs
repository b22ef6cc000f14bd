/*
 * Lists the logical drives and the subdirectories of a path through System.IO.Directory.
 */
using System;

namespace Engine.Controls
{
    public class FolderInfoProvider : IFolderInfoProvider
    {
        public string[] GetDrives()
        {
            return System.IO.Directory.GetLogicalDrives();
        }

        public string[] GetSubDirectories(string _path)
        {
            try
            {
                return System.IO.Directory.GetDirectories(_path);
            }
            catch (Exception)
            {
                // Any failure, such as a missing path or denied access, returns null rather than
                // an empty array.
                return null;
            }
            
        }
    }
}
