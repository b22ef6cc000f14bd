namespace Engine.FileSystem
{
    public static class FileSystem
    {
        /// <summary>
        /// Type names of the file systems registered in IFileSystemFactory that settings name by
        /// default.
        /// </summary>
        public static class SystemNames
        {
            /// <summary>
            /// The program's own Windows file system (FileSystemProviders.WindowsFileSystemType).
            /// </summary>
            public const string FileSystem = "Windows Network File System";
        }
    }
}
