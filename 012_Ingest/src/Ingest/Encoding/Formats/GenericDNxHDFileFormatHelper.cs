/*
 * Sets record tags for DNxHD formats written outside the Avid path. It opens the compression
 * plugin's configuration and reads size, file extension and multipass from the General group. It
 * then chooses MXF or QuickTime as the plugin tag according to the format.
 */
using System;
using System.Text;
using Engine.Storage;

using IngestCoreLib;
using Engine.Encoding;
using Elnenor.Ingest.Db;
using System.Runtime.CompilerServices;

namespace Ingest.Encoding.Formats
{
    class GenericDNxHDFileFormatHelper : ConfigurableFileFormatHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GenericDNxHDFileFormatHelper()
        {
            IsMultiFile = false; // it is always one file...
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool UpdateTags(IIngestProfile profile, Tags tags)
        {
            // Without a configurable compression plugin, nothing is read and no tag is written,
            // and false reports this to the caller.
            IMIConfigurable comp_plugin = profile.EncoderPluginCompression as IMIConfigurable;
            if (comp_plugin == null)
            {
                return false;
            }
            comp_plugin.StartConfiguration();
            // The first top-level property is a group whose own properties are the named groups
            // scanned below.
            object[] properties = comp_plugin.Properties as object[];
            properties = ((IMIPropertyGroup)properties[0]).Properties as object[];
            string fileExt = null;
            int width = 0;
            int height = 0;
            for (int j = 0; j < properties.Length; j++)
            {
                IMIPropertyGroup group = properties[j] as IMIPropertyGroup;
                if (group.Name == "General")
                {
                    // Convert.ToInt32 on a null value gives 0, so a missing Width or Height
                    // produces the tag "0".
                    width = Convert.ToInt32(getCompPropertyValue(group, "Width"));
                    height = Convert.ToInt32(getCompPropertyValue(group, "Height"));
                    fileExt = (string)getCompPropertyValue(group, "File Extension");

                    //check MultiPass (two passes) option
                    object mPassValue = getCompPropertyValue(group, "Multipass");
                    // When Multipass is absent, IsMultiPass keeps the value it already had.
                    if (mPassValue != null)
                    {
                        IsMultiPass = Convert.ToBoolean(mPassValue);
                    }
                }
            }
            // Closes the configuration opened above before the tags are written.
            comp_plugin.CompleteConfiguration(false);
            comp_plugin = null;

            _MIFormat format = (_MIFormat)profile.Compression.Format;

            // Format_DNxHD_QT is the remaining mapped case, and it gets QuickTime.
            if (format == _MIFormat.Format_DNxHD_FFMPEG_QT || format == _MIFormat.Format_DNxHD_OP1a)
            {
                tags[Keyword.PLUGIN] = Value.MXF;
            }
            else
            {
                tags[Keyword.PLUGIN] = Value.QUICKTIME;
            }
            tags[Keyword.GENERIC] = Value.TRUE;
            tags[Keyword.EXT] = fileExt;
            tags[(string)Keyword.WIDTH] = width.ToString();
            tags[(string)Keyword.HEIGHT] = height.ToString();
            return true;
        }
    }
}
