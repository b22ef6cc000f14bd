/*
 * Base class for encoder format helpers whose plugin settings come as named property groups. A
 * subclass reads the plugin and stores its muxer type in MuxerType. When that value is the P2
 * muxer, output-file listing and main-file path resolution switch from the base behaviour to the
 * P2 folder layout; any other value keeps the base behaviour. Shared lookups find a named property
 * inside a group, and two routines derive the elementary-audio and encryption flags from those
 * groups.
 */
using System;
using System.Text;
using System.IO;
using Elnenor.Ingest.Db;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
    internal abstract class ConfigurableFileFormatHelper : FileFormatHelperBase
    {
        /// <summary>
        /// Set by a subclass from the plugin's output setting; while it is null or any value other
        /// than the P2 muxer, both path methods below defer to the base class.
        /// </summary>
        protected string MuxerType { get; set; }

        // Tag names and values, and the property names of the configurable plugins, that the
        // Windows Media, X264 and XDCAM helpers use.
        protected const string Tag_EncodingType = "EncodingType";
        protected const string Tag_EncodingType_VOD = "VOD";
        protected const string Tag_EncodingType_WAVE = "WAVE";
        protected const string Tag_EncodingType_MXF = "MXF";
        protected const string Tag_EncodingType_Elecard_MP4_1 = "Elecard MP4 1";
        protected const string Tag_OutputFourCCs = "OutputFourCCs";
        protected const string Tag_OutputFourCCs_WMV1 = "WMV1";
        protected const string Tag_OutputFourCCs_WMA2 = "WMA2";
        protected const string Tag_OutputFourCCs_Elecard_MP4_1 = "H264";
        protected const string Tag_OutputFourCCs_ = "XDCAM ";
        protected const string Tag_OutputFourCCs_EX = "EX";
        protected const string Tag_OutputFourCCs_IMX50 = "IMX50";
        protected const string Tag_OutputFourCCs_IMX50_MOV = "HD";
        protected const string Tag_CompressionType = "CompressionType";
        protected const string Tag_InputHorizontalResolution = "InputHorizontalResolution";
        protected const string Tag_InputVerticalResolution = "InputVerticalResolution";
        protected const string Tag_Preset_Name_H264 = "H264";
        protected const string Tag_SubCategory_Video = "Video";
        protected const string Tag_SubCategory_General = "General";
        protected const string Tag_Resolution_Horizontal = "HorizontalResolution";
        protected const string Tag_Resolution_Vertical = "VerticalResolution";
        protected const string Tag_PixelModel = "PixelModel";
        protected const string Tag_MPEGType = "MPEGType";
        protected const string Tag_MultiPassOption = "MultiPass";
        protected const string Tag_MuxerType = "MuxerType";
        protected const string Tag_MuxerType_MXF = "MXF";
        protected const string Tag_MuxerType_MuxTS = "MuxTS";
        protected const string Tag_MuxerType_Elementary = "Elementary";

        /// <summary>
        /// Only the P2 muxer changes the result; for P2 the list is built from the files the P2
        /// helper finds for the computed video path.
        /// </summary>
        public override RecordOutputFilesInfo GetOutputFiles(string baseFile)
        {
            if (string.IsNullOrEmpty(MuxerType) || MuxerType != MBS.XFCA.ExConstants.MuxerTypes.P2)
                return base.GetOutputFiles(baseFile);

            return GetP2FileRecordOutputInfo(baseFile);
        }

        /// <summary>
        /// For P2 the main file is the video file path that the P2 helper derives from baseFile,
        /// not the base class's rule.
        /// </summary>
        public override string GetFinalMainFilePath(string baseFile)
        {
            if (string.IsNullOrEmpty(MuxerType) || MuxerType != MBS.XFCA.ExConstants.MuxerTypes.P2)
                return base.GetFinalMainFilePath(baseFile);

            return Engine.Formats.P2.P2FileHelper.GetVideoFilePath(baseFile);
        }

        /// <summary>
        /// Each file the P2 helper returns is classified by the name of its parent folder, compared
        /// case-insensitively, together with its extension. A clip-folder .mxf also becomes
        /// MainFile, and an edit-folder .tmx also becomes ReferanceFile. Any other folder and
        /// extension pair is skipped. Any exception is swallowed, so the caller receives whatever
        /// was collected up to that point, which may be nothing.
        /// </summary>
        protected RecordOutputFilesInfo GetP2FileRecordOutputInfo(string baseFile)
        {
            var ret = new RecordOutputFilesInfo();
            try
            {
                var videoFilePath = Engine.Formats.P2.P2FileHelper.GetVideoFilePath(baseFile);
                var allFiles = Engine.Formats.P2.P2FileHelper.GetAllFiles(videoFilePath);
                for (var i = 0; i < allFiles.Count; i++)
                {
                    var file = allFiles[i];
                    var ext = Path.GetExtension(file).ToLowerInvariant();
                    // The folder name, not the file name, picks the category: for a/b/c.MXF, fn is
                    // "b" and ext is ".mxf". A null directory name becomes empty, so the lowercase
                    // call cannot throw.
                    var fn = (Path.GetFileName(Path.GetDirectoryName(file)) ?? string.Empty).ToLowerInvariant();
                    OutputFileType type = OutputFileType.None;
                    if (fn == MBS.XFCA.ExConstants.P2FileNames.Clip.ToLowerInvariant())
                    {
                        if (ext == ".mxf")
                        {
                            type = OutputFileType.P2MainMXF;
                            // If several clip .mxf files are found, the last one listed ends up as
                            // MainFile.
                            ret.MainFile = file;
                        }
                    }
                    else if (fn == MBS.XFCA.ExConstants.P2FileNames.Audio.ToLowerInvariant())
                    {
                        if (ext == ".mxf")
                        {
                            type = OutputFileType.P2AudioMXF;
                        }
                    }
                    else if (fn == MBS.XFCA.ExConstants.P2FileNames.Edit.ToLowerInvariant())
                    {
                        if (ext == ".tmx")
                        {
                            type = OutputFileType.P2EditTMX;
                            ret.ReferanceFile = file;
                        }
                    }
                    else if (fn == MBS.XFCA.ExConstants.P2FileNames.Essence.ToLowerInvariant())
                    {
                        if (ext == ".smil")
                        {
                            type = OutputFileType.P2EssenceSMIL;
                        }
                    }
                    else if (fn == MBS.XFCA.ExConstants.P2FileNames.Proxy.ToLowerInvariant())
                    {
                        if (ext == ".mp4")
                        {
                            type = OutputFileType.P2ProxyMP4;
                        }
                    }
                    else if (fn == MBS.XFCA.ExConstants.P2FileNames.Sub.ToLowerInvariant())
                    {
                        if (ext == ".mxf")
                        {
                            type = OutputFileType.P2SubMXF;
                        }
                    }

                    if (type != OutputFileType.None)
                    {
                        // The length is read from disk here, so a listed file that does not exist
                        // throws and ends the scan through the catch below, keeping the entries
                        // added before it.
                        var temp = new RecordOutputFile(file, type, new FileInfo(file).Length);
                        ret.OutputFiles.Add(temp);
                        // The total counts only the files that were classified, not every file the
                        // helper returned.
                        ret.TotalFileSize += temp.FileSize;
                    }
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Returns null when the group, its property array or the named property is missing.
        /// Callers convert the result, so a missing value gives a null string or 0 from
        /// Convert.ToInt32.
        /// </summary>
        protected object getCompPropertyValue(IMIPropertyGroup grp, string propName)
        {
            var p = getCompProperty(grp, propName);
            if(p == null)return null;
            return p.Value;
        }

        /// <summary>
        /// A linear scan with an exact, case-sensitive name match; the first match wins if names
        /// repeat. Entries that are not IMIProperty are skipped, and a Properties value that is not
        /// an object[] yields null.
        /// </summary>
        protected IMIProperty getCompProperty(IMIPropertyGroup grp, string propName)
        {
            if (grp == null) return null;
            var props = grp.Properties as object[];
            if (props == null) return null;
            for (var i = 0; i < props.Length; i++)
            {
                var p = props[i] as IMIProperty;
                if (p != null)
                {
                    if (p.Name == propName)
                    {
                        return p;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Elementary audio counts as enabled only when eaEnabled is exactly "yes". eaFormat "WAV"
        /// maps to .wav, "XWAV" to .mxf and "AVID WAVE" to .aifc. An unrecognised format leaves the
        /// previous extension in place. Disabling clears the extension to null, and exceptions are
        /// swallowed.
        /// </summary>
        protected void updateElementaryAudioInfo(
            IMIPropertyGroup propGroup
            )
        {
            try 
            {
                var val = getCompPropertyValue(propGroup, "eaEnabled") as string;
                IsElementaryAudioEnabled = val == "yes";

                if (IsElementaryAudioEnabled)
                {
                    val = getCompPropertyValue(propGroup, "eaFormat") as string;
                    if (val == "WAV")
                    {
                        ElementaryAudioFileExtension = ".wav";
                    }
                    else if (val == "XWAV")
                    {
                        ElementaryAudioFileExtension = ".mxf";
                    }
                    else if (val == "AVID WAVE")
                    {
                        ElementaryAudioFileExtension = ".aifc";
                    }
                }
                else
                {
                    ElementaryAudioFileExtension = null;
                }
            }
            catch { 
            }
        }

        /// <summary>
        /// The flag is reset first and then raised by any visible group named encryptionGroup whose
        /// encryptionType is non-empty and not "none"; hidden groups never count.
        /// </summary>
        protected void updateEncrpytionStatus(object[] allProps)
        {
            IsEncryptedRecord = false;
            for (var i = 0; i < allProps.Length; i++)
            {
                var pg = allProps[i] as IMIPropertyGroup;
                if (pg.Name == "encryptionGroup")
                {
                    if (pg.IsVisible)
                    {
                        var val = (string)getCompPropertyValue(pg, "encryptionType");
                        // The comparison is case-sensitive, so "None" differs from "none" and
                        // marks the record as encrypted.
                        if (!string.IsNullOrEmpty(val) && string.Compare(val, "none") != 0)
                        {
                            IsEncryptedRecord = true;
                        }
                    }
                }
            }
        }
    }
}
