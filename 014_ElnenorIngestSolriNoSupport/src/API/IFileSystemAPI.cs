/*
 * Declares the file and directory operations that a transfer backend offers to the ingest code,
 * set up once through Initialize with the shared transfer settings object.
 */
using System;
using System.IO;
using Engine;
using Engine.Utility;
using Engine.Utility.IO;

namespace Elnenor.Ingest.SolriNoSupport.API
{
    interface IFileSystemAPI
    {
        void Initialize(FCFileSystemSettings sett);

        /* File */
        Boolean FileExists(string filePath);
		IFileInfo GetFileInfo(string filePath);
		void CreateFile(string filePath);
        /// <summary>
        /// Reports progress through progressCallback and polls cancelCheck so a caller can stop a
        /// running copy; the implementation shown accepts null for either.
        /// </summary>
        void CopyFile(string srcPath, string destPath, Action<int> progressCallback, Function<bool> cancelCheck);
        void MoveFile(string srcPath, string destPath);
		void RenameFile(string sourceFileName, string destFileName);
		void DeleteFile(string filePath);

        /* Dir */
        Boolean DirectoryExists(string dirPath);
		IDirectoryInfo GetDirectoryInfo(string dirPath);
		void CreateDirectory(string dirPath);
        void DeleteDirectory(string dirPath);
        String[] GetFiles(string dirPath);
        String[] GetFiles(string dirPath, string searchPattern);
        String[] GetFiles(string dirPath, string searchPattern, SearchOption searchOption);
    }
}
