/*
 * A plain value type that holds eight separate bytes, var0 to var7, which the constructor fills in
 * argument order.
 */
using System;

namespace Engine.Tools.DShow
{
	public struct Command
	{
		public Byte	var0;
		public Byte var1;
		public Byte	var2;
		public Byte var3;
		public Byte var4;
		public Byte var5;
		public Byte var6;
		public Byte var7;

		public Command(byte _var0, byte _var1, byte _var2, byte _var3, byte _var4, byte _var5, byte _var6, byte _var7)
		{
			var0 = _var0;
			var1 = _var1;
			var2 = _var2;
			var3 = _var3;
			var4 = _var4;
			var5 = _var5;
			var6 = _var6;
			var7 = _var7;
		}
	}
}
