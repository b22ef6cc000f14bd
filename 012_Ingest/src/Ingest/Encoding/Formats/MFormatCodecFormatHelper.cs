/*
 * Derives the output extension tag from an MFormat codec plugin's container settings. Within the
 * plugin's first top-level group it finds "TranscodeParameters", then its "ContainerParameters"
 * subgroup, and keeps the part of FormatCode before the first comma. For example, "MXF,OP1a"
 * yields "MPEGEssenceContainerFormatMXF". The plugin's configuration session is opened first and
 * closed afterwards, and without a configurable plugin the method returns false.
 */
using System;

using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
	internal class MFormatCodecFormatHelper : ConfigurableFileFormatHelper
	{
		public MFormatCodecFormatHelper()
		{
		}

        #region Public

        public override bool UpdateTags(Engine.Encoding.IIngestProfile profile, Engine.Storage.Tags m_Tags)
		{
			IMIConfigurable compressionPlugin = profile.EncoderPluginCompression as IMIConfigurable;

			if (compressionPlugin == null)
				return false;

			compressionPlugin.StartConfiguration();

			object[] properties = compressionPlugin.Properties as object[];
			properties = (properties[0] as IMIPropertyGroup).Properties as object[];
			string format = null;
			for(int i=0; i<properties.Length; ++i)
			{
				IMIPropertyGroup pg = properties[i] as IMIPropertyGroup;
				if (pg.Name == "TranscodeParameters")
				{
					foreach (object obj in ((properties[i] as IMIPropertyGroup).Properties as object[]))
					{
						IMIPropertyGroup spg = obj as IMIPropertyGroup;
						if (spg != null && spg.Name == "ContainerParameters")
						{
                            format = (string)getCompPropertyValue(spg, "FormatCode");
							// A later matching subgroup overwrites the tag set by an earlier one.
							m_Tags["MC_OP1AFilenameExtension"] = "MPEGEssenceContainerFormat" + format.Split(',')[0]; 
						}
					}
				}
			}

			compressionPlugin.CompleteConfiguration(false);
			compressionPlugin = null;
			return true;
		}
		#endregion //Public
	}
}
