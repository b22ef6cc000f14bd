/*
 * Reads the CUDA AVC encoder plugin's settings and turns them into ingest tags and helper flags.
 * Inside a configuration session it walks the groups under the first top-level property group,
 * collecting bitrate, target speed size, multipass, muxer type and P2 settings. After closing the
 * session it decides whether audio may be merged, fills the target tags and marks multi-file
 * output. It also stores the muxer type so the base class switches to P2 file handling.
 */
using System;
using System.Text;
using IngestCoreLib;
using Engine.Encoding;
using Engine.Storage;

namespace Ingest.Encoding.Formats
{
    internal class CudaAVCFileFormatHelper : ConfigurableFileFormatHelper
    {
		/// <summary>
		/// Returns false without touching the tags when the compression plugin is not configurable,
		/// and true otherwise. IsElementary is cleared first so that only ES output sets it.
		/// </summary>
		public override bool UpdateTags(IIngestProfile profile, Tags m_Tags)
		{
			IMIConfigurable cfg = profile.EncoderPluginCompression as IMIConfigurable;
			if (cfg == null) return false;

            IsElementary = false;

			// All property reads happen between StartConfiguration and the
			// CompleteConfiguration(false) call below.
			cfg.StartConfiguration();

			object[] allProps = cfg.Properties as object[];
			// Only the first top-level group is read; the groups matched in the switch are its
			// children.
			IMIPropertyGroup propGroup = allProps[0] as IMIPropertyGroup;
			allProps = propGroup.Properties as object[];

            string encodingBitRate = null;
			int speedWidth = 0;
			int speedHeight = 0;

            string muxerType = null;
            
            //for p2;
            string p2Mode = "MOV";
            // These defaults hold only when no groupVideo group exists; if that group exists,
            // missing properties overwrite them with null.
            string p2mxfRes = "OP1B";

            for (int i = 0; i < allProps.Length; i++)
			{
				IMIPropertyGroup propGrp = allProps[i] as IMIPropertyGroup;

                switch (propGrp.Name)
                {
                    case "Bitrate":
                        {
                            // A missing speed property gives 0, because Convert.ToInt32(null)
                            // returns 0.
                            speedWidth = Convert.ToInt32(getCompPropertyValue(propGrp, "speedWidth3"));
                            speedHeight = Convert.ToInt32(getCompPropertyValue(propGrp, "speedHeight3"));

                            encodingBitRate = (string)getCompPropertyValue(propGrp, "encoderBitrate2");
                            object val = getCompPropertyValue(propGrp, "MultiPassEncoding");
                            if(val != null)
                            {
                                // IsMultiPass keeps its previous value when the property is
                                // absent.
                                IsMultiPass = Convert.ToBoolean( val );
                            }
                        }
                        break;
                    case "groupVideo":
                        {
                            muxerType = (string)getCompPropertyValue(propGrp, "avcVideoOutput");
                            p2Mode = (string)getCompPropertyValue(propGrp, "modeP2");
                            p2mxfRes = (string)getCompPropertyValue(propGrp, "mxfResType");
                        }
                        break;
                    case "elementaryAudio":
                        {
                            updateElementaryAudioInfo(propGrp);
                        }
                        break;    
                }
			}

            MuxerType = muxerType;

            if (muxerType == MBS.XFCA.ExConstants.MuxerTypes.MXF)
            {
                // The encryption scan runs over the child groups only for MXF output; the
                // MergeAudio choices below read profile.IsEncryptedRecord.
                updateEncrpytionStatus(allProps);
            }

            cfg.CompleteConfiguration(false);

			cfg = null;

            // MergeAudio becomes "True", "False" or "FORBIDEN"; any muxer type not listed leaves
            // the tag untouched at this step.
            if (muxerType == MBS.XFCA.ExConstants.MuxerTypes.MOV)
            {
                m_Tags["MergeAudio"] = profile.IsEncryptedRecord ? "FORBIDEN" : "True";
            }
            else if (muxerType == MBS.XFCA.ExConstants.MuxerTypes.MXF)
            {
                m_Tags["MergeAudio"] = profile.IsEncryptedRecord ? "FORBIDEN" : "False";
            }
            else if (muxerType == MBS.XFCA.ExConstants.MuxerTypes.ES)
            {
                m_Tags["MergeAudio"] = "FORBIDEN";
                IsElementary = true;
            }
            else if (muxerType == MBS.XFCA.ExConstants.MuxerTypes.P2)
            {
                m_Tags["MergeAudio"] = "True";
            }
            else if (muxerType == MBS.XFCA.ExConstants.MuxerTypes.XF)
            {
                m_Tags["MergeAudio"] = "False";
            }
            else if (muxerType == MBS.XFCA.ExConstants.MuxerTypes.Jpeg2000)
            {
                m_Tags["MergeAudio"] = "False";
            }


            // The P2 mode is checked afterwards and can override the muxer result. For example,
            // MOV with modeP2 "XAVC" ends as "False". The MP4 branch is reached only when the mode
            // is neither MXF nor XAVC, so the default "MOV" with muxer "MP4" yields "True".
            if (p2Mode == "MXF")
            {
                if (p2mxfRes == "XAVC-Intra_4K60p")
                {
                    m_Tags["MergeAudio"] = "FORBIDEN";
                }
            }
            else if (p2Mode == "XAVC")
            {
                m_Tags["MergeAudio"] = "False";
            }
            else if (muxerType == "MP4")
            {
                m_Tags["MergeAudio"] = "True";
            }

			m_Tags["TargetExtension"] = ""; 
			// This is null when no Bitrate group was present.
			m_Tags["TargetBitrate"] = encodingBitRate;
			m_Tags["TargetSpeed_Width"] = speedWidth.ToString();
			m_Tags["TargetSpeed_Height"] = speedHeight.ToString();

            // Multi-file output applies to P2, or to ES with elementary audio enabled. For
            // example, ES with eaEnabled "yes" is true, and MOV is false.
            IsMultiFile = ((IsElementary && IsElementaryAudioEnabled) || muxerType == MBS.XFCA.ExConstants.MuxerTypes.P2) ? true : false;

			return true;
	
		}
    }
}
