namespace ValnoVel
{
	using System.Net.Sockets;
	using System.Security.Cryptography;

	/// <summary>
 	/// <p>This class defines the error codes reported by the API
 	/// </p>
  	/// </summary>
 	///
 	public class ErrorCodes{
		//GENERAL CODES:
		/// <summary>
		/// Success code
		/// </summary>
		public const int SUCCESS = 0;
		
		// GENERAL ERROR
		/// <summary>
		/// General Error code
		/// </summary>
		public const int GENERAL_ERROR               = 1;
		// INVALID ARGUMENT
		/// <summary>
		/// Error code to represent invalid arguments
		/// </summary>
		public const int INVALID_ARGUMENT            = 2;

		//COMMUNICATION CODES:

		// GENERAL COM ERROR
		/// <summary>
		/// General communication error code
		/// </summary>
		public const int COMMUNICATION_ERROR         = 10;
		// BAD ADDRESS
		/// <summary>
		/// Network address error code
		/// </summary>
		public const int ADDRESS_ERROR               = 11;
		// UNABLE TO LOGIN
		/// <summary>
		/// Account or login error code
		/// </summary>
		public const int ACCOUNT_ERROR               = 20;

		//FILE CODES:

		/// <summary>
		/// General file error code
		/// </summary>
		public const int GENERAL_FILE_ERROR          = 30;
		/// <summary>
		/// File not found error code
		/// </summary>
		public const int FILE_NOT_FOUNT_ERROR        = 31;
		/// <summary>
		/// File integrity check failure error code
		/// </summary>
		public const int FILE_INTEGRITY_CHECK_FAILED = 32;
		/// <summary>
		/// Error code for file permissions and unauthorized access
		/// </summary>
		public const int FILE_PERMISSION_ERROR       = 33;
		/// <summary>
		/// Error code for zip occurrences
		/// </summary>
		public const int ZIP_ERROR                   = 34;
		/// <summary>
		/// Error code for zip creation occurrences
		/// </summary>
		public const int ZIP_CREATION_ERROR          = 35;
		/// <summary>
		/// Error code for Java runtime for CLI wrapper
		/// </summary>
		public const int JAVA_NOT_FOUND              = 99;
	}
}
