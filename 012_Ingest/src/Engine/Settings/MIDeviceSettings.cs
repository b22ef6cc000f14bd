using System;
using System.Xml.Serialization;

namespace Engine.Settings
{
	#region Encoder Stream Configuration
	/// <summary>
	/// Encoder WMStreamConfiguration class.
	/// </summary>
	public class MI2WMStreamConfig
	{
		/// <summary>
		/// Gets or sets audio format name.
		/// </summary>
		[XmlAttribute]
		public string AudioFormatName;

		/// <summary>
		/// Gets or sets video format name.
		/// </summary>
		[XmlAttribute]
		public string	VideoFormatName;

		/// <summary>
		/// Gets or sets video frame rate.
		/// </summary>
		[XmlAttribute]
		public int   VideoFrameRate;

		/// <summary>
		/// Gets or sets video bit rate.
		/// </summary>
		[XmlAttribute]
		public UInt32   VideoBitRate;

		/// <summary>
		/// Gets or sets video width.
		/// </summary>
		[XmlAttribute]
		public UInt32   VideoWidth;

		/// <summary>
		/// Gets or sets video height.
		/// </summary>
		[XmlAttribute]
		public UInt32   VideoHeight;

		/// <summary>
		/// Gets or sets video key frame.
		/// </summary>
		[XmlAttribute]
		public UInt32   VideoKeyFrame;

		/// <summary>
		/// Gets or sets video smoothness.
		/// </summary>
		[XmlAttribute]
		public UInt32   VideoSmoothness;

		/// <summary>
		/// Gets or sets video complexity.
		/// </summary>
		[XmlAttribute]
		public UInt32   VideoComplexity;

		/// <summary>
		/// MI2WMStreamConfig constructor.
		/// </summary>
		public MI2WMStreamConfig(){}

		/// <summary>
		/// CopyTo.
		/// </summary>
		/// <param name="_dest"></param>
		public void CopyTo(MI2WMStreamConfig _dest) 
		{
			// Copies field by field into an existing object, so a caller's reference stays the
			// same and sees the new values. A field added later must be copied here as well as in
			// Clone.
			_dest.AudioFormatName	= this.AudioFormatName;
			_dest.VideoFormatName	= this.VideoFormatName;
			_dest.VideoFrameRate	= this.VideoFrameRate;
			_dest.VideoBitRate		= this.VideoBitRate;
			_dest.VideoWidth		= this.VideoWidth;
			_dest.VideoHeight		= this.VideoHeight;
			_dest.VideoKeyFrame		= this.VideoKeyFrame;
			_dest.VideoSmoothness	= this.VideoSmoothness;
			_dest.VideoComplexity	= this.VideoComplexity;
		}

		/// <summary>
		/// Clone method.
		/// </summary>
		/// <returns></returns>
		public MI2WMStreamConfig Clone()
		{
			// A shallow copy, which is enough because every field is a string or a value type.
			// Strings are immutable, so sharing them between copies does no harm.
			return (MI2WMStreamConfig)MemberwiseClone();
		}

	}
	#endregion
	#region Encoder Motion Detection Settings
	/// <summary>
	/// Encoder motion detection settings class.
	/// </summary>
	[Serializable]
	[XmlRootAttribute("MotionDetectionSettings")]
	public class MotionDetectionSettings
	{
		/// <summary>
		/// Gets or sets minimun frames a record can last.
		/// </summary>
		[XmlAttribute]
		public int	MinRecordFrames;

		/// <summary>
		/// Gets or sets maximum still frames allowed in a record.
		/// </summary>
		[XmlAttribute]
		public int	MaxStillFrames;

		/// <summary>
		/// Gets or sets noise threshold for execution.
		/// </summary>
		[XmlAttribute]
		public int	NoiseThreshold;

		/// <summary>
		/// Gets or sets magnitude threshold for execution .
		/// </summary>
		[XmlAttribute]
		public int	MagnitudeThreshold;

