/*
 * Derives DNxHD codec labels, a fixed container tag, and the frame size and rate from a VC-3
 * profile's compression settings. UpdateTags opens a configuration session on the plugin and scans
 * the child groups of the first property group for video settings, mux type and elementary audio
 * options. It then closes the session and maps the mux type to a codec label. It also writes
 * IsElementary, IsMultiPass, MuxerType and IsMultiFile on the inherited state.
 */
using System;
using Engine.Encoding;
using Engine.Storage;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// The VC3 file format helper.
    /// </summary>
    internal class VC3FileFormatHelper : ConfigurableFileFormatHelper
    {
        /// <summary>
        /// Update all tags for the file format profile.
        /// </summary>
        /// <param name="profile">The file format profile.</param>
        /// <param name="m_Tags">The current profile tags.</param>
        /// <returns>True if operation completed sucessfully; else False.</returns>
        public override bool UpdateTags(IIngestProfile profile, Tags m_Tags)
        {
            // A non-configurable plugin returns false with tags and flags unchanged.
            IMIConfigurable i = profile.EncoderPluginCompression as IMIConfigurable;
            if (i == null)
                return false;

            // Cleared first because only the OP-Atom branch sets it to true.
            IsElementary = false;

            i.StartConfiguration();
            Object[] opts = i.Properties as Object[];

            opts = ((IMIPropertyGroup)opts[0]).Properties as Object[];

            string frameRate = null;
            int width = 0;
            int height = 0;
            string muxType = null;

            for (int i1 = 0; i1 < opts.Length; i1++)
            {
                IMIPropertyGroup grp = opts[i1] as IMIPropertyGroup;
                switch (grp.Name)
                {
                    case CompressionSettings.MPEGVideoGroupName:
                        width = Convert.ToInt32(getCompPropertyValue(grp, CompressionSettings.MI2_VIDEO_WIDTH));
                        height = Convert.ToInt32(getCompPropertyValue(grp, CompressionSettings.MI2_VIDEO_HEIGHT));
                        frameRate = (string)getCompPropertyValue(grp, CompressionSettings.MI2_FRAME_RATE);
                        // Multipass is updated only when the property exists; otherwise the
                        // earlier value stays.
                        object multiPassObj = getCompPropertyValue(grp, CompressionSettings.MI2_MULTIPASS);
                        if (multiPassObj != null)
                            IsMultiPass = Convert.ToBoolean(multiPassObj);
                        break;
                    case CompressionSettings.MI2_CONTAINER_MUX_GROUP:
                        muxType = (string)getCompPropertyValue(grp, CompressionSettings.MI2_MUX_TYPE);
                        break;
                    case CompressionSettings.MI2_CONTAINER_ExtOption_GROUP:
                        updateElementaryAudioInfo(grp);
                        break;
                } // switch
            } // for

            i.CompleteConfiguration(false);
            i = null;

            MuxerType = muxType;

            // QTMuxValue and MPEGTSMuxValue both give the plain "DNxHD" label; an unmatched mux
            // type leaves Codec untouched.
            if (muxType == CompressionSettings.QTMuxValue || muxType == CompressionSettings.MPEGTSMuxValue)
            {
                m_Tags[Tags.Codec] = "DNxHD";
            }
            else if (muxType == CompressionSettings.MaterialExchangeMuxValueEx)
            {
                m_Tags[Tags.Codec] = "DNxHD / OP-Atom";
                // OP-Atom output counts as elementary, which feeds IsMultiFile below.
                IsElementary = true;
            }
            else if (muxType == CompressionSettings.MaterialExchangeMuxValue)
            {
                m_Tags[Tags.Codec] = "DNxHD / OP-1a";
            }
            else if (muxType == CompressionSettings.QTMuxValueEx)
            {
                m_Tags[Tags.Codec] = "DNxHD / MOV";
            } // if

            // The container tag is the same for every mux type.
            m_Tags[Tags.Container] = "VC-3 FDN";
            m_Tags[Tags.FrameRate] = frameRate;
            m_Tags[Tags.Width] = width.ToString();
            m_Tags[Tags.Height] = height.ToString();

            // Multiple files result only when OP-Atom is used and elementary audio is enabled.
            // Other mux types keep IsElementary false, so IsMultiFile is false for them.
            IsMultiFile = IsElementary && IsElementaryAudioEnabled;
            return true;
        }
    }
}
