using Engine.Settings;
using Engine.Utility;
using Engine.Utility.Language;
using System;
using System.IO;
using MI2Database;
using Ingest.Encoding;
using Ingest.Services;
using Ingest.Services.SafeCopy;
using Ingest.Services.SequentialFill;

namespace Engine.Encoding
{
	/// <summary>
	/// This class is used to retrieve the FilePath of the output profile
	/// </summary>
	public class EncoderProfileOutput : IFilePathProvider
	{
		private IIngestProfile m_Profile;
        private MI2OutputSettings m_Settings;
		private IObmenoLanguageProvider m_Language;
		private IReportRepository m_Reports;
		private IIngestManager m_IngestManager;
        private Provider<IMtsSafeCopyManager> m_SafeCopy;
        private Provider<ISequentialFillService> m_SequentialFill;

        /// <summary>
        /// Settings for Output
        /// </summary>
        public MI2OutputSettings Settings
        {
            get { return this.m_Settings; }
            set { this.m_Settings = value; }
        }
		
		/// <summary>
		/// default class constructor
		/// </summary>
		/// <param name="profile"></param>
		/// <param name="lang"></param>
		/// <param name="reportRep"></param>
		/// <param name="mng"></param>
		/// <param name="safeCopy"></param>
		/// <param name="seqFill"></param>
		public EncoderProfileOutput(IIngestProfile profile, IObmenoLanguageProvider lang, IReportRepository reportRep,
			IIngestManager mng, Provider<IMtsSafeCopyManager> safeCopy, Provider<ISequentialFillService> seqFill)
		{ 
			m_Profile = profile;
			m_Language = lang;
			m_Reports = reportRep;
			m_IngestManager = mng;
			m_SafeCopy = safeCopy;
			m_SequentialFill = seqFill;
			
			this.m_Settings = new MI2OutputSettings();
		}
		
		/// <summary>
		/// Determines the next output file path and checks that disk space is available for it
		/// </summary>
		/// <param name="_filePath"></param>
		/// <param name="timeValue"></param>
		/// <returns></returns>
		public bool PrepareNextFilePath(out string _filePath, DateTime timeValue)
		{
            _filePath = GetNextFilePath(timeValue);

			_filePath = m_Profile.CurrentFormatHelper.PrepareNextFilePath(
				m_Settings, _filePath, m_Profile.Compression);

			bool isMultiFile = m_Profile.CurrentFormatHelper.IsMultiFile;

            // P2 output is treated as multi-file, so safe copy never wraps it.
            if (m_Profile.Compression.IsP2())
            {
                isMultiFile = true;
            }

			// Only single-file output goes through safe copy, and AddFile's result then becomes
			// the returned path.
			if (!isMultiFile && _filePath != null && m_Settings.UseSafeCopy)
			{
				_filePath = m_SafeCopy.Value.AddFile(m_Profile, _filePath);
			}

			bool cancel = false;
			bool val = false;

			try
			{
				// GetPathRoot throws on a path with invalid characters. Any exception here is
				// reported and returns false instead of propagating.
				val = ObmenoFileHelper.DiskSpaceIsAvailable(Path.GetPathRoot(_filePath));
			}

			catch(Exception ex)
			{
				cancel = true;
				m_Reports.Error(m_Profile.Encoder.Name + " - " + m_Profile.Compression.Name,ex.Message);
			}
			
			// True only when the space check ran without error and reported space available.
			return !cancel & val;
		}
		
		/// <summary>
		/// convenience method for calling GetNextFilePath(timeValue)
		/// uses current date
		/// </summary>
		/// <returns></returns>
		public string GetNextFilePath()
		{
			DateTime timeValue = DateTime.Now;
            return this.GetNextFilePath(timeValue);
		}
        
		
		public string GetNextFilePath(DateTime timeVal)
		{
			m_Profile.Tags.Name = m_Settings.Filename;
			m_Profile.Tags["ProjectName"] = m_IngestManager.ProjectSettings.Name;
			// set folder from project, or from sequential fill service.
			string folder = null;

			if (m_IngestManager.ApplicationSettings.SequentialFillSettings.Enabled)
			{
				// When sequential fill finds no free folder, this is reported and the output falls
				// back to the profile folder rather than stopping.
				folder = m_SequentialFill.Value.GetAvailableFolder();

				if (folder ==  null)
				{
					m_Reports.Error(m_Profile.Encoder.Name + " - " + m_Profile.Compression.Name, 
                        m_Language.GetStatement(CoreStatementId.GeneralError, "no available destination folder."));

					folder = m_Settings.Folder.Folder;
				}
			}

			else
			{
				folder = m_Settings.Folder.Folder;
		    }
			
			// add trailing '\'
			folder = folder.TrimEnd(new char[] { '\\' });
			folder += '\\';

			return this.checkNewFilename(folder, 
				m_Profile.Tags.GetDecodedText(timeVal), m_Profile.Tags["FileExt"]);
		}

