/*
 * Event data pairing an encoder's Guid with one _MIParameter; both are set in the constructor and
 * read back through Parameter and ID.
 */
using System;
using System.Runtime.CompilerServices;
using IngestCoreLib;

namespace Engine
{
	[Serializable]
	public class ParameterEventArgs : EventArgs
	{
		private _MIParameter m_Parameter;

		private Guid m_Guid;

		public _MIParameter Parameter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Parameter;
			}
		}

		public Guid ID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Guid;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParameterEventArgs(Guid _encoderID, _MIParameter _parameter)
		{
			// ID returns this encoder Guid.
			m_Guid = _encoderID;
			m_Parameter = _parameter;
		}
	}
}
