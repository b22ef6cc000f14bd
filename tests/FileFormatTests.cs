/*
 * Checks the file-format helpers from FileFormatHelperFactory. UpdateTags reads a profile's
 * compression settings into Tags, GetOutputFiles and GetFinalMainFilePath find the files of a
 * recording, and PrepareNextFilePath picks the next P2 clip name. Group, Property and Profile
 * build answering objects that present setting groups the way a configurable compression does,
 * nested under one top group. Write makes zero-filled files of a given size in temporary folders
 * so that file lists and totals can be checked, and a private path helper is reached by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Elnenor.Ingest.Db;
using Engine.Encoding;
using Engine.Storage;
using Ingest.Encoding.Formats;
using IngestCoreLib;
using Xunit;

namespace SyvoRix.Tests
{
    public class FileFormatTests
    {
        static IMIPropertyGroup Group(string name, params IMIProperty[] properties)
        {
            // Every group answers IsVisible with true and hands its properties back as object[].
            return Answering.Create<IMIPropertyGroup>((m, a) =>
                m == "get_Name" ? name : m == "get_Properties" ? properties.Cast<object>().ToArray() : m == "get_IsVisible" ? (object)true : null);
        }

        static IMIProperty Property(string name, object value)
        {
            return Answering.Create<IMIProperty>((m, a) => m == "get_Name" ? name : m == "get_Value" ? value : null);
        }

        // A profile whose compression plug-in carries the given setting groups, as the encoder
        // plug-in's configurable compression presents them.
        static IIngestProfile Profile(params IMIPropertyGroup[] groups)
        {
            object[] children = groups.Cast<object>().ToArray();
            // The given groups become the children of one top group.
            IMIPropertyGroup top = Answering.Create<IMIPropertyGroup>((m, a) => m == "get_Name" ? "top" : m == "get_Properties" ? children : null);
            // The compression also implements IMIConfigurable, and its Properties holds only the
            // top group.
            IMICompression compression = Answering.Create<IMICompression>((m, a) => m == "get_Properties" ? new object[] { top } : null, typeof(IMIConfigurable));
            // The profile answers only EncoderPluginCompression; every other member gives null.
            return Answering.Create<IIngestProfile>((m, a) => m == "get_EncoderPluginCompression" ? compression : null);
        }

        static string Write(string path, int bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The contents are zeros because only the size matters, for the total-size checks.
            File.WriteAllBytes(path, new byte[bytes]);
            return path;
        }

        [Fact]
        public void P2RecordingListsEveryFileOfItsClipByFolder()
        {
            string contents = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "CONTENTS");
            string video = Write(Path.Combine(contents, "CLIP", "0001AB.MXF"), 100);
            // The clip's XML sits in CLIP but is not among the listed files.
            Write(Path.Combine(contents, "CLIP", "0001AB.XML"), 1);
            string audio1 = Write(Path.Combine(contents, "AUDIO", "0001AB00.MXF"), 10);
            string audio2 = Write(Path.Combine(contents, "AUDIO", "0001AB01.MXF"), 10);
            string edit = Write(Path.Combine(contents, "EDIT", "0001AB.TMX"), 2);
            string essence = Write(Path.Combine(contents, "ESSENCE", "0001AB.SMIL"), 3);
            string proxy = Write(Path.Combine(contents, "PROXY", "0001AB.MP4"), 4);
            string sub = Write(Path.Combine(contents, "SUB", "0001AB.MXF"), 5);
            // A second clip, 0002AB, is left out of the list.
            Write(Path.Combine(contents, "CLIP", "0002AB.MXF"), 50);

            IFileFormatHelper helper = new FileFormatHelperFactory().Get(_MIFormat.Format_NvidiaCudaAVC);
            Tags tags = new Tags(null);
            // Setting avcVideoOutput in groupVideo to the P2 muxer makes the AVC helper treat
            // recordings as P2 clips.
            Assert.True(helper.UpdateTags(Profile(Group("groupVideo", Property("avcVideoOutput", MBS.XFCA.ExConstants.MuxerTypes.P2))), tags));
            // Asked with an audio file's path, the helper still resolves the whole clip, with the
            // CLIP folder's MXF as the main file and the EDIT TMX as the reference.
            RecordOutputFilesInfo info = helper.GetOutputFiles(audio1);

            Assert.True(helper.IsMultiFile);
            Assert.Equal(video, info.MainFile);
            Assert.Equal(edit, info.ReferanceFile);
            Assert.Equal(video, helper.GetFinalMainFilePath(audio1));
            Dictionary<string, OutputFileType> types = info.OutputFiles.ToDictionary(f => f.FilePath, f => f.FileType);
            Assert.Equal(new Dictionary<string, OutputFileType>
            {
                { video, OutputFileType.P2MainMXF }, { audio1, OutputFileType.P2AudioMXF }, { audio2, OutputFileType.P2AudioMXF },
                { edit, OutputFileType.P2EditTMX }, { essence, OutputFileType.P2EssenceSMIL }, { proxy, OutputFileType.P2ProxyMP4 },
                { sub, OutputFileType.P2SubMXF },
            }, types);
            // 134 bytes = 100 video + 10 + 10 audio + 2 edit + 3 essence + 4 proxy + 5 sub; the
            // 1-byte XML and the 50-byte other clip are not counted.
            Assert.Equal(134, info.TotalFileSize);
        }

        [Fact]
        public void PlainRecordingIsItsOneFile()
        {
            string file = Write(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "take1.mxf"), 42);

            IFileFormatHelper helper = new FileFormatHelperFactory().Get(_MIFormat.Format_PCM);
            Tags tags = new Tags(null);
            // An empty profile is enough for PCM.
            Assert.True(helper.UpdateTags(Profile(), tags));
            RecordOutputFilesInfo info = helper.GetOutputFiles(file);

            Assert.False(helper.IsMultiFile);
            Assert.Equal("PCM Audio", tags[Tags.Container]);
            RecordOutputFile only = Assert.Single(info.OutputFiles);
            Assert.Equal(file, only.FilePath);
            Assert.Equal(OutputFileType.Audio, only.FileType);
            Assert.Equal(42, info.TotalFileSize);
            // The final main path of a single-file recording is the file itself.
            Assert.Equal(file, helper.GetFinalMainFilePath(file));
        }

        [Fact]
        public void Jpeg2000TagsAreWrittenAndReportedAsWritten()
        {
            IFileFormatHelper helper = new FileFormatHelperFactory().Get(_MIFormat.Format_Comprimato_J2K);
            Tags tags = new Tags(null);
            // The MuxerType option JPEG2000 yields the mxf extension tag, and the frame width and
            // height are written under the two MC_BWF keys asserted below.
            Assert.True(helper.UpdateTags(Profile(
                Group("Video Settings", Property("FrameWidth", 1920), Property("FrameHeight", 1080), Property("LowBitRate", "no")),
                Group("Options", Property("MuxerType", "JPEG2000"))), tags));

            Assert.Equal("mxf", tags["MC_OP1AFilenameExtension"]);
            Assert.Equal("1920", tags["MC_BWFBroadcastWaveMPEGBitLock"]);
            Assert.Equal("1080", tags["MC_BWFBroadcastWaveMPEGLayer"]);
        }

        [Fact]
        public void Dv100ArriModeNamesThePlainMxfFormat()
        {
            IFileFormatHelper helper = new FileFormatHelperFactory().Get(_MIFormat.Format_DV100);
            Tags tags = new Tags(null);
            // MODE ARRI in the GENERAL group sets the format tag to mxf.
            Assert.True(helper.UpdateTags(Profile(
                Group("DATA_FORMAT", Property("FRAME_WIDTH", 1920), Property("FRAME_HEIGHT", 1080), Property("VIDEO_SCAN", "I"), Property("VIDEO_FRAMERATE", "VFR_25")),
                Group("GENERAL", Property("MODE", "ARRI"))), tags));

            Assert.Equal("mxf", tags["format"]);
        }

        [Fact]
        public void AafMediaPathOnALongUncShareMovesOneFolderUp()
        {
            // changePathToParentDirectory is private and static, so it is invoked with a null
            // target.
            var move = typeof(DNxHDFileFormatHelper).GetMethod("changePathToParentDirectory", BindingFlags.NonPublic | BindingFlags.Static);

            // The last folder, rec, is dropped so the file sits one level up in clip, and the part
            // after the \\?\UNC prefix comes back with forward slashes.
            Assert.Equal(@"\\?\UNC/nas/media/clip/V01.mxf", move.Invoke(null, new object[] { @"\\?\UNC\nas\media\clip\rec\V01.mxf" }));
        }

        [Fact]
        public void NextP2RecordingTakesTheFirstFreeClipName()
        {
            string clip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "CONTENTS", "CLIP");
            Write(Path.Combine(clip, "0001AB.MXF"), 1);
            // Only an XML exists for 0002AB, yet that name still counts as taken.
            Write(Path.Combine(clip, "0002AB.XML"), 1);
            IFileFormatHelper helper = new FileFormatHelperFactory().Get(_MIFormat.Format_NvidiaCudaAVC);
            Engine.Settings.MI2EncoderCompressionSettings p2 = new Engine.Settings.MI2EncoderCompressionSettings { CategoryName = "P2_AVC-Intra" };

            // Starting from 0001AB, the search skips 0002AB because of its XML and gives 0003AB. A
            // path naming the free 0004AB comes back unchanged.
            Assert.Equal(Path.Combine(clip, "0003AB.MXF"), helper.PrepareNextFilePath(null, Path.Combine(clip, "0001AB.MXF"), p2));
            Assert.Equal(Path.Combine(clip, "0004AB.MXF"), helper.PrepareNextFilePath(null, Path.Combine(clip, "0004AB.MXF"), p2));
        }
    }
}
