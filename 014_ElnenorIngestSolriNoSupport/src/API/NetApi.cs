/*
 * Adapts FCClient to the file-system interface, so copying a file becomes an upload into a remote
 * directory. Initialize builds and configures the client from the settings object and must run
 * before CopyFile, which uses m_Client without a null check. CopyFile starts the upload with a
 * TransferHook and then blocks, polling that hook for progress, cancellation and errors. The other
 * members return fixed values, do nothing, or throw.
 */
using System;
using System.IO;
using ValnoVel;
using System.Threading;
using Engine;
using Engine.Utility;
using Engine.Utility.IO;

namespace Elnenor.Ingest.SolriNoSupport.API
{
    class NetApi : IFileSystemAPI
    {
        FCClient m_Client;
        /// <summary>
        /// Holds the hook of the latest upload; each CopyFile call replaces it.
        /// </summary>
        TransferHook m_CurrentTransfer = null;

		#region IFileSystemAPI Members

        public void Initialize(FCFileSystemSettings sett)
        {
            // The port is fixed at 21; only the host comes from the settings, and the other values
            // are copied onto the client once, here.
            m_Client = new FCClient(sett.Host, 21);            
            m_Client.UserName = sett.UserName;
            m_Client.Password = sett.Password;
            m_Client.TargetRate = sett.TargetBitrate;
            m_Client.StartRate = sett.StartBitrate;
            m_Client.UseCongestionControl = sett.UseCongestionControl;
            m_Client.VerifyIntegrity = sett.VerifyIntegrity;
            m_Client.Mode = sett.TransferMode;
        }

        public bool FileExists(string filePath)
		{
            return false;
        }

		public IFileInfo GetFileInfo(string filePath)
		{
			throw new NotImplementedException();
		}

		public void CreateFile(string filePath)
        {
        }

        public void CopyFile(string srcPath, string destPath, Action<int> progressCallback, Function<bool> cancelCheck)
        {
            m_CurrentTransfer = new TransferHook();

            m_Client.FileToTransfer = srcPath;
            // Only the directory part of destPath is used (FCClient quotes it); the file name is
            // not passed.
            m_Client.RemoteDirectory = Path.GetDirectoryName( destPath );
            m_Client.Upload(m_CurrentTransfer);
            
            // Starts at 0, so the callback first fires when Percent moves off 0; e.g. readings 0,
            // 12, 12, 40 give calls with 12 and then 40.
            var prevPercent = 0;

            // Polls every 400 ms until the hook reports completion, failure or cancellation.
            while (!m_CurrentTransfer.Cancelled && !m_CurrentTransfer.TransferCancelled && !m_CurrentTransfer.TransferComplete && !m_CurrentTransfer.TransferError)
            {
                Thread.Sleep( 400 );

				// Call cancellation delegate
				if( cancelCheck != null && cancelCheck() == true )
				{
					// Marks the hook cancelled and returns without an exception, so to the caller
					// a cancelled copy looks like a normal return.
					m_CurrentTransfer.Cancelled = true;
					return;
				}
                // Call progress callback
                if (progressCallback != null && m_CurrentTransfer.Percent != prevPercent)
                {
                    prevPercent = m_CurrentTransfer.Percent;
                    // Exceptions from the callback are swallowed so they cannot end the polling
                    // loop.
                    try
                    {
                        progressCallback( prevPercent );
                    }
					catch
					{
					}
                }
            }
            // Only TransferError raises; a transfer ended by TransferCancelled or by the hook's
            // Cancelled flag returns normally.
            if (m_CurrentTransfer.TransferError)
                throw new IOException(string.Format("The transfer of '{0}' failed ({1}): {2} {3}", srcPath, m_CurrentTransfer.ErrorCode, m_CurrentTransfer.StatusMessage, m_CurrentTransfer.ErrorMessage));
        }

        public void MoveFile(string srcPath, string destPath)
		{
			throw new NotImplementedException();
		}

		public void RenameFile(string sourceFileName, string destFileName)
		{
			throw new NotImplementedException();
		}

		public void DeleteFile(string filePath)
		{
			throw new NotImplementedException();
		}

		public bool DirectoryExists(string dirPath)
		{
            return false;
        }

		public IDirectoryInfo GetDirectoryInfo(string dirPath)
		{
			throw new NotImplementedException();
		}

		public void CreateDirectory(string dirPath)
        {
        }

        public void DeleteDirectory(string dirPath)
		{
			throw new NotImplementedException();
		}

		public string[] GetFiles(string dirPath)
		{
			throw new NotImplementedException();
		}

		public string[] GetFiles(string dirPath, string searchPattern)
		{
			throw new NotImplementedException();
		}

		public string[] GetFiles(string dirPath, string searchPattern, SearchOption searchOption)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
