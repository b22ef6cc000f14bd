/*
 * Shared base for per-format helpers that describe what an encoder writes for one recording.
 * Subclasses fill in flags through the protected setters in their UpdateTags: elementary streams,
 * elementary audio and its extension, multipass, encryption and multifile, plus an output type.
 * GetOutputFiles and GetFinalMainFilePath read those flags to choose between a single-file listing
 * and an elementary listing, which also gathers sibling audio files from disk. PrepareNextFilePath
 * rewrites the target path before recording, but only for P2 and the Avid-family formats. Clone
 * gives each caller a field copy, so the flags it changes stay on its own helper.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Engine.Encoding;
using Engine.Storage;
using Elnenor.Ingest.Db;
using System.Runtime.CompilerServices;

namespace Ingest.Encoding.Formats
{
    abstract class FileFormatHelperBase : IFileFormatHelper, ICloneable
    {        
        protected enum ProfileOutputType
        {
            /// <summary>
            /// GetOutputFiles and GetFinalMainFilePath cast this enum straight to OutputFileType,
            /// so the values are OutputFileType's (which starts with NotSet).
            /// </summary>
            Video = 1,
            Audio,
            VideoAudio
        }

        ProfileOutputType profileOutputType;
        bool isElementary;
        bool isElementaryAudioSupported;
        string audioElementaryFileExtension;
        bool multiPass;
        bool isEncrypted;
        bool isMultifile;

        public abstract bool UpdateTags(IIngestProfile profile, Tags tags);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileFormatHelperBase()
        {
            // Stays VideoAudio unless a subclass sets OutputType. The value becomes the file type
            // of the main entry in both output listings.
            OutputType = ProfileOutputType.VideoAudio;
        }

        protected ProfileOutputType OutputType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.profileOutputType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.profileOutputType = value; }
        }

        public bool IsElementary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.isElementary; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.isElementary = value; }
        }

        public bool IsElementaryAudioEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.isElementaryAudioSupported; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.isElementaryAudioSupported = value; }
        }

        public string ElementaryAudioFileExtension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.audioElementaryFileExtension; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.audioElementaryFileExtension = value; }
        }

        public bool IsMultiPass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.multiPass; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.multiPass = value; }
        }

        public bool IsEncryptedRecord 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.isEncrypted; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.isEncrypted = value; }
        }

        public bool IsMultiFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.isMultifile; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { this.isMultifile = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RecordOutputFilesInfo GetOutputFiles(string baseFile)
        {            
            // The elementary listing needs all three conditions: elementary output, elementary
            // audio enabled and a non-blank audio extension. Otherwise only the base file is
            // listed. For example, IsElementary true with an extension of "  " falls through to
            // the single-file path.
            if (IsElementary == true && IsElementaryAudioEnabled == true && string.IsNullOrWhiteSpace(ElementaryAudioFileExtension) == false)
            {
                return GetElementaryRecordOutputInfo(baseFile);
            }
            else
            {
                return GetSingleFileRecordOutputInfo(baseFile);
            }
        }

        /// <summary>
        /// avoid using directly on profiles when possible
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetFinalMainFilePath(string baseFile)
        {
            // Uses the same three-part test as GetOutputFiles. When it fails, the base file path
            // is returned unchanged.
            if (IsElementary == true && IsElementaryAudioEnabled == true && string.IsNullOrWhiteSpace(ElementaryAudioFileExtension) == false)
            {
                var mediaFiles = GetElementaryRecordOutputInfo(baseFile);

                var fileType = (OutputFileType)OutputType;

                // The main file is added first with this type, so the match is normally the base
                // file itself. If the listing failed before anything was added, the list is empty
                // and the fallback below returns baseFile.
                RecordOutputFile file = mediaFiles.OutputFiles.FirstOrDefault(x => x.FileType == fileType);
                if (file != null)
                {
                    return file.FilePath;
                }
            }

            return baseFile;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected RecordOutputFilesInfo GetSingleFileRecordOutputInfo(string baseFile)
        {
            // Builds exactly one entry: the base file serves as reference, main and only output,
            // typed by OutputType, and the total size equals its length. FileInfo.Length throws if
            // the file does not exist, and nothing here catches that.
            RecordOutputFilesInfo result = new RecordOutputFilesInfo();
            result.ReferanceFile = baseFile;
            result.MainFile = baseFile;

            OutputFileType fileType = (OutputFileType)OutputType;

            result.OutputFiles.Add(new RecordOutputFile(baseFile, fileType, new FileInfo(baseFile).Length));

            result.TotalFileSize = result.OutputFiles[0].FileSize;
            
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected RecordOutputFilesInfo GetElementaryRecordOutputInfo(string baseFile)
        {
            // Starts like the single-file listing. It then adds every file in the base file's
            // folder that matches "<name>_*.<ext>" as Audio and adds each size into TotalFileSize.
            RecordOutputFilesInfo result = new RecordOutputFilesInfo();
            result.ReferanceFile = baseFile;
            result.MainFile = baseFile;

            // Any exception, such as a missing base file or an unusable directory, ends the scan,
            // and the entries gathered so far are returned. If the base file itself cannot be
            // read, the list is empty and TotalFileSize is not assigned here.
            try
            {
                OutputFileType fileType = (OutputFileType)OutputType;

                result.OutputFiles.Add(new RecordOutputFile(baseFile, fileType, new FileInfo(baseFile).Length));

                result.TotalFileSize = result.OutputFiles[0].FileSize;

                var audioFile = Path.GetDirectoryName(baseFile);
                var audioFileName = Path.GetFileNameWithoutExtension(baseFile);

                // For example, baseFile D:\rec\clip.h264 with extension aac gives the pattern
                // clip_*.aac, searched in D:\rec.
                audioFileName += "_*." + ElementaryAudioFileExtension;
                                              
                var files = Directory.GetFiles(audioFile, audioFileName);
                if (files.Length > 0)
                {                    
                    for (int i = 0; i < files.Length; i++)
                    {
                        var outputFile = new RecordOutputFile(files[i], OutputFileType.Audio, new FileInfo(files[i]).Length);
                        result.OutputFiles.Add(outputFile);
                        result.TotalFileSize += outputFile.FileSize;
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string PrepareNextFilePath(Engine.Settings.MI2OutputSettings outputSettings, string filePath, Engine.Settings.MI2EncoderCompressionSettings formatSettings)
        {
            var fileFormat = (IngestCoreLib._MIFormat)formatSettings.Format;

            // P2 is checked first, so a P2 setting takes this branch even for a format in the Avid
            // list below.
            if (formatSettings.IsP2() == true)
            {
                filePath = Engine.Formats.P2.P2FileHelper.CheckFileExistsAndCreateNext(filePath);
            }
            else if ((fileFormat == IngestCoreLib._MIFormat.Format_AVID_DNxHD ||
                    fileFormat == IngestCoreLib._MIFormat.Format_AVID_XDCAM_HD ||
                    fileFormat == IngestCoreLib._MIFormat.Format_AVID_XDCAM_EX ||
                    fileFormat == IngestCoreLib._MIFormat.Format_AVID_IMX ||
                    fileFormat == IngestCoreLib._MIFormat.Format_AVID_DV ||
                    fileFormat == IngestCoreLib._MIFormat.Format_AVID_JFIF ||
                    fileFormat == IngestCoreLib._MIFormat.Format_AVID_XAVC ||
                    fileFormat == IngestCoreLib._MIFormat.Format_AVID_AVCIntra ||
                    fileFormat == IngestCoreLib._MIFormat.Format_AVID_DNxHR ||
                    fileFormat == IngestCoreLib._MIFormat.Format_AVID_H264 ||
                    fileFormat == IngestCoreLib._MIFormat.Format_AVID_NVENC))
            {
                // With an Avid-compatible structure, only the bare file name is kept. The folder
                // comes from the Avid media settings, which also supply the host name and the
                // per-subfolder file cap passed to the helper.
                if (outputSettings.AvidMediaSettings.AvidCompatibleStructure == true)
                {
                    var fileName = Path.GetFileNameWithoutExtension(filePath);
                    filePath = Engine.Formats.DNxHDFileHelper.GetNextFileNameForFolder(fileName,
                                outputSettings.AvidMediaSettings.MediaFolder,
                                outputSettings.AvidMediaSettings.PMRHostname,
                                outputSettings.AvidMediaSettings.MaxFilesPerSubFolder);
                }
                else
                {
                    // A bare name without a backslash goes to CheckDirExistsAndCreateNext. A full
                    // path only loses its extension, so C:\out\clip.mxf becomes C:\out\clip.
                    if (!filePath.Contains("\\"))
                    {
                        filePath = Engine.Formats.DNxHDFileHelper.CheckDirExistsAndCreateNext(filePath);
                    }
                    else
                        filePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filePath), System.IO.Path.GetFileNameWithoutExtension(filePath));
                }
            }

            // Formats outside P2 and the Avid list come back unchanged.
            return filePath;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            // MemberwiseClone copies fields shallowly. Every field declared in this class is a
            // value type or a string, so flag changes on the copy do not touch the source; the
            // factory relies on this to hand out a separate helper per request.
            return MemberwiseClone();
        }

    }
}
