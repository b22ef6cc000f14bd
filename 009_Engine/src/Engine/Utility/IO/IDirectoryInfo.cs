using System;

namespace Engine.Utility.IO
{
    /// <summary>
    /// What a file system tells about a directory.
    /// </summary>
    public interface IDirectoryInfo
    {
        bool Exists { get; }
        string Name { get; }
        DateTime LastWriteTime { get; }
        DateTime LastWriteTimeUtc { get; }
    }
}
