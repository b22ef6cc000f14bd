/*
 * Event data pairing an encoder's Guid with one _MISource, set once in the constructor and read
 * back through Source and EncoderID.
 */
using System;
using System.Runtime.CompilerServices;
using IngestCoreLib;

namespace Engine
{
	[Serializable]
	public class SourceEventArgs : EventArgs
	{
		private _MISource m_Source;

		private Guid m_Guid;

		public _MISource Source
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Source;
			}
		}

		public Guid EncoderID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Guid;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SourceEventArgs(Guid _encoderID, _MISource _source)
		{
			m_Guid = _encoderID;
			m_Source = _source;
		}
	}
}