		#region Private Methods
		
		/// <summary>
		/// checks and creates folders to store file.
		/// If file exists, rename
		/// </summary>
		/// <param name="_folder"></param>
		/// <param name="_filename"></param>
		/// <param name="_ext"></param>
		/// <returns></returns>
		private string checkNewFilename(string _folder, string _filename, string _ext)
		{
			// We need to check that no invalid characters are in the filename
			_filename = MtsFileHelper.ReplaceInvalidChars(_filename,'_');
			// A backslash at index 0 is not > 0, so a leading "\" stays part of the file name
			// rather than becoming a path part.
			int lastBackSlashInFilename = _filename.LastIndexOf('\\');
			string fullFilenamePart = "";
			string pathPart="";


			// Is there's no backslash, then the entire filename is valid
			if (lastBackSlashInFilename > 0)
			{
				// anything after the last backslash is the valid filename
				fullFilenamePart = _filename.Substring(
					lastBackSlashInFilename + 1
					, _filename.Length - lastBackSlashInFilename -1);
				// anything before any other part of the path/filename
				pathPart = _filename.Substring(0, lastBackSlashInFilename+1);
			}
			else
			{
				fullFilenamePart = _filename;
			}
			fullFilenamePart = ObmenoFileHelper.TrimFilePath(fullFilenamePart);

			// does the path+filename+extension exceed 255 total?
			// If so, remove the path as it can be too long for some media.
			if (pathPart.Length + fullFilenamePart.Length > 255)
			{
				_filename = fullFilenamePart;
			}
			else
			{
				// reconstruct the filename
				_filename = pathPart + fullFilenamePart;
			}

			if (_folder.Length + _filename.Length > 255)
			{
				// trim the path to be less than the root drive + 3 chars
				if (_folder.Length > 248)
					_folder = Path.GetPathRoot(_folder.Substring(0, 248));

				// The target is 250 characters in total, not 255, so the name loses the overflow
				// plus a margin, e.g. folder 100 + name 170 trims 20 characters from the end of
				// the name.
				int charCountToTrim = _folder.Length + _filename.Length - 250;

				if (charCountToTrim > 0)
					_filename = _filename.Remove(_filename.Length - charCountToTrim, charCountToTrim);
			}

			// An empty name can result from trimming or from empty tags; a timestamp with invalid
			// characters replaced is used instead so the path still names a file.
			if (_filename == "")
			{
				DateTime fileSystemTimestamp = DateTime.Now;
				_filename = MtsFileHelper.ReplaceInvalidChars(fileSystemTimestamp.ToString(), '_');
			}

			string newPath1 = Path.GetDirectoryName(_folder + _filename);
			
			DirectoryInfo newDir = new DirectoryInfo(newPath1);
			
			// Auto-numbering is checked against newDir, which is built from the un-numbered path,
			// and the returned path's folder is never fed back into newDir.
			string fileNameWithTags = checkAutoNumberingTags(Path.GetFileName(_filename + _ext), newDir.FullName);

			if(fileNameWithTags!=null)
			{
				_filename = Path.GetFileNameWithoutExtension(fileNameWithTags);
				newPath1 = Path.GetDirectoryName(fileNameWithTags);
			}

			if(!newDir.Exists)
			{
				//create it
				try
				{
					newDir.Create();
				}
				catch(Exception)
				{
					// With safe copy on, a failed Create is not reported and a path inside the
					// missing folder is still returned.
					if (!m_Settings.UseSafeCopy)
					{
                        m_Reports.Error(m_Profile.Encoder.Name + " - " + m_Profile.Compression.Name, 
                            string.Format(m_Language.GetStatement(CoreStatementId.GeneralError, 
                                    "Couldn't create directory {0}."),newPath1));
						
						return null;
					}
				}

				// remove trailing spaces
				string newFileName = Path.GetFileNameWithoutExtension(_folder + _filename + _ext);
				newFileName = newFileName.Trim();
				// A new folder has no files in it, so the exists check and renumbering below are
				// skipped.
				return newDir.FullName + 
					@"\" + newFileName + _ext;
			}

			string tt = Path.GetFileNameWithoutExtension(_folder + _filename + _ext);
			tt = tt.Trim();
			string newPath = newDir.FullName + @"\" + tt;

			FileInfo newFile = new FileInfo(newPath + _ext);
		
			int foo = 1;
			// IfExists 1 deletes the old file, and 2 cancels with a null return. Any other value
			// keeps the old file and falls through to the _0001, _0002 renumbering below.
			if( newFile.Exists)
			{
				switch(m_Settings.IfExists)
				{
					case 1:
						try
						{
							newFile.Delete();
							// Refresh updates Exists after the delete so the loop below does not
							// renumber.
							newFile.Refresh();

						}
						catch(Exception ex)
						{
							m_Reports.Warning(m_Profile.Encoder.Name + " - " + m_Profile.Compression.Name, String.Format(
                                m_Language.GetStatement(CoreStatementId.GeneralError,
                                    "The file already exists - unable to delete existing ({0})"),ex.Message));

							return null;
						}
                        m_Reports.Warning(m_Profile.Encoder.Name + " - " + m_Profile.Compression.Name,
                        
                            m_Language.GetStatement(CoreStatementId.GeneralError,"The file already exists - deleting"));
						break;

					case 2:
                        m_Reports.Warning(m_Profile.Encoder.Name + " - " + m_Profile.Compression.Name,
                            m_Language.GetStatement(CoreStatementId.GeneralError,"The file already exists - cancelling"));

						return null;
				}
			}
			while( newFile.Exists)
			{
				// When every candidate exists, the loop keeps counting past 9999; ToString("0000")
				// then gives five digits, e.g. name_10000.ext, so there is no upper limit.
				newFile = new FileInfo(newPath + "_" + foo.ToString("0000") + _ext);
					++foo;
			}

			return newFile.FullName ;
		}

