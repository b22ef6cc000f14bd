/*
 * Three helpers derived from ConfigurableFileFormatHelper fill a Tags map from an ingest profile
 * in UpdateTags. Each sets the encoding type and output FourCCs tags. The WM helper chooses video
 * or audio output from whichever codec name is set. The X264 and XDCAM helpers open the encoder
 * plugin's configuration and walk the subcategories of its first top-level property group, reading
 * values through getCompPropertyValue. They close the configuration before writing tags, and they
 * update inherited state such as IsMultiPass, MuxerType and IsMultiFile.
 */
using System;
using System.Runtime.CompilerServices;
using Engine.Encoding;
using Engine.Storage;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
    internal class WMFileFormatHelper : ConfigurableFileFormatHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WMFileFormatHelper()
        {
            // VideoAudio remains the output type when UpdateTags finds neither a video nor an
            // audio codec name.
            OutputType = ProfileOutputType.VideoAudio;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool UpdateTags(IIngestProfile profile, Tags m_Tags)
        {
            // A video codec name takes precedence over an audio one. If both names are empty, the
            // tags and OutputType are left as they were, so a value set by an earlier call
            // persists.
            if (profile.Compression.WM.VideoCodecName.Length != 0)
            {
                OutputType = ProfileOutputType.Video;
                m_Tags[Tag_EncodingType] = Tag_EncodingType_VOD;
                m_Tags[Tag_OutputFourCCs] = Tag_OutputFourCCs_WMV1;
            }
            else if (profile.Compression.WM.AudioCodecName.Length != 0)
            {
                OutputType = ProfileOutputType.Audio;
                m_Tags[Tag_EncodingType] = Tag_EncodingType_WAVE;
                m_Tags[Tag_OutputFourCCs] = Tag_OutputFourCCs_WMA2;
            }
            return true;
        }
    }

    internal class X264FileFormatHelper : ConfigurableFileFormatHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool UpdateTags(IIngestProfile profile, Tags tags)
        {
            // When the profile's plugin compression is not an IMIConfigurable, the method returns
            // false and writes no tags.
            IMIConfigurable compression = profile.EncoderPluginCompression as IMIConfigurable;
            if (compression == null)
            {
                return false;
            }
            // StartConfiguration is paired with CompleteConfiguration(false) below, and the
            // property reads happen between the two calls.
            compression.StartConfiguration();
            var mainCategories = compression.Properties as object[];
            // Only the first top-level group is searched, and its Properties are treated as an
            // array of property groups.
            var main = mainCategories[0] as IMIPropertyGroup;
            var categories = main.Properties as object[];
            string preset = null;
            int hResolution = 0, vResolution = 0;
            // If no category is named Tag_SubCategory_Video, the tags get resolutions "0" and a
            // null compression type. If several categories match, the last one wins.
            for (int i = 0; i < categories.Length; i++)
            {
                var category = categories[i] as IMIPropertyGroup;
                if (category.Name == Tag_SubCategory_Video)
                {
                    hResolution = Convert.ToInt32(getCompPropertyValue(category, Tag_Resolution_Horizontal));
                    vResolution = Convert.ToInt32(getCompPropertyValue(category, Tag_Resolution_Vertical));
                    preset = Tag_Preset_Name_H264;
                    var mpo = getCompPropertyValue(category, Tag_MultiPassOption);
                    // IsMultiPass changes only when the multipass option is present; otherwise it
                    // keeps its previous value.
                    if (mpo != null)
                    {
                        IsMultiPass = Convert.ToBoolean(mpo);
                    }
                }
            }
            compression.CompleteConfiguration(false);
            compression = null;

            tags[Tag_EncodingType] = Tag_EncodingType_Elecard_MP4_1;
            tags[Tag_OutputFourCCs] = Tag_OutputFourCCs_Elecard_MP4_1;
            tags[Tag_CompressionType] = preset;
            tags[Tag_InputHorizontalResolution] = hResolution.ToString();
            tags[Tag_InputVerticalResolution] = vResolution.ToString();

            return true;
        }
    }

    internal class XDCAMFileFormatHelper : ConfigurableFileFormatHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool UpdateTags(IIngestProfile profile, Tags m_Tags)
        {
            IMIConfigurable compression = profile.EncoderPluginCompression as IMIConfigurable;
            if (compression == null)
            {
                return false;
            }
            compression.StartConfiguration();
            var mainCategories = compression.Properties as object[];
            var main = mainCategories[0] as IMIPropertyGroup;
            var categories = main.Properties as object[];

            // This IMX 50 type is used for the FourCC choice when no video category is found.
            _MIMPEGTypes _m2vType = _MIMPEGTypes.MpegType_MPEG_XDCAM_IMX_50;

            String pixelModel = null;
            int hResolution = 0, vResolution = 0;
            String muxerType = null;
            for (int i = 0; i < categories.Length; i++)
            {
                var category = categories[i] as IMIPropertyGroup;
                if (category.Name == Tag_SubCategory_Video)
                {
                    hResolution = Convert.ToInt32(getCompPropertyValue(category, Tag_Resolution_Horizontal));
                    vResolution = Convert.ToInt32(getCompPropertyValue(category, Tag_Resolution_Vertical));

                    pixelModel = (string)getCompPropertyValue(category, Tag_PixelModel);

                    // The stored property value is converted to an int and then cast to the enum,
                    // so any integer is accepted without range checking.
                    _m2vType = (_MIMPEGTypes)Convert.ToInt32(getCompPropertyValue(category, Tag_MPEGType));

                    var mpo = getCompPropertyValue(category, Tag_MultiPassOption);
                    if (mpo != null)
                    {
                        IsMultiPass = Convert.ToBoolean(mpo);
                    }
                }
                else if (category.Name == Tag_SubCategory_General)
                {
                    muxerType = (string)getCompPropertyValue(category, Tag_MuxerType);
                }
            }
            compression.CompleteConfiguration(false);
            compression = null;

            MuxerType = muxerType;

            // For a muxer type other than MXF or MuxTS, the encoding type tag is not written and
            // any existing value stays.
            if (muxerType == Tag_MuxerType_MXF)
            {
                m_Tags[Tag_EncodingType] = Tag_EncodingType_MXF;
            }
            else if (muxerType == Tag_MuxerType_MuxTS)
            {
                m_Tags[Tag_EncodingType] = Tag_EncodingType_Elecard_MP4_1;
            }

            // The suffix comes from the first check that matches, in the order EX, IMX, HD. When
            // none matches, the FourCC is the bare prefix.
            String outputFourCCs = Tag_OutputFourCCs_;
            if (Engine.Settings.MI2XDCAMSettings.CheckIsEX(_m2vType))
            {
                outputFourCCs += Tag_OutputFourCCs_EX;
            }
            else if (Engine.Settings.MI2XDCAMSettings.CheckIsIMX(_m2vType))
            {
                outputFourCCs += Tag_OutputFourCCs_IMX50;
            }
            else if (Engine.Settings.MI2XDCAMSettings.CheckIsHD(_m2vType))
            {
                outputFourCCs += Tag_OutputFourCCs_IMX50_MOV;
            }

            m_Tags[Tag_OutputFourCCs] = outputFourCCs;
            m_Tags[Tag_CompressionType] = pixelModel;

            m_Tags[Tag_InputHorizontalResolution] = hResolution.ToString();
            m_Tags[Tag_InputVerticalResolution] = vResolution.ToString();

            // Output counts as multi-file when elementary output has elementary audio enabled, or
            // when the muxer type is the elementary one.
            IsMultiFile = (IsElementary && IsElementaryAudioEnabled) || muxerType == Tag_MuxerType_Elementary;

            return true;
        }
    }
}
