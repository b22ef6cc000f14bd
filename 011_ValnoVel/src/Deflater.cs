namespace ValnoVel
{
	using System.Net.Sockets;
	using System.Security.Cryptography;

	/// <summary>
 	/// <p>This class defines all the constants required for compression
  	/// note C# does not support bzip, so bzip compression will not work
  	/// for .NET bindings
 	/// </p>
  	/// </summary>
 	///
 	public class Deflater{
 
 		/// <summary>
 		/// <p> Compression method: deflate
 		/// </p>
 		/// </summary>
 		public const int DEFLATED = 8;
 
 	   	// Compression level
 
 		/// <summary>
 		/// <p> Compression Level
 		/// </p>
 		/// </summary>
 		public const int NO_COMPRESSION = 0;
 
 		/// <summary>
 		/// <p> Compression Level
 		/// </p>
 		/// </summary>
 		public const int BEST_SPEED = 1;
 
 		/// <summary>
 		/// <p> Compression Level
 		/// </p>
 		/// </summary>
 		public const int BEST_COMPRESSION = 9;
 
 		/// <summary>
 		/// <p> Compression Level
 		/// </p>
 		/// </summary>
 		public const int DEFAULT_COMPRESSION = (-1);
  
 		// Compression strategy
  
 		/// <summary>
 		/// <p> Compression Strategy
 		/// </p>
 		/// </summary>
 		public const int FILTERED = 1;
 
 		/// <summary>
 		/// <p> Compression Strategy
 		/// </p>
 		/// </summary>
 		public const int HUFFMAN_ONLY = 2;
 
 		/// <summary>
 		/// <p> Compression Strategy
 		/// </p>
 		/// </summary>
 		public const int DEFAULT_STRATEGY = 0;
	}
}
