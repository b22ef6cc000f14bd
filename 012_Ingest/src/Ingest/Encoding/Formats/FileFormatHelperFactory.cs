using System;
using System.Collections.Generic;
using System.Text;
using Engine.Utility;
using fxh = Ingest.Encoding.Formats;
using IngestCoreLib;
using Elnenor.Ingest.Db;
using System.Runtime.CompilerServices;

namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// Maps each encoder format to a helper prototype. Get returns a copy, so per-profile state set
    /// by UpdateTags never leaks between profiles.
    /// </summary>
    public class FileFormatHelperFactory : IFileFormatHelperFactory
    {
        /// <summary>
        /// Filled only in the constructor and never changed afterwards.
        /// </summary>
        private Dictionary<_MIFormat, IFileFormatHelper> m_FormatMap = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileFormatHelperFactory()
        {
            // 18 is only the starting capacity. The map holds many more entries and grows as
            // needed.
            m_FormatMap = new Dictionary<_MIFormat, IFileFormatHelper>(18);
            // Dictionary.Add throws on a duplicate key, so each format may appear only once. A
            // repeat would make the constructor throw.
            m_FormatMap.Add(_MIFormat.m_miFormat_DigitalVideo, new fxh.DVFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_Digital100Video, new fxh.DV100FileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_X264, new fxh.X264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_MPEG2_VIDEO, new fxh.MPEGFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_H264, new fxh.H264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_Cuda264, new fxh.CudaAVCFileFormatHelper());
            // Several formats use separate instances of the same helper type. Sharing one instance
            // would also work, since Get clones it anyway.
            m_FormatMap.Add(_MIFormat.m_miFormat_Cuda264bluray, new fxh.CudaAVCFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_Cuda264ipodtouch, new fxh.CudaAVCFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_Avchd, new fxh.CudaAVCFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_CudaAVCIntraProResProxy720p, new fxh.CudaAVCFileFormatHelper());

            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHD, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHD10, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHD36, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHD37, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHD5, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHD6, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHD8, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHD9, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHDCodec185_444, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHDCodec365x_444, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_DNxHD36_444, new fxh.DNxHDFileFormatHelper());

            m_FormatMap.Add(_MIFormat.m_miFormat_XDCAM, new fxh.XDCAMFileFormatHelper());

            m_FormatMap.Add(_MIFormat.m_miFormat_WindowsMedia, new fxh.WMFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_Uncompressed, new fxh.UncompressedFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_PCM, new fxh.PCMFileFormatHelper());

            m_FormatMap.Add(_MIFormat.m_miFormat_AAC, new fxh.AACFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_QuickTime, new fxh.QTFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_PCM22BitQuicktime, new fxh.QTFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_ProResQuickTime, new fxh.QTFileFormatHelper());

            m_FormatMap.Add(_MIFormat.m_miFormat_StreamCopy, new fxh.StreamCopyFileFormatHelper());

            m_FormatMap.Add(_MIFormat.m_miFormat_GenericDNxHDQuickTime, new fxh.GenericDNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_GenericDNxHDMXF, new fxh.GenericDNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_GenericDNxHDAvidMXF, new fxh.GenericDNxHDFileFormatHelper());

            m_FormatMap.Add(_MIFormat.m_miFormat_WebmVP9, new fxh.WebMFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_2000J2K, new fxh.J2KFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_Generic, new fxh.GenericFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_FFV1, new fxh.FFV1FileFormatHelper());

            m_FormatMap.Add(_MIFormat.m_miFormat_GenericStreamCopyXAVCQuicktime, new fxh.GenericStreamFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_GenericStreamCopyXAVCMXF, new fxh.GenericStreamFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_GenericStreamSonyXDCAMMXF, new fxh.GenericStreamFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_GenericStreamJPEG2000, new fxh.GenericStreamFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_GenericStreamProRes, new fxh.GenericStreamFileFormatHelper());
            
            m_FormatMap.Add(_MIFormat.m_miFormat_MatroxH264, new fxh.MatroxH264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_AS10, new fxh.AS10FormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_Ultra, new fxh.MatroxPanasonicUltraFileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_GenericStreamColr, new fxh.GenericStreamFileFormatHelper());

            // These formats reuse the H264 helper, which takes container and plugin from the
            // encoder's "Muxer Type" setting.
            m_FormatMap.Add(_MIFormat.m_miFormat_MatroxAVC_MXF, new fxh.H264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_MatroxAVC_QT, new fxh.H264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_MatroxAVC_AVI, new fxh.H264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.m_miFormat_MFormatCodec, new fxh.MFormatCodecFormatHelper());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IFileFormatHelper Get(_MIFormat format)
        {
            // ContainsKey followed by the indexer looks the key up twice. TryGetValue would need
            // only one lookup.
            if (m_FormatMap.ContainsKey(format))
            {
                IFileFormatHelper retVal = m_FormatMap[format];
                ICloneable cloneable = retVal as ICloneable;
                if (cloneable != null)
                {
                    // Helpers derived from FileFormatHelperBase are ICloneable and always take
                    // this branch. A helper that is not cloneable would be shared, and so would
                    // its state.
                    return (IFileFormatHelper) cloneable.Clone();
                }
                else
                {
                    return retVal;
                }
            }
            else
            {
                // Unknown formats get a fresh NullFormatHelper and never null, so callers need no
                // null check.
                return new NullFormatHelper();
            }
        }


    }
}
