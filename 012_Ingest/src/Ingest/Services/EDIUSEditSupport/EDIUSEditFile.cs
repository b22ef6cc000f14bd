/*
 * Feeds the bytes of one media file, while it is still being written, to the native index writer
 * in gemxfidx.dll. CreateIndexFile opens a native handle and, unless SafeCopyEnabled is set, a
 * shared read stream on the source. UpdateIndexFile then pushes chunks, either read from that
 * stream at its current position or handed in by the caller, and UpdateToEnd repeats the read
 * until nothing is left. Every public operation locks m_SyncObj, and the error counters are left
 * for the owner to judge when to give up.
 */
using System;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using Engine.Encoding;
using System.Security.Cryptography;
using Engine;
using Engine.Utility;
using Engine.Settings;


namespace Ingest.Services.EDIUSEditSupport
{
	class EDIUSEditFile : IDisposable
	{
		#region Win32 API Imports

		[DllImport("gemxfidx.dll", EntryPoint = "GEMXF_Open")]
		static extern int GEMXF_Open(
			[MarshalAs(UnmanagedType.LPWStr)] string fileName,
			ref IntPtr pHandle);

		[DllImport("gemxfidx.dll", EntryPoint = "GEMXF_PutStream")]
		static extern int GEMXF_PutStream(IntPtr pHandle, byte[] pData, int dwData);

		[DllImport("gemxfidx.dll", EntryPoint = "GEMXF_Close")]
		static extern int GEMXF_Close(IntPtr pHandle);

		#endregion Win32 API Imports


		#region Private Properties

		BinaryReader m_SourceReader;
		FileStream m_SourceStream;
		string m_FilePath;
		IntPtr m_IndexHandle;
		bool m_IsFileClosed;
		FileInfo m_SourceFileInfo;
		/// <summary>
		/// Total bytes handed to the native writer so far, which callers compare with
		/// CurrentFileSize to see how much is still unread.
		/// </summary>
		long m_LastPos;
		object m_SyncObj;

		#endregion Private Properties


		#region Public Properties
		public string TempFile { get; private set; }
		public string SourceFilePath { get { return m_FilePath; } }
		public bool IsFileClosed { get { return m_IsFileClosed; } }
		public bool IsInitialized { get; private set; }
		public int InitErrorCount { get; private set; }
		public int ReadErrorCount { get; private set; }
		public int UpdateErrorCount { get; private set; }
		public long CurrentFileSize
		{
			get
			{
				if (m_SourceFileInfo != null)
				{
					// Refresh is needed because FileInfo caches the length and the file keeps
					// growing; returns 0 before CreateIndexFile or after the streams are closed.
					m_SourceFileInfo.Refresh();
					return m_SourceFileInfo.Length;
				}
				return 0;
			}
		}
		public long LastPosition { get { return m_LastPos; } }

		public bool SafeCopyEnabled { get; set; }

		#endregion Public Properties


		#region Constructors

		public EDIUSEditFile(string filePath)
			: this(filePath, null)
		{ }

		public EDIUSEditFile(string filePath, string tempFile)
		{
			this.m_IndexHandle = IntPtr.Zero;
			m_SyncObj = new object();

			this.m_FilePath = filePath;

			this.TempFile = tempFile;
		}


		#endregion Constructors

		#region Public Methods

		public void SetFileClosed()
		{
			m_IsFileClosed = true;
		}

