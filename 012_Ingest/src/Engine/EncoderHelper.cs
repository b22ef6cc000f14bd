/*
 * Derives an output source name by applying two successive substring replacements to the friendly
 * name, using strings fetched by numeric index.
 */
using System;
using System.Runtime.CompilerServices;

namespace Engine
{
    public class EncoderHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetOutputSourceName(string friendlyName)
		{
			return friendlyName.Replace(Resources2.CryptoHelper.DecryptPayloadText(536), Resources2.CryptoHelper.DecryptPayloadText(554)).Replace(Resources2.CryptoHelper.DecryptPayloadText(574), Resources2.CryptoHelper.DecryptPayloadText(592));
		}
	}
}
