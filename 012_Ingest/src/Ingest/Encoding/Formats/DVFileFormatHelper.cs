/*
 * Sets DV output tags from the profile's DV settings alone, without consulting any plugin.
 */
namespace Ingest.Encoding.Formats
{
    using Engine.Encoding;
    using Engine.Storage;

    internal class DVFileFormatHelper : FileFormatHelperBase
    {
        public override bool UpdateTags(IIngestProfile profile, Tags tags)
        {
            tags["format"] = "mxf_opatom";
            // The frame rate follows the DV format, and any other format leaves r_frame_rate
            // unset.
            if (profile.Compression.DV.VideoBasic.Format == DVFormats.DV25)
            {
                tags["r_frame_rate"] = "29.97";
            }
            else if (profile.Compression.DV.VideoBasic.Format == DVFormats.DV50)
            {
                tags["r_frame_rate"] = "23.98";
            }
            else if (profile.Compression.DV.VideoBasic.Format == DVFormats.DV100)
            {
                tags["r_frame_rate"] = "24";
            }
            // TV maps to NTSC and every other standard to PAL.
            tags["video_scan"] = (profile.Compression.DV.VideoBasic.VideoStandart == DVVideoStandarts.TV) ? "NTSC" : "PAL";
            tags["frame_width"] = "720";
            // The height follows the scan just set: 576 for PAL and 480 for NTSC, with a width of
            // 720 in both cases.
            tags["frame_height"] = (tags["video_scan"] == "PAL") ? "576" : "480";
            return true;
        }

        public DVFileFormatHelper()
        {
        }
    }
}