		public bool CreateIndexFile()
		{
			lock (m_SyncObj)
			{
				try
				{
					// Init source reader
					if (!SafeCopyEnabled)
					{
						// FileShare.ReadWrite lets this reader open the file while another process
						// still has it open for writing.
						m_SourceStream = new FileStream(m_FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
						m_SourceReader = new BinaryReader(m_SourceStream);
						m_SourceFileInfo = new FileInfo(m_FilePath);
					}

					int iret = GEMXF_Open(this.m_FilePath, ref this.m_IndexHandle);
					if (iret != 0)
					{
						// InitErrorCount counts consecutive failures, since a success resets it to
						// 0; closing the streams lets the next attempt reopen them from the start.
						this.InitErrorCount++;
						closeStreams();
						return false;
					}

					this.InitErrorCount = 0;
				}
				catch (Exception ex)
				{
					this.InitErrorCount++;
					closeStreams();
					return false;
				}

				IsInitialized = true;
			}
			return true;
		}

		public bool CloseIndexFile()
		{
			lock (m_SyncObj)
			{
				try
				{
					var result = GEMXF_Close(this.m_IndexHandle);
					// The handle is cleared whatever the result, so Dispose will not close it a
					// second time.
					m_IndexHandle = IntPtr.Zero;
					return result == 0;
				}
				catch (Exception ex)
				{
					return false;
				}
			}
		}


		/// <summary>
		/// Update index file from source file.
		/// </summary>
		/// <param name="maxBytes">It must be up to 3,145,728 bytes</param>
		public bool UpdateIndexFile(int maxBytes = 3145728)
		{
			lock (m_SyncObj)
			{
				try
				{
					// ReadBytes returns an empty array at end of stream, which returns false and
					// ends the UpdateToEnd loop.
					byte[] buff = m_SourceReader.ReadBytes(maxBytes);
					if (buff == null || buff.Length == 0)
					{
						return false;
					}
					m_LastPos += buff.Length;
					var result = GEMXF_PutStream(this.m_IndexHandle, buff, buff.Length);
					// Only results 0x1000001 or 0x1000002 reset UpdateErrorCount; any other value
					// increments it, but the method still returns true because the read succeeded.
					if (result == 0x1000001 || result == 0x1000002)
					{
						UpdateErrorCount = 0;
					}
					else
					{
						UpdateErrorCount++;
					}

					return true;
				}
				catch (Exception ex)
				{
					ReadErrorCount++;
					return false;
				}
			}
		}


		/// <summary>
		/// Update index file from the data.
		/// </summary>
		public bool UpdateIndexFile(byte[] data, int dataLength)
		{
			lock (m_SyncObj)
			{
				try
				{
					if (data == null || data.Length == 0)
					{
						return false;
					}
					// Advances by the array's length, and returns false for null or empty data
					// without calling the native writer.
					m_LastPos += data.Length;
					var result = GEMXF_PutStream(this.m_IndexHandle, data, dataLength);
					if (result == 0x1000001 || result == 0x1000002)
					{
						UpdateErrorCount = 0;
					}
					else
					{
						UpdateErrorCount++;
					}

					return true;
				}
				catch (Exception ex)
				{
					ReadErrorCount++;
					return false;
				}
			}
		}


		/// <summary>
		/// Continue updating until it reach to the end of file.
		/// Max read length each time 3,145,728 bytes.
		/// </summary>
		/// <param name="partWaitDuration">Delay time in milliseconds after reading each 3,145,728 bytes</param>
		public bool UpdateToEnd(int partWaitDuration = 1, int readPartSize = 3145728)
		{
			lock (m_SyncObj)
			{
				try
				{
					if (!IsInitialized)
					{
						// Monitor locks are re-entrant, so calling CreateIndexFile and
						// UpdateIndexFile while already holding m_SyncObj does not deadlock.
						CreateIndexFile();
					}

					// Returns true once a chunk read returns false, whether that was end of file
					// or a caught read error; returns false only when initialisation fails or an
					// exception escapes.
					if (IsInitialized) while (UpdateIndexFile(readPartSize))
					{
						System.Threading.Thread.Sleep(partWaitDuration);
					}
					else { return false; }
				}
				catch (Exception ex)
				{
					return false;
				}
			}
			return true;
		}

		public void Dispose()
		{
			lock (m_SyncObj)
			{
				try
				{
					if (this.m_IndexHandle != IntPtr.Zero)
					{
						this.CloseIndexFile();
					}
					closeStreams();
				}
				catch (Exception ex)
				{
				}
			}
		}

		private void closeStreams()
		{
			try
			{
				if (m_SourceStream != null)
				{
					m_SourceStream.Close();
					m_SourceStream = null;
				}
				if (m_SourceReader != null)
				{
					m_SourceReader.Dispose();
					m_SourceReader = null;
				}
				m_SourceFileInfo = null;
			}
			catch (Exception ex)
			{
			}
		}
		#endregion Public Methods
	}
}
