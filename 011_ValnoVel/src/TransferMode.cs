namespace ValnoVel
{
	using System.Net.Sockets;
	using System.Security.Cryptography;

	/// <summary>
 	/// <p>This class defines the transfer mode. Set it
 	/// to the appropriate integer value to select the
 	/// transfer protocol you want to use.</p>
  	/// </summary>
 	///
 	public class TransferMode{
 
 		/// <summary>
 		/// <p>Set the transfer mode to RAPTOR, the native transfer protocol</p>
 		/// </summary>
 		public const int RAPTOR = 0;
 
 		/// <summary>
 		/// <p>Set the transfer mode to FTP, if this protocol is supported by your server</p>
 		/// </summary>
 		public const int FTP = 1;
 
 		/// <summary>
 		/// <p>Set the transfer mode to AUTO, unless you are doing multi-directional transfers,
 		/// otherwise if you encounter problems using RAPTOR, then change it to FTP</p>
 		/// </summary>
 		public const int AUTO = 2;
 
 		/// <summary>
 		/// <p>Set the transfer mode to HTTP if wish to avoid excessive
		/// negotiation in RAPTOR. HTTP mode can avoid the need for
		/// dedicated server-side server_1 instance and reduce
		/// resource consumption. It does not support multi-directional
		/// (download and upload combined), preview, security token,
		/// or delta encoded transfers.</p>
 		/// </summary>
 		public const int HTTP = 3;
 
  		/// <summary>
 		/// <p>Set the transfer mode to UDP if there is no server_1 process
		/// running on the link or there is a configuration problem
		/// with security mechanism. UDP mode can be used to bypass
		/// traffic shaping device and for data loss resilient transfer.
		/// It does not support multi-directional (download and upload
		/// combined), preview, security token, or delta encoded
		/// transfers.</p>
 		/// </summary>
 		public const int UDP = 4;

  		/// <summary>
 		/// <p> Transfer the file without creating any delta file during upload
 		/// </p>
 		public const int TRANSFER_FILE = 0;
 
 		/// <summary>
 		/// <p> Transfer the file with creating delta file during upload
 		/// </p>
 		public const int TRANSFER_FILE_DELTAS = 1;
 
 		/// <summary>
 		/// <p> Transfer the file with an unique destination
 		/// </p>
 		public const int TRANSFER_FILE_UNIQUE_NAME = 2;
 
 		/// <summary>
 		/// <p> append unique prefix
 		/// </p>
 		public const int PREFIX = 0;
 
 		/// <summary>
 		/// <p> append unique suffix
 		/// </p>
 		public const int SUFFIX = 1;
  
 		/// <summary>
 		/// <p> verify in file after file transfer is complete
 		/// after all the files have been transferred
 		/// verification is done on file by file basis
 		/// </p>
 		public const int VERIFY_AFTER = 0;
 
 		/// <summary>
 		/// <p> verify file after each block is transferred.
 		/// </p>
 		public const int VERIFY_ON_THE_FLY = 1;
	}
}