		/// <summary>
		/// This method checks the given originalFileName for any auto-numbering tags, and checks to see if any filenames with the designated auto-numbering tags already
		/// exist in the specified folderPath.
		/// auto-numbering tags have the form {n1-9} for one digit numbering, {n2-99} for two digit numbering etc.
		/// check the auto-numbering tag start text/text to be replaced within originalFileName and attempt to find an unused-by-other-files name in folderPath.
		/// </summary>
		/// <param name="originalFileName">filename with auto-numbering tag e.g  filename_{n1-9}</param>
		/// <param name="folderPath">folder path to check for pre-existiing file with same filename as tags applied.</param>
		/// <returns>
		/// returned string is the resultant file name with the auto-numbering tags replaced.
		/// if the folder contains the filename with attributes, then the current tags are incremented and the tags are reapplied and checked, until a valid string is produced.
		/// if there are no auto numbering tags, then null is returned
		/// </returns>
		private string checkAutoNumberingTags(string originalFileName,string folderPath)
		{
			// Only the first tag form found is numbered; {n1-9} is checked before {n2-99}, which
			// is checked before {n3-999}.
			int _digits = 1;
			int maxNumber = 9;

			//check the digits used in the string replacement {n-1}, {n-2}, {n-3} etc.
			if(originalFileName.Contains("{n1-9}"))
			{
				_digits = 1;
				maxNumber = 9;
			}
			else if(originalFileName.Contains("{n2-99}"))
			{
				_digits = 2;
				maxNumber = 99;
			}
			else if(originalFileName.Contains("{n3-999}"))
			{
				_digits = 3;
				maxNumber = 999;
			}
			else
			{
				return null;
			}

			string targetFileName = Path.Combine(folderPath,originalFileName);

			string prospectiveFile = null;
			//start off then replacement number at 1
			int replacementNumber = 1;

			//loop till we find a filename that is unused in the folder, or we reach the max number of available files for the {n1-9},{n2-99} or {n3-999} etc.
			// Increment the replacement number each time
			do
			{
				// Create different strings based on the numbering required
				if(_digits == 1)
				{
					prospectiveFile = targetFileName.Replace(
						@"{n1-9}",
						replacementNumber.ToString("0"));
				}
				else if(_digits == 2)
				{
					prospectiveFile = targetFileName.Replace(
						@"{n2-99}",
						replacementNumber.ToString("00"));
				}
				else if(_digits == 3)
				{
					prospectiveFile = targetFileName.Replace(
						@"{n3-999}",
						replacementNumber.ToString("000"));
				}
				if(!File.Exists(prospectiveFile))
				{
					// The first free number wins, so gaps from deleted files are reused, e.g. with
					// 1 and 3 present, 2 is returned.
					return prospectiveFile;
				}

				//increment number for next loop
				replacementNumber++;

				//check if file already exists, and we've used up all of the available digit combinations {n1-9},{n2-99} or{n3-999} etc.
				if(replacementNumber > maxNumber )
					return prospectiveFile;
			}
			while(File.Exists(prospectiveFile));

			return null;
		}

		#endregion
	}
}
