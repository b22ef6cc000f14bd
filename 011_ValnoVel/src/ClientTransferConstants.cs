namespace ValnoVel
{
	using System.Net.Sockets;
	using System.Security.Cryptography;

	/// <summary>
 	/// <p>This class defines all the adjustable transfer constants that might be useful
 	/// </p>
  	/// </summary>
	public class ClientTransferConstants{
 
		/// <summary>
		/// Default socket connect timeout in milliseconds (30 seconds)
		/// </summary>
		public const int DEFAULT_CONNECT_TIMEOUT_MILLI = 30000;
	
		/// <summary>
		/// Default socket read timeout in milliseconds (30 seconds)
		/// </summary>
		public const int DEFAULT_READ_TIMEOUT_MILLI = 30000;

		/// <summary>
		/// Default socket long read timeout in milliseconds (30 minutes)
		/// </summary>
		public const int DEFAULT_READ_TIMEOUT_LONG_MILLI = 30000 * 60;
	}
}
