/*
 * Reads the H.264 compression plugin's settings and turns them into record tags and helper flags.
 * The muxer type from the Muxing group decides the plugin tag and whether output is elementary.
 * Together with the audio settings, it also decides whether the recording spans several files. For
 * the Mov2Enc MP4 muxer, the encryption settings are checked while the configuration is still
 * open.
 */
using System;
using System.Text;
using Engine.Storage;
using Engine.Encoding;
using IngestCoreLib;
using Elnenor.Ingest.Db;
using System.Runtime.CompilerServices;

namespace Ingest.Encoding.Formats
{
	class H264FileFormatHelper : ConfigurableFileFormatHelper
	{		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool UpdateTags(IIngestProfile profile, Tags m_Tags)
		{
            IMIConfigurable comp_plugin = profile.EncoderPluginCompression as IMIConfigurable;
            if (comp_plugin == null)
            {
                return false;
            }

            // Reset first so a reused helper is not left elementary from an earlier call; only the
            // elementary muxer sets it back to true.
            IsElementary = false;
			comp_plugin.StartConfiguration();
			object[] properties = comp_plugin.Properties as object[];
			properties = ((IMIPropertyGroup)properties[0]).Properties as object[];
			string fileExt = null;
			int width = 0;
			int height = 0;
			string muxer = null;
			for (int j = 0; j < properties.Length; j++)
			{
				IMIPropertyGroup group = properties[j] as IMIPropertyGroup;
				if (group.Name == "General")
				{
					width = Convert.ToInt32(getCompPropertyValue(group, "Width"));
					height = Convert.ToInt32(getCompPropertyValue(group, "Height"));
					fileExt = (string)getCompPropertyValue(group, "File Extension");

					//check MultiPass (two passes) option
					object mPassValue = getCompPropertyValue(group, "Multipass");
					if (mPassValue != null)
					{
						IsMultiPass = Convert.ToBoolean(mPassValue);
					}
				}
				else if (group.Name == "Muxing")
				{
					muxer = (string)getCompPropertyValue(group, "Muxer Type");
				}
				else if (group.Name == "Audio")
				{
					// Each Audio group found is passed to updateElementaryAudioInfo.
					updateElementaryAudioInfo(group);
				}
			}
			
			MuxerType = muxer;

			if( muxer == "Mov2Enc 3GP/MP4")
			{
                // Called before CompleteConfiguration, and given the group list rather than the
                // top-level properties.
                updateEncrpytionStatus(properties);
            }

            comp_plugin.CompleteConfiguration(false);
			comp_plugin = null;

			// The encrypted variants follow the profile's IsEncryptedRecord, not this helper's own
			// flag. A muxer outside these cases leaves any PLUGIN tag already in m_Tags as it was.
			if( muxer == "Transport Stream")
			{
                m_Tags[Keyword.PLUGIN] = profile.IsEncryptedRecord ? Value.Encrypted_TRANSPORT_STREAM : Value.TRANSPORT_STREAM;
            }
            else if (muxer == "Mov2Enc 3GP/MP4")
            {
                m_Tags[Keyword.PLUGIN] = profile.IsEncryptedRecord ? Value.Encrypted_MPEG4 : Value.MPEG4; 
            }
			else if (muxer == "None (Elementary)")
			{
				m_Tags[Keyword.PLUGIN] = Value.MPV_ELEMENTARY;
				IsElementary = true;
			}
            else if (muxer == "Quicktime File")
            {
                m_Tags[Keyword.PLUGIN] = Value.MAIN_CONCEPT_QT;
            }
            else if (muxer == "DNxHD QuickTime File")
            {
                m_Tags[Keyword.PLUGIN] = Value.QUICKTIME;
            }
            else if (muxer == "Matrox DNxHD QuickTime File")
            {
                m_Tags[Keyword.PLUGIN] = Value.MXF;
            }
            else if (muxer == "Matrox H264 QuickTime File")
            {
                m_Tags[Keyword.PLUGIN] = Value.MAIN_CONCEPT_QT;
            }
			m_Tags[Keyword.EXT] = fileExt;
			m_Tags[(string)Keyword.WIDTH] = width.ToString();
			m_Tags[(string)Keyword.HEIGHT] = height.ToString();
			// For example, the elementary muxer with elementary audio enabled gives true, so
			// GetOutputFiles may list sibling audio files. Transport Stream counts as multi-file
			// regardless of audio.
			IsMultiFile = (IsElementary && IsElementaryAudioEnabled) || muxer == "Transport Stream";
			return true;
		}		
	}
}
