/*
 * Reads frame size, scan, frame rate and mode from the compression plugin and maps them to output
 * tags. MODE chooses the MXF container tag and also becomes MuxerType, while VIDEO_FRAMERATE names
 * map to numeric rate strings.
 */
namespace Ingest.Encoding.Formats
{
    using Engine.Encoding;
    using Engine.Storage;
    using IngestCoreLib;
    using System;

    internal class DV100FileFormatHelper : ConfigurableFileFormatHelper
    {
        public override bool UpdateTags(IIngestProfile profile, Tags tags)
        {
            // The format tag is set before the plugin check, so it is already in place even when
            // false is returned.
            tags["format"] = "mxf_opatom";
            IMIConfigurable plugin = profile.EncoderPluginCompression as IMIConfigurable;
            if (plugin == null)
            {
                return false;
            }
            plugin.StartConfiguration();
            object[] groups = plugin.Properties as object[];
            groups = ((IMIPropertyGroup) groups[0]).Properties as object[];
            string frameRate = "";
            string videoScan = null;
            int frameWidth = 0;
            int frameHeight = 0;
            // XDCAM1 is the default when no GENERAL group is found. A GENERAL group without MODE
            // leaves mode null, and the format then stays "mxf_opatom".
            string mode = "XDCAM1";
            for (int i = 0; i < groups.Length; i++)
            {
                IMIPropertyGroup group = groups[i] as IMIPropertyGroup;
                if (group.Name == "DATA_FORMAT")
                {
                    frameWidth = Convert.ToInt32(getCompPropertyValue(group, "FRAME_WIDTH"));
                    frameHeight = Convert.ToInt32(getCompPropertyValue(group, "FRAME_HEIGHT"));
                    videoScan = (string) getCompPropertyValue(group, "VIDEO_SCAN");
                    frameRate = getCompPropertyValue(group, "VIDEO_FRAMERATE").ToString();
                    continue;
                }
                if (group.Name == "GENERAL")
                {
                    mode = (string) getCompPropertyValue(group, "MODE");
                }
            }
            // Completed with false, because this method only reads properties and writes none
            // back.
            plugin.CompleteConfiguration(false);
            plugin = null;
            // MuxerType receives the raw mode, and a mode not listed below keeps the format set at
            // the start.
            MuxerType = mode;
            if (mode == "XDCAM1")
            {
                tags["format"] = "mxf_opatom";
            }
            else if (mode == "ARRI")
            {
                tags["format"] = "mxf";
            }
            else if (mode == "SONY")
            {
                tags["format"] = "mxf_d10";
            }
            else if (mode == "AVCINTRA")
            {
                tags["format"] = "mxf";
            }
            // A frame-rate name not listed here leaves r_frame_rate unset.
            if (frameRate == "VFR_29_97")
            {
                tags["r_frame_rate"] = "29.97";
            }
            else if (frameRate == "VFR_23_98")
            {
                tags["r_frame_rate"] = "23.98";
            }
            else if (frameRate == "VFR_24")
            {
                tags["r_frame_rate"] = "24";
            }
            else if (frameRate == "VFR_25")
            {
                tags["r_frame_rate"] = "25";
            }
            else if (frameRate == "VFR_50")
            {
                tags["r_frame_rate"] = "50";
            }
            tags["video_scan"] = videoScan;
            tags["frame_width"] = frameWidth.ToString();
            tags["frame_height"] = frameHeight.ToString();
            return true;
        }

        public DV100FileFormatHelper()
        {
        }
    }
}
