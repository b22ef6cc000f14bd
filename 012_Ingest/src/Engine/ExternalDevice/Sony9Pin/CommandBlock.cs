/*
 * Holds one command as a byte buffer plus two command bytes and a checksum. Clone returns a copy
 * with its own new array, so later edits to either block's bytes do not reach the other.
 */
using System;
using System.Runtime.CompilerServices;

namespace Engine.ExternalDevice.Sony9Pin
{
	public struct CommandBlock
	{
		#region private fields
		internal byte[] m_Data;
		#endregion

		public byte[] Data
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return m_Data; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (m_Data != null)
				{
					lock (m_Data)
					{
						m_Data = value;
					}
				}
				else
					m_Data = value;
			}
		}

		public byte Cmd1;
		public byte Cmd2;
		public byte CheckSum;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CommandBlock Clone()
		{
			// Struct assignment already copies Cmd1, Cmd2 and CheckSum, so only the buffer needs a
			// fresh array.
			CommandBlock newblock = this;
			if (m_Data != null)
			{
				lock (m_Data)
				{
					newblock.m_Data = new byte[m_Data.Length];
					m_Data.CopyTo(newblock.m_Data, 0);
				}
			}

			return newblock;
		}
	}
}
