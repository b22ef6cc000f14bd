/*
 * Holds profile, codec, mode, stream-count and streaming values as XML attributes along with a
 * list of stream configurations, and copies them between instances through ICopyable. The
 * constructor starts with an empty configuration list and port 9000. CopyTo gives the destination
 * its own list of cloned configurations.
 */
using Engine.Utility;
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Engine.Settings
{
	public class MI2WMSettings : IFileFormatSettings, ICopyable
	{
		#region WM Settings - Variables

		[XmlAttribute]
		public string	ProfileName;

		[XmlAttribute]
		public string	VideoCodecName;

		[XmlAttribute]
		public string	VideoMode;

		[XmlAttribute]
		public string	AudioCodecName;

        [XmlAttribute]
        public string AudioMode;

		[XmlAttribute]
		public bool		VideoSameSize;

		[XmlAttribute]
		public uint		StreamCount;

		[XmlAttribute]
		public bool		Streaming;

		[XmlAttribute]
		public int		StreamingPortNumber;

		/// <summary>
		/// The ArrayList is untyped, so XmlArrayItem names MI2WMStreamConfig as the element type
		/// that the serializer reads and writes.
		/// </summary>
		[XmlArrayItem(typeof(MI2WMStreamConfig))]
		public ArrayList   StreamConfig;

		#endregion

		#region WM Settings - Methods

		public MI2WMSettings()
		{
			this.StreamConfig = new ArrayList();
			this.StreamingPortNumber = 9000;
		}

		#region ICopyable Members

		public void CopyTo(ICopyable dest)
		{
			// dest must be an MI2WMSettings, or the cast throws InvalidCastException.
			MI2WMSettings wmDest = (MI2WMSettings)dest;
			wmDest.ProfileName = this.ProfileName;
			wmDest.VideoCodecName = this.VideoCodecName;
			wmDest.AudioCodecName = this.AudioCodecName;
			wmDest.VideoMode = this.VideoMode;
			wmDest.AudioMode = this.AudioMode;
			wmDest.VideoSameSize = this.VideoSameSize;
			wmDest.StreamCount = this.StreamCount;

			// Copy stream config collection
			if (this.StreamConfig == null)
			{
				wmDest.StreamConfig = null;
			}
			else
			{
				// A new list of clones keeps the destination from sharing the source's list. An
				// entry that is not an MI2WMStreamConfig makes the foreach cast throw.
				wmDest.StreamConfig = new ArrayList(this.StreamConfig.Count);
				foreach (MI2WMStreamConfig cfg in this.StreamConfig)
				{
					wmDest.StreamConfig.Add(cfg.Clone());
				}
			}
			wmDest.Streaming = this.Streaming;
			wmDest.StreamingPortNumber = this.StreamingPortNumber;
		}
		#endregion

		#endregion
	}
}
