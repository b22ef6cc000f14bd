/*
 * Maps each encoder format value to a prototype helper and hands out copies of it. The constructor
 * registers one prototype per format. Several formats share a helper class, but each key gets its
 * own instance; for example, the eleven Avid formats each map to a separate DNxHDFileFormatHelper.
 * Get clones prototypes that implement ICloneable, so the flag state that UpdateTags writes stays
 * on the caller's copy. Unmapped formats fall back to a NullFormatHelper.
 */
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
    public class FileFormatHelperFactory : IFileFormatHelperFactory
    {
        /// <summary>
        /// Holds one prototype per format. It is filled once in the constructor and not modified
        /// anywhere else in this class.
        /// </summary>
        private Dictionary<_MIFormat, IFileFormatHelper> m_FormatMap = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileFormatHelperFactory()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each format can be
            // registered only once. The capacity argument is only an initial size, and the
            // dictionary grows past it.
            m_FormatMap = new Dictionary<_MIFormat, IFileFormatHelper>(18);
            m_FormatMap.Add(_MIFormat.Format_DV, new fxh.DVFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_DV100, new fxh.DV100FileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_X264, new fxh.X264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_MPEG, new fxh.MPEGFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_H264, new fxh.H264FileFormatHelper());
            // CUDA AVC, NVENC AVC, NVENC HEVC, Intel AVC and NVENC AV1 all share
            // CudaAVCFileFormatHelper as their class.
            m_FormatMap.Add(_MIFormat.Format_NvidiaCudaAVC, new fxh.CudaAVCFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_NvidiaNVENCAVC, new fxh.CudaAVCFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_NvidiaNVENCHEVC, new fxh.CudaAVCFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_IntelAVC, new fxh.CudaAVCFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_NvidiaNVENCAV1, new fxh.CudaAVCFileFormatHelper());

            // These eleven Avid formats match the list in
            // FileFormatHelperBase.PrepareNextFilePath, where they receive Avid path handling.
            m_FormatMap.Add(_MIFormat.Format_AVID_DNxHD, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVID_XDCAM_HD, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVID_XDCAM_EX, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVID_IMX, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVID_DV, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVID_JFIF, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVID_XAVC, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVID_AVCIntra, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVID_DNxHR, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVID_H264, new fxh.DNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVID_NVENC, new fxh.DNxHDFileFormatHelper());

            m_FormatMap.Add(_MIFormat.Format_XDCAM, new fxh.XDCAMFileFormatHelper());

            m_FormatMap.Add(_MIFormat.Format_WindowsMedia, new fxh.WMFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_Uncompressed, new fxh.UncompressedFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_PCM, new fxh.PCMFileFormatHelper());

            m_FormatMap.Add(_MIFormat.Format_AAC, new fxh.AACFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_QuickTime, new fxh.QTFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_Prores_FFMPEG, new fxh.QTFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_Prores_QT, new fxh.QTFileFormatHelper());

            m_FormatMap.Add(_MIFormat.Format_StreamCopy, new fxh.StreamCopyFileFormatHelper());

            // Non-Avid DNxHD containers use GenericDNxHDFileFormatHelper. That helper tags OP1a
            // and FFMPEG QT as MXF and the plain QT variant as QuickTime.
            m_FormatMap.Add(_MIFormat.Format_DNxHD_QT, new fxh.GenericDNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_DNxHD_OP1a, new fxh.GenericDNxHDFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_DNxHD_FFMPEG_QT, new fxh.GenericDNxHDFileFormatHelper());

            m_FormatMap.Add(_MIFormat.Format_WebM, new fxh.WebMFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_Comprimato_J2K, new fxh.J2KFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_Generic, new fxh.GenericFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_FFV1, new fxh.FFV1FileFormatHelper());

            m_FormatMap.Add(_MIFormat.Format_XAVC, new fxh.GenericStreamFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_GenericStreamCopy_XAVC_MXF, new fxh.GenericStreamFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_GenericStreamCopy_XDCAM_MXF, new fxh.GenericStreamFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_MJPEG, new fxh.GenericStreamFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_QTExport, new fxh.GenericStreamFileFormatHelper());
            
            m_FormatMap.Add(_MIFormat.Format_MatroxM264, new fxh.MatroxH264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AS10, new fxh.AS10FormatHelper());
            m_FormatMap.Add(_MIFormat.Format_MatroxPanasonicUltra, new fxh.MatroxPanasonicUltraFileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_GenericStream_Colr, new fxh.GenericStreamFileFormatHelper());

            // AVC-Intra, AVC Long GOP and MPEG-4 reuse the H.264 helper, which picks its plugin
            // tag from the muxer setting rather than from the format.
            m_FormatMap.Add(_MIFormat.Format_AVC_INTRA, new fxh.H264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_AVC_LONGGOP, new fxh.H264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_MPEG4, new fxh.H264FileFormatHelper());
            m_FormatMap.Add(_MIFormat.Format_MFormatsCodec, new fxh.MFormatCodecFormatHelper());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IFileFormatHelper Get(_MIFormat format)
        {
            // An unknown format never throws; it gets a fresh NullFormatHelper instead.
            if (m_FormatMap.ContainsKey(format))
            {
                IFileFormatHelper retVal = m_FormatMap[format];
                // Cloning keeps the prototype's flags untouched by later UpdateTags calls. A
                // helper without ICloneable is returned as the shared prototype itself, so its
                // state is shared across all callers.
                ICloneable cloneable = retVal as ICloneable;
                if (cloneable != null)
                {
                    return (IFileFormatHelper) cloneable.Clone();
                }
                else
                {
                    return retVal;
                }
            }
            else
            {
                return new NullFormatHelper();
            }
        }


    }
}
