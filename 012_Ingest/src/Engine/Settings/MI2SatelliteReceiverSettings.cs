/*
 * Serializable holder of a channel file name, which CopyTo copies unchanged onto another instance.
 */
using System;

namespace Engine.Settings
{
	[Serializable()]
	public class MI2SatelliteReceiverSettings
	{
		public string ChannelFilename;

		public MI2SatelliteReceiverSettings()
		{
		}

		public void CopyTo(MI2SatelliteReceiverSettings _dest)
		{
			_dest.ChannelFilename = this.ChannelFilename;
		}
	}
}
