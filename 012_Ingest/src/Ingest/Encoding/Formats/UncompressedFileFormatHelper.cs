/*
 * Fills codec, container and frame size tags for an uncompressed profile. Width, height and mux
 * type are read from the encoder's compression property groups inside a configuration session, and
 * the mux type is also recorded as MuxerType.
 */
using System;
using Engine.Encoding;
using Engine.Storage;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// Uncompressed file format helper.
    /// </summary>
    internal class UncompressedFileFormatHelper : ConfigurableFileFormatHelper
    {
        /// <summary>
        /// Update all tags for the file format profile.
        /// </summary>
        /// <param name="profile">The file format profile.</param>
        /// <param name="tags">The current profile tags.</param>
        /// <returns>True if operation completed sucessfully; else False.</returns>
        public override bool UpdateTags(IIngestProfile profile, Tags tags)
        {
            // Codec and container are written before the plugin check, so even a false result
            // leaves these two tags set.
            tags[Tags.Codec] = "8 bit YCbCr";
            tags[Tags.Container] = "MXF OP1a";

            IMIConfigurable i = profile.EncoderPluginCompression as IMIConfigurable;
            if (i == null)
                return false;

            i.StartConfiguration();
            Object[] opts = i.Properties as Object[];

            opts = ((IMIPropertyGroup)opts[0]).Properties as Object[];

            int width = 0;
            int height = 0;
            // Without a mux group the mux type keeps this 8-bit value, and a mux value that
            // matches neither branch below leaves the 8-bit codec set above.
            string muxType = CompressionSettings.UncompressedMuxValue;

            for (int i1 = 0; i1 < opts.Length; i1++)
            {
                IMIPropertyGroup grp = opts[i1] as IMIPropertyGroup;
                switch (grp.Name)
                {
                    case CompressionSettings.MPEGVideoGroupName:
                        width = Convert.ToInt32(getCompPropertyValue(grp, CompressionSettings.MI2_VIDEO_WIDTH));
                        height = Convert.ToInt32(getCompPropertyValue(grp, CompressionSettings.MI2_VIDEO_HEIGHT));
                        break;
                    case CompressionSettings.MI2_CONTAINER_MUX_GROUP:
                        muxType = (string)getCompPropertyValue(grp, CompressionSettings.MI2_MUX_TYPE);
                        break;
                } // switch
            } // for

            // Closes the session opened by StartConfiguration once every group has been read.
            i.CompleteConfiguration(false);
            i = null;

            MuxerType = muxType;

            if (muxType == CompressionSettings.UncompressedMuxValue)
            {
                tags[Tags.Codec] = "8 bit YCbCr";
            }
            else if (muxType == CompressionSettings.UncompressedMuxValue_10Bit)
            {
                tags[Tags.Codec] = "10 bit YCbCr";
            } // if

            // Width and height stay 0 when no video group exists, which gives "0" tags.
            tags[Tags.Width] = width.ToString();
            tags[Tags.Height] = height.ToString();

            return true;
        }
    }
}
