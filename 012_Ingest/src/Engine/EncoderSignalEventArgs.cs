/*
 * Extends the encoder event data with an IsExists flag fixed at construction; the base constructor
 * stores the encoder, this one only the flag.
 */
using Engine.Encoding;
using System;
using System.Runtime.CompilerServices;

namespace Engine
{
	[Serializable]
	public class EncoderSignalEventArgs : EncoderEventArgs
	{
		private bool m_IsExists;

		public bool IsExists
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_IsExists;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EncoderSignalEventArgs(IIngestEncoder encoder, bool isExists)
			: base(encoder)
		{
			m_IsExists = isExists;
		}
	}
}
