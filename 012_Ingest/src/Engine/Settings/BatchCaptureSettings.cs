/*
 * Plain settings objects for an ingest encoder: batch capture from an external tape deck,
 * snapshots, preview, black and freeze frame detection, and per-source parameters.
 * MI2EncoderSettings holds the other types, and its constructor creates each of its lists and
 * nested settings objects, so code can reach into them without null checks. Most members are plain
 * fields or pass-through properties. A few carry rules: PortDelay is clamped, and the detector
 * types use JsonProperty so Newtonsoft.Json writes their keys under fixed names. CopyTo and Clone
 * copy values from one instance into another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Engine.Metadata;
using Engine.Utility;
using Newtonsoft.Json;

namespace Engine.Settings
{
	/// <summary>
	/// Class to provide settings for batchcaputing external tape
	/// </summary>
	public class BatchCaptureSettings
	{
		/// <summary>
		/// Defaults go through the property setters. PortDelay 20 passes its clamp unchanged.
		/// HandleIn, HandleOut, IsDropFrame, SplitWhenTCJump and UseEncoderTCForCapture keep their
		/// type defaults of 0 or false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BatchCaptureSettings()
		{
			Port = Localization.Strings.COMAnyAvailable;
			Preroll = 120;
			PortDelay = 20;
			TCType = ExternalDevice.Sony9Pin.TimeRequestDataType.LTC_TIME;
			Framerate = 25;
			JumpThresholdFrames = 10;
		}

		/// <summary>
		/// Backing field for PortDelay. Its setter keeps the value within 10..30 inclusive.
		/// </summary>
		private int m_portDelay;
		public int PortDelay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.m_portDelay; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Clamp to the upper bound first, then the lower bound. For example, 5 gives
				// Min(5,30)=5 and then Max(5,10)=10, and 45 gives 30. Because 10 is below 30, the
				// order of the two steps does not change the result.
				int valueMax = Math.Min(value, 30);
				this.m_portDelay = Math.Max(valueMax, 10);
			}
		}
		public int Preroll { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
		public int HandleIn { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
		public int HandleOut { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
		public string Port { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

		public ExternalDevice.Sony9Pin.TimeRequestDataType TCType { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
		public double Framerate { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
		public bool IsDropFrame { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

		public bool SplitWhenTCJump { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
		public int JumpThresholdFrames { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
		public bool UseEncoderTCForCapture { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }
       
    	/// <summary>
    	/// Copies every property onto _dest, which must not be null. PortDelay is read from the
    	/// backing field and runs through _dest's clamp again, which leaves it unchanged because it
    	/// is already in range. Port is a string, so both objects end up sharing the same immutable
    	/// value.
    	/// </summary>
    	[MethodImpl(MethodImplOptions.NoInlining)]
		public void CopyTo(BatchCaptureSettings _dest)
		{
			_dest.PortDelay = m_portDelay;
			_dest.Preroll = Preroll;
			_dest.HandleIn = HandleIn;
			_dest.HandleOut = HandleOut;
			_dest.Port = Port;

			_dest.TCType = TCType;
			_dest.Framerate = Framerate;
			_dest.IsDropFrame = IsDropFrame;
			_dest.SplitWhenTCJump = SplitWhenTCJump;
			_dest.JumpThresholdFrames = JumpThresholdFrames;
			_dest.UseEncoderTCForCapture = UseEncoderTCForCapture;
		}
	}

	/// <summary>
	/// Each new instance gets a fresh GUID string as ID. Code that must keep an existing identity
	/// has to assign ID after construction. Name is left null, StreamEnabled is false, and
	/// RecordingMode starts at its enum default.
	/// </summary>
	public class MI2EncoderSettings
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MI2EncoderSettings()
		{
			ID = Guid.NewGuid().ToString();

			Sources = new List<MI2EncoderSourceSettings>();
			Profiles = new List<MI2EncoderProfileSettings>();
			Scheduler = new MI2SchedulerSettings();
			BatchCaptureSettings = new MI2BatchCaptureSettingsEx();
			BatchRecorderSettings = new MI2BatchRecorderSettings();
			PreviewEnabled = true;
			DrawPreviewEnabled = true;
			AudioSettings = new MI2EncoderAudioSettings();
			VideoSettings = new MI2EncoderVideoSettings();
			StreamSettings = new MI2EncoderStreamSettings();
			SnapshotSettings = new MtsEncoderSnapshotSettings();
			PreviewSettings = new MtsEncoderPreviewSettings();
			BlackAndFreezeFrameSettings = new MtsBlackAndFreezeFrameSettings();
		}

		public string Name;
		public string ID;
		public MI2EncoderRecordingMode RecordingMode;
		public List<MI2EncoderSourceSettings> Sources;
		public List<MI2EncoderProfileSettings> Profiles;
		public MI2SchedulerSettings Scheduler;
		public MI2BatchCaptureSettingsEx BatchCaptureSettings;
		public MI2BatchRecorderSettings BatchRecorderSettings;
		public bool PreviewEnabled;
		public bool DrawPreviewEnabled;

		public MI2EncoderAudioSettings AudioSettings;
		public MI2EncoderVideoSettings VideoSettings;
		public MI2EncoderStreamSettings StreamSettings;
		public MtsEncoderSnapshotSettings SnapshotSettings;
		public MtsEncoderPreviewSettings PreviewSettings;
		public MtsBlackAndFreezeFrameSettings BlackAndFreezeFrameSettings;

		public bool StreamEnabled;
	}

	/// <summary>
	/// Snapshot defaults are a 640x480 JPEG, with "RemoveField" as the deinterlace mode and "%N" as
	/// the file name pattern. UseOriginalDimensions starts false, so Width and Height apply unless
	/// it is set.
	/// </summary>
	public class MtsEncoderSnapshotSettings
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MtsEncoderSnapshotSettings()
		{
			DeinterlaceMode = "RemoveField";
			Width = 640;
			Height = 480;

			// The folder is resolved once, when this object is built, from
			// ModuleSettings.SyvoRixMediaFolder. Later changes to that setting do not update an
			// existing instance.
			ImageFolder = MI2FolderSettings.AnalyseFolder(ModuleSettings.SyvoRixMediaFolder).Folder;
			ImageFileName = "%N";
			ImageFormat = "JPEG";
		}

		public string ImageFolder;
		public string ImageFileName;
		public string ImageFormat;
		public string DeinterlaceMode;
		public int Width;
		public int Height;
		public bool UseOriginalDimensions;
	}

	/// <summary>
	/// ShowTCOnPreview starts false. PreviewTCType starts at 1 and PixelateValue at 0, and this
	/// class gives no meaning to those numbers.
	/// </summary>
	public class MtsEncoderPreviewSettings
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MtsEncoderPreviewSettings()
		{
			PreviewTCType = 1;
			PixelateValue = 0;
		}

		public bool ShowTCOnPreview;
		public int PreviewTCType;
		public int PixelateValue;
	}

	/// <summary>
	/// Both detector settings objects are created here, so BlackFrameSettings and
	/// FreezeFrameSettings are non-null until a caller assigns null. The enable, email and log
	/// flags start false, and both log folders start null.
	/// </summary>
	public class MtsBlackAndFreezeFrameSettings
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MtsBlackAndFreezeFrameSettings()
		{
			BlackFrameSettings = new DetectBlackSettings();
			FreezeFrameSettings = new DetectFreezeSettings();
		}

		bool enableBlackFrameDetection;
		bool enableFreezeFrameDetection;

		bool sendEmailBlackFrameDetection;
		bool sendEmailFreezeFrameDetection;

		bool enableLogFreezeFrameDetection;
		string freezeFrameDetectionLogFolder;
		bool enableLogBlackFrameDetection;
		string blackFrameDetectionLogFolder;

		DetectBlackSettings blackFrameSettings;
		DetectFreezeSettings freezeFrameSettings;

		public bool EnableBlackFrameDetection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return enableBlackFrameDetection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { enableBlackFrameDetection = value; }
		}

		public bool EnableFreezeFrameDetection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return enableFreezeFrameDetection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { enableFreezeFrameDetection = value; }
		}

		public bool SendEmailBlackFrameDetection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return sendEmailBlackFrameDetection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { sendEmailBlackFrameDetection = value; }
		}

		public bool SendEmailFreezeFrameDetection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return sendEmailFreezeFrameDetection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { sendEmailFreezeFrameDetection = value; }
		}

		public bool EnableLogFreezeFrameDetection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return enableLogFreezeFrameDetection;}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { enableLogFreezeFrameDetection = value; }
		}

		public string FreezeFrameDetectionLogFolder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return freezeFrameDetectionLogFolder; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { freezeFrameDetectionLogFolder = value; }
		}

		public bool EnableLogBlackFrameDetection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return enableLogBlackFrameDetection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { enableLogBlackFrameDetection = value; }
		}

		public string BlackFrameDetectionLogFolder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return blackFrameDetectionLogFolder; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { blackFrameDetectionLogFolder = value; }
		}

		public DetectBlackSettings BlackFrameSettings
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return blackFrameSettings; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { blackFrameSettings = value; }
		}

		public DetectFreezeSettings FreezeFrameSettings
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return freezeFrameSettings; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { freezeFrameSettings = value; }
		}
	}

	/// <summary>
	/// Pairs an analyzer name with its parameters. The private backing fields are not public, so
	/// Newtonsoft.Json by default writes only the analyzer and params properties.
	/// </summary>
	public class DetectBlackSettings
	{
		[MethodImpl (MethodImplOptions.NoInlining)]
		public DetectBlackSettings()
		{
			analyzer = "blackdetect";
			parameters = new DetectBlackParams();
			// Overrides the 2000 that DetectBlackParams sets in its own constructor. A
			// DetectBlackSettings therefore starts with duration 400, while a DetectBlackParams
			// created alone starts with 2000.
			parameters.duration = 400;
		}

		string AnalyzerName;
		
		DetectBlackParams innerParams;

		public string analyzer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return AnalyzerName; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { AnalyzerName = value; }
		}

		/// <summary>
		/// The JSON key is "params" while the C# property is named parameters.
		/// </summary>
		[JsonProperty("params")]
		public DetectBlackParams parameters
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return innerParams; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { innerParams = value; }
		}
	}

	/// <summary>
	/// The lowercase property names double as the JSON keys, because no JsonProperty renames them.
	/// The defaults are duration 2000, pix_th 0.1 and pic_th 0.995. Nothing here checks the range
	/// of any value.
	/// </summary>
	public class DetectBlackParams
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DetectBlackParams()
		{
			this.duration = 2000;
			this.pix_th = 0.1;
			this.pic_th = 0.995;
		}

		int duration_v;
		public int duration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return duration_v; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { duration_v = value; }
		}
		double pix_th_v;
		public double pix_th
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return pix_th_v; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { pix_th_v = value; }
		}
		double pic_th_v;
		public double pic_th
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return pic_th_v; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { pic_th_v = value; }
		}
	}

	/// <summary>
	/// Same shape as DetectBlackSettings, with the analyzer name "freezedetect" and
	/// DetectFreezeParams as its parameters.
	/// </summary>
	public class DetectFreezeSettings
	{
		[MethodImpl (MethodImplOptions.NoInlining)]
		public DetectFreezeSettings()
		{
			analyzer = "freezedetect";
			parameters = new DetectFreezeParams();
			// Replaces the DetectFreezeParams default of 2000 with 400, as DetectBlackSettings
			// does for its own parameters.
			parameters.duration = 400;
		}

		string AnalyzerName;
		
		DetectFreezeParams innerParams;

		public string analyzer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return AnalyzerName; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { AnalyzerName = value; }
		}

		[JsonProperty("params")]
		public DetectFreezeParams parameters
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return innerParams; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { innerParams = value; }
		}
	}

	/// <summary>
	/// The defaults are duration 2000 and noise 0.005. As with the black detection parameters, the
	/// property names serve as the JSON keys and no range check is made.
	/// </summary>
	public class DetectFreezeParams
	{
		[MethodImpl (MethodImplOptions.NoInlining)]
		public DetectFreezeParams()
		{
			this.duration = 2000;
			this.noise = 0.005;
		}

		int duration_v;
		public int duration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return duration_v; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { duration_v = value; }
		}
		double noise_v;
		public double noise
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return noise_v; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { noise_v = value; }
		}
	}

	/// <summary>
	/// Four string properties, all null until set. "event" is a C# keyword, so the property is
	/// named Event and JsonProperty maps it back to the "event" key. The other three serialize
	/// under their own lowercase names.
	/// </summary>
	public class DetectionEvent
	{
		[MethodImpl (MethodImplOptions.NoInlining)]
		public DetectionEvent()
		{
		}
		
		string EventFrom;

		string EventEvent;
		string EventSystem;
		string EventTC;

		public string from
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return EventFrom; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { EventFrom = value; }
		}

		[JsonProperty("event")]
		public string Event
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return EventEvent; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { EventEvent = value; }
		}

		public string system
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return EventSystem; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { EventSystem = value; }
		}

		public string tc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return EventTC; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { EventTC = value; }
		}
	}

	public class MI2EncoderAudioSettings
	{
		[MethodImpl (MethodImplOptions.NoInlining)]
		public MI2EncoderAudioSettings()
		{
		}

		/// <summary>
		/// Null until assigned. Nothing here checks its length or the range of its values.
		/// </summary>
		public int[] GainValues;
		public bool AllowClipping;
		public string AudioPreviewChannels;
	}

	public class MI2EncoderVideoSettings
	{
		[MethodImpl (MethodImplOptions.NoInlining)]
		public MI2EncoderVideoSettings()
		{
		}
	}

	/// <summary>
	/// The parameterless constructor creates an empty SourceParameters list, which both
	/// ReadParameters overloads and Clone rely on.
	/// </summary>
	public class MI2EncoderSourceSettings
	{
		[MethodImpl (MethodImplOptions.NoInlining)]
		public MI2EncoderSourceSettings()
		{
			SourceParameters = new List<MI2EncoderSourceParameter>();
		}

		/// <summary>
		/// Chains to this() so SourceParameters exists before the fields are copied. The hardware
		/// category and source type enums are stored as int.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		public MI2EncoderSourceSettings(IngestCoreLib._MISource source)
			:this()
		{
			this.DisplayName = source.DisplayName;
			this.HardwareCategory = (int)source.HardwareCategory;
			this.SourceType = (int)source.Type;
			this.VideoSource = source.VideoSource;
		}

		public string DisplayName;
		public int HardwareCategory;
		public int SourceType;
		public short VideoSource;
		public List<MI2EncoderSourceParameter> SourceParameters;

		/// <summary>
		/// Clears the list first, so calling this again replaces the entries instead of appending
		/// duplicates. Navigation is started for srcId, then each GetNextSourceParameter call fills
		/// param until it returns nonzero. Only entries whose Serialize flag is nonzero are kept,
		/// so a source with no such parameters leaves the list empty.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		public void ReadParameters(IngestCoreLib.IMIEncoder encoder, ushort srcId)
		{
			this.SourceParameters.Clear();

			encoder.StartSourceParameterNavigation(srcId);
			IngestCoreLib._MIParameter param = new IngestCoreLib._MIParameter();
			while (encoder.GetNextSourceParameter(srcId, ref param) == 0)
			{
				if (param.Serialize != 0)
				{
					this.SourceParameters.Add(new MI2EncoderSourceParameter(param));
				}
			}
		}

		/// <summary>
		/// Same loop as the IMIEncoder overload, but drives an IMISourceUser instead. A change to
		/// the filtering rule has to be made in both overloads.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		public void ReadParameters(IngestCoreLib.IMISourceUser sourceUser, ushort srcId)
		{
			this.SourceParameters.Clear();

			sourceUser.StartSourceParameterNavigation(srcId);
			IngestCoreLib._MIParameter param = new IngestCoreLib._MIParameter();
			while (sourceUser.GetNextSourceParameter(srcId, ref param) == 0)
			{
				if (param.Serialize != 0)
				{
					this.SourceParameters.Add(new MI2EncoderSourceParameter(param));
				}
			}
		}

		/// <summary>
		/// Deep copy: each parameter is copied through its own Clone, so editing the copy's list or
		/// its entries leaves this instance untouched. If this instance's SourceParameters is null,
		/// the copy keeps the empty list its constructor created instead of null.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		public MI2EncoderSourceSettings Clone()
		{
			MI2EncoderSourceSettings c = new MI2EncoderSourceSettings();
			c.DisplayName = this.DisplayName;
			c.HardwareCategory = this.HardwareCategory;
			c.SourceType = this.SourceType;
			c.VideoSource = this.VideoSource;
			if (this.SourceParameters != null)
			{
				// The capacity is preset to the source count, since exactly that many entries are
				// added.
				c.SourceParameters = new List<MI2EncoderSourceParameter>(this.SourceParameters.Count);
				for (int i = 0; i < this.SourceParameters.Count; i++)
				{
					c.SourceParameters.Add(this.SourceParameters[i].Clone());
				}
			}

			return c;
		}
	}
}