		/// <summary>
		/// Gets or sets area threshold for execution.
		/// </summary>
		[XmlAttribute]
		public int	AreaThreshold;

		/// <summary>
		/// Gets or sets left coordinates for execution area.
		/// </summary>
		[XmlAttribute]
		public int	AreaLeft;

		/// <summary>
		/// Gets or sets right coordinates for execution area.
		/// </summary>
		[XmlAttribute]
		public int	AreaRight;

		/// <summary>
		/// Gets or sets top coordinates for execution area.
		/// </summary>
		[XmlAttribute]
		public int	AreaTop;

		/// <summary>
		/// Gets or sets bottom coordinates for execution area.
		/// </summary>
		[XmlAttribute]
		public int	AreaBottom;

		/// <summary>
		/// Gets or sets if area is to be compute internal or external.
		/// </summary>
		[XmlAttribute]
		public int	AreaExclusive;

		/// <summary>
		/// Gets or sets auto detection duration for a record.
		/// </summary>
		[XmlAttribute]
		public int	AutoDetectionDuration;

		/// <summary>
		/// Gets or sets auto detection strictness for a record.
		/// </summary>
		[XmlAttribute]
		public int	AutoDetectionStrictness;

		/// <summary>
		/// Gets or sets is auto detection is to be enabled or not.
		/// </summary>
		[XmlAttribute]
		public int	AutoDetect;

		/// <summary>
		/// Encoder motion detection settings constructor.
		/// </summary>
		public MotionDetectionSettings() 
		{
			// These defaults are also what XmlSerializer leaves in place when an XML attribute is
			// absent, because it calls this parameterless constructor before reading the
			// attributes.
			MinRecordFrames=500;
			MaxStillFrames=400;
			NoiseThreshold=50;
			MagnitudeThreshold=1;
			AreaThreshold=1;
			AreaLeft=0;
			AreaRight=0;
			AreaTop=0;
			AreaBottom=0;
			AreaExclusive=0;
			AutoDetectionDuration=0;
			AutoDetectionStrictness=0;
			AutoDetect=0;
		}

		/// <summary>
		/// Clone constructor
		/// </summary>
		/// <param name="_master"></param>
		public MotionDetectionSettings(MotionDetectionSettings _master) 
		{
			// Each field is copied by hand, so a field added to the class must also be added here
			// or clones will silently keep the default value.
			MinRecordFrames			= _master.MinRecordFrames;
			MaxStillFrames			= _master.MaxStillFrames;
			NoiseThreshold			= _master.NoiseThreshold;
			MagnitudeThreshold		= _master.MagnitudeThreshold;
			AreaThreshold			= _master.AreaThreshold;
			AreaLeft				= _master.AreaLeft;
			AreaRight				= _master.AreaRight;
			AreaTop					= _master.AreaTop;
			AreaBottom				= _master.AreaBottom;
			AreaExclusive			= _master.AreaExclusive;
			AutoDetectionDuration	= _master.AutoDetectionDuration;
			AutoDetectionStrictness	= _master.AutoDetectionStrictness;
			AutoDetect				= _master.AutoDetect;
		}

		/// <summary>
		/// Gets XMLFileInfo of the object.
		/// </summary>
		[XmlIgnore]
		public System.IO.FileInfo FileInfo
		{
			get
			{	//Generates a temp file name
				// Every read writes a new file with a fresh Guid name in the temp folder. Nothing
				// here deletes it, so the caller owns the file.
				string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString()+".tmp");
				XmlSerializer ser = new XmlSerializer(typeof(MotionDetectionSettings));

				// Open an XML file
				System.IO.TextWriter writer = new System.IO.StreamWriter(filePath);
				ser.Serialize(writer, this);
				// The writer must be closed before the FileInfo is handed out. Otherwise buffered
				// XML may not have reached the disk.
				writer.Close();

				//Creates the file info on the temp file
				System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
				return fi;
			}
		}

	}
	#endregion
}
