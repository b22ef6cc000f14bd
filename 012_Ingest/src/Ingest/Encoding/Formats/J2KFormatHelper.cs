using System;

using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
	internal class J2KFormatHelper : ConfigurableFileFormatHelper
	{
        public J2KFormatHelper()
		{
		}

        #region Public

        /// <summary>
        /// Reads frame size, low bit rate, multipass and muxer type from the compression plugin's
        /// "Video Settings" and "Options" groups, then writes them into tags; returns false even
        /// after success.
        /// </summary>
        public override bool UpdateTags(Engine.Encoding.IIngestProfile profile, Engine.Storage.Tags m_Tags)
		{
			IMIConfigurable compressionPlugin = profile.EncoderPluginCompression as IMIConfigurable;

			// Without a configurable compression plugin, no tags are written and IsElementary
			// keeps its earlier value.
			if (compressionPlugin == null)
				return false;

			//reset elementary streams flag
			IsElementary = false;

			// StartConfiguration must come before reading Properties and be paired with
			// CompleteConfiguration(false) below.
			compressionPlugin.StartConfiguration();

			object[] properties = compressionPlugin.Properties as object[];
			// The first top-level entry is expected to be a group whose Properties hold the
			// setting groups that are scanned next.
			properties = (properties[0] as IMIPropertyGroup).Properties as object[];

			string strLBR = null;
			int videoWidth = 0;
			int videoHeight = 0;
			string muxType = null;

			for (int i = 0; i < properties.Length; i++)
			{
				IMIPropertyGroup pg = properties[i] as IMIPropertyGroup;
				if (pg.Name == "Video Settings")
				{
                    videoWidth = Convert.ToInt32(getCompPropertyValue(pg, "FrameWidth"));
                    videoHeight = Convert.ToInt32(getCompPropertyValue(pg, "FrameHeight"));
                    strLBR = (string)getCompPropertyValue(pg, "LowBitRate");
                    var propOBMENOMultiPass = getCompPropertyValue(pg, "MultiPass"); //Add for support Multipass
                    // MultiPass is optional; when it is absent, IsMultiPass keeps its previous
                    // value.
                    if (propOBMENOMultiPass != null) IsMultiPass = Convert.ToBoolean(propOBMENOMultiPass);
                }
				else if (pg.Name == "Options")
				{
                    muxType = (string)getCompPropertyValue(pg, "MuxerType");
				}
				else
					if (pg.Name == "Advanced Audio")
						updateElementaryAudioInfo(pg);
				}

			// Assigned even when no "Options" group was found, in which case MuxerType becomes
			// null.
			MuxerType = muxType;

			compressionPlugin.CompleteConfiguration(false);
			compressionPlugin = null;
			
			// Only "MPEG2-ES" and "JPEG2000" set an extension; any other muxer leaves the existing
			// extension tag unchanged.
			if (muxType == "MPEG2-ES")
			{
				m_Tags["MC_OP1AFilenameExtension"] = "m2v";
				IsElementary = true;
			}
			else if (muxType == "JPEG2000")
			{
				m_Tags["MC_OP1AFilenameExtension"] = "mxf";
			}

			m_Tags["MC_MXFWithHeaderAtClose"] = "MPEGEssenceContainerFormatJPEG2000VideoStream";
			m_Tags["MC_BWFBroadcastWaveMPEGVariant"] = strLBR;
			// Width and height default to 0 when "Video Settings" is missing, so these tags become
			// "0".
			m_Tags["MC_BWFBroadcastWaveMPEGBitLock"] = videoWidth.ToString();
			m_Tags["MC_BWFBroadcastWaveMPEGLayer"] = videoHeight.ToString();
			return false;
		}
		#endregion //Public
	}
}
