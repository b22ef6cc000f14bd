/*
 * Event data that carries one IIngestEncoder to handlers; the encoder is set once in the
 * constructor and exposed read-only through Encoder.
 */
using Engine.Encoding;
using System;
using System.Runtime.CompilerServices;

namespace Engine
{
	[Serializable]
	public class EncoderEventArgs : EventArgs
	{
		private IIngestEncoder m_Encoder;

		public IIngestEncoder Encoder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_Encoder;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EncoderEventArgs(IIngestEncoder _encoder)
		{
			m_Encoder = _encoder;
		}
	}
}
