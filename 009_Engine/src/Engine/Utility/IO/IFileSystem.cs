/*
 * Abstracts file, directory and path operations behind one interface, so callers can use any file
 * system built by IFileSystemFactory without knowing its concrete type. Path helpers such as
 * Combine, GetDirectoryName and GetExtension belong to the interface, next to the separator in
 * both string and char form, rather than to static path utilities.
 */
using System;
using System.IO;

namespace Engine.Utility.IO
{
    /// <summary>
    /// Defines the common operations of a file system.
    /// </summary>
    public interface IFileSystem
    {
        string DirectorySeperator { get; }
        char DirectorySeparatorChar { get; }
        string RootDirectory { get; set; }
        bool FileExists(string filePath);
        IFileInfo GetFileInfo(string filePath);
        void CreateFile(string filePath);
        /// <summary>
        /// Takes a progress callback of Action&lt;int&gt; and a cancellation check of type
        /// Function&lt;bool&gt;, the parameterless delegate declared in the Engine namespace.
        /// </summary>
        void CopyFile(string srcPath, string destPath, Action<int> progressCallback, Function<bool> cancelCheck);
        void MoveFile(string srcPath, string destPath);
        void RenameFile(string sourceFileName, string destFileName);
        void DeleteFile(string filePath);
        bool DirectoryExists(string dirPath);
        IDirectoryInfo GetDirectoryInfo(string dirPath);
        void CreateDirectory(string dirPath);
        void DeleteDirectory(string dirPath);
        string[] GetFiles(string dirPath);
        string[] GetFiles(string dirPath, string searchPattern);
        string[] GetFiles(string dirPath, string searchPattern, SearchOption searchOption);
        string Combine(string path1, string path2);
        string Combine(params string[] paths);
        string GetDirectoryName(string filePath);
        string GetFileName(string filePath);
        string GetFileNameWithoutExtension(string filePath);
        string GetExtension(string filePath);
        string Fix(string pathOrUri);
        string FixEndString(string pathOrUri);
    }
}
