namespace Engine.Utility.IO
{
    /// <summary>
    /// Describes a file in a file system.
    /// </summary>
    public interface IFileInfo
    {
        /// <summary>
        /// Exists lets callers tell whether Length is meaningful for a missing file.
        /// </summary>
        string Name { get; }
        bool Exists { get; }
        long Length { get; }
    }
}
