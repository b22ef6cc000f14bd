using System;
using System.Runtime.CompilerServices;

namespace Engine
{
    public class EncoderHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetOutputSourceName(string friendlyName)
		{
			// Two replacements run in order, so text produced by the first can be matched by the
			// second.
			return friendlyName.Replace(Translator.get(536), Translator.get(554)).Replace(Translator.get(574), Translator.get(592));
		}
	}
}
