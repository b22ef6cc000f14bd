/*
 * Builds an MPEG profile's display tags and inherited flags from its encoder compression settings.
 * UpdateTags opens a configuration session on the compression plugin and scans the child groups of
 * its first property group for video size, frame rate, MPEG type, multipass, mux type and
 * elementary audio options. It then closes the session, maps the mux type to a codec label, and
 * writes IsElementary, MuxerType and IsMultiFile.
 */
using System;
using Engine.Encoding;
using Engine.Storage;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{

    /// <summary>
    /// The MPEG file format helper.
    /// </summary>
    internal class MPEGFileFormatHelper : ConfigurableFileFormatHelper
    {
        /// <summary>
        /// Update all tags for the file format profile.
        /// </summary>
        /// <param name="profile">The file format profile.</param>
        /// <param name="m_Tags">The current profile tags.</param>
        /// <returns>True if operation completed sucessfully; else False.</returns>
        public override bool UpdateTags(IIngestProfile profile, Tags m_Tags)
        {
            // A plugin that is not configurable returns false before StartConfiguration, leaving
            // every tag and flag as it was.
            IMIConfigurable i = profile.EncoderPluginCompression as IMIConfigurable;
            if (i == null)
                return false;

            // Cleared first because only the MXFESMuxValue branch below sets it to true again.
            IsElementary = false;
            i.StartConfiguration();
            Object[] opts = i.Properties as Object[];

            opts = ((IMIPropertyGroup)opts[0]).Properties as Object[];

            // Without a video group these defaults stand: the MPEG2 type, width and height written
            // as "0", and a null frame rate.
            _MIMPEGTypes mpegType = _MIMPEGTypes.MpegType_MPEG2;
            string muxType = null;

            int width = 0;
            int height = 0;
            string frameRate = null;

            for (int i1 = 0; i1 < opts.Length; i1++)
            {
                IMIPropertyGroup grp = opts[i1] as IMIPropertyGroup;
                switch (grp.Name)
                {
                    case CompressionSettings.MPEGVideoGroupName:
                        width = Convert.ToInt32(getCompPropertyValue(grp, CompressionSettings.MI2_VIDEO_WIDTH));
                        height = Convert.ToInt32(getCompPropertyValue(grp, CompressionSettings.MI2_VIDEO_HEIGHT));
                        frameRate = (string)getCompPropertyValue(grp, CompressionSettings.MI2_FRAME_RATE);
                        mpegType = (_MIMPEGTypes)Convert.ToInt32(getCompPropertyValue(grp, CompressionSettings.MI2_MPEG_TYPE));
                        // IsMultiPass changes only when the property is present; otherwise it
                        // keeps its earlier value.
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

            MuxerType = muxType;

            // Runs only for MPEGTSMuxValue, and runs while the configuration session is still
            // open.
            if (muxType == CompressionSettings.MPEGTSMuxValue)
                updateEncrpytionStatus(opts);

            i.CompleteConfiguration(false);
            i = null;

            // A mux type that matches none of these branches leaves any existing Codec tag
            // unchanged.
            if (muxType == CompressionSettings.MPEGTS_HDV_MuxValue)
            {
                m_Tags[Tags.Codec] = (profile.IsEncryptedRecord) ? "MPEG-2 / HDV (Encrypted)" : "MPEG-2 / HDV";
            }
            else if (muxType == CompressionSettings.MPEGTSMuxValue)
            {
                m_Tags[Tags.Codec] = (profile.IsEncryptedRecord) ? "MPEG-2 (Encrypted)" : "MPEG-2";
            }
            else if (muxType == CompressionSettings.MaterialExchangeMuxValue)
            {
                m_Tags[Tags.Codec] = "MPEG-2 / OP-1a";
            }
            else if (muxType == CompressionSettings.MaterialExchangeMuxValueEx)
            {
                m_Tags[Tags.Codec] = "MPEG-2 / OP-Atom";
            }
            else if (muxType == CompressionSettings.MXFESMuxValue)
            {
                m_Tags[Tags.Codec] = "MPEG2 elementary stream";
                IsElementary = true;
            }
            else if (muxType == CompressionSettings.MP4MuxValue)
            {
                m_Tags[Tags.Codec] = "H264 / MP4";
            } // if

            // Drops the first nine characters of the enum name and turns underscores into spaces,
            // so the default MpegType_MPEG2 gives "MPEG2".
            m_Tags[Tags.Container] = mpegType.ToString().Substring(9).Replace('_', ' ');

            m_Tags[Tags.FrameRate] = frameRate;
            m_Tags[Tags.Width] = width.ToString();
            m_Tags[Tags.Height] = height.ToString();

            // True for an elementary stream with elementary audio enabled, or for the OP-Atom mux
            // whatever the audio settings.
            IsMultiFile = (IsElementary && IsElementaryAudioEnabled) || muxType == CompressionSettings.MaterialExchangeMuxValueEx;

            return true;
        }
    }
}
