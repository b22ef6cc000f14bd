namespace ValnoVel
{
	/// <summary>
 	/// <p> Class object to facilitate transfer status notification.
 	/// This object is updated regularly throughout a transfer to indicate
 	/// the transfer status.
 	/// </p>
  	/// </summary>
 	///
 	public class TransferHook : ITransferHook{
		/// <summary>
		/// transfer result indicator
		/// </summary>
		public const int SUCCESS        = 1;
		/// <summary>
		/// transfer result indicator
		/// </summary>
		public const int CANCELLED      = 2;
		/// <summary>
		/// transfer result indicator
		/// </summary>
		public const int ERROR          = 3;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int NOTATTEMPTED   = 0;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int TRANSFERRING   = 4;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int VERIFYING      = 5;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int COMPRESSING    = 6;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int INITIALIZING   = 7;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int DOINGMDTM      = 8;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int DOINGCHMOD     = 9;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int FINISHED       = 10;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int DONEFILE       = 11;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int CHECKING       = 12;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int SIGNATURE      = 13;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int DELTA          = 14;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int REBUILD        = 15;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int CREATINGDMG    = 16;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int MOVINGFILES    = 17;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int RECONNECTING   = 18;
		/// <summary>
		/// transfer status indicator
		/// </summary>
		public const int CREATINGZIPARCHIVELOCAL = 19;
  
		/// <summary>
		/// Set by the caller to ask for cancellation. TransferCancelled reports whether the
		/// transfer actually stopped for that reason, so the two flags can differ while a cancel is
		/// still pending.
		/// </summary>
		private bool _Cancelled;
		
		/// <summary>
		/// Count fields use int and byte fields use long, so file sizes and byte totals above 2 GB
		/// fit, but a batch is limited to int.MaxValue files.
		/// </summary>
		private int _TotalFiles;
		private int _FilesSoFar;
		private string _StatusMessage;
		private long _SizeTransferredAlreadyCurrentFile;
		/// <summary>
		/// Bytes already present from an earlier run. The BytesSoFar values include these amounts,
		/// so rates and percentages that should cover only this session must subtract them.
		/// </summary>
		private long _SizeTransferredAlreadyAllFiles;
		private long _BytesSoFarCurrentFile;
		private long _SizeCurrentFile;
		private long _SizeAllFiles;
		private long _BytesSoFarAllFiles;
		/// <summary>
		/// Percent and CurrentPercent are documented as 0 to 100, but the setters do not clamp
		/// them, so whoever writes them keeps the range.
		/// </summary>
		private int _Percent;
		private int _CurrentPercent;
		/// <summary>
		/// Rates in bytes per second are int, so values above int.MaxValue (about 2 GB/s) cannot be
		/// stored. The double KB per second fields carry the same rate with a fraction.
		/// </summary>
		private int _OverallRate;
		private int _Rate;
		private int _RateAverage;
		private double _RateInKBperSecond;
		private double _RateAverageInKBperSecond;
		private double _OverallRateInKBperSecond;

		/// <summary>
		/// The millisecond values and their string forms are written through separate setters. Each
		/// writer updates both so a reader sees matching numbers and text.
		/// </summary>
		private long   _TimeRemainingMillis;
		private long   _OverallTimeRemainingMillis;
		private string _TimeRemaining;
		private string _OverallTimeRemaining;

		/// <summary>
		/// OverallTransferTime and TransferTime are in milliseconds. For example, 90000 stands for
		/// 1.5 minutes, which the formatted strings render for display.
		/// </summary>
		private long _OverallTransferTime;
		private string _FormattedOverallTransferTime;
		private string _FormattedTransferTime;
		private bool _TransferComplete;
		private bool _TransferCancelled;
		private bool _TransferError;
		private string _ErrorMessage;
		private bool _TransferWarning;
		private string _TransferWarningMessage;
		/// <summary>
		/// Holds one of the status indicator constants above, such as TRANSFERRING = 4 or FINISHED
		/// = 10. The result indicators SUCCESS, CANCELLED and ERROR share the same int range.
		/// </summary>
		private int _StatusCode;
		private string _CurrentFilename;
		private long _TransferTime;
		private int  _CountTransferred;
		/// <summary>
		/// Only meaningful for UDP mode transfers. It stays 0 otherwise.
		/// </summary>
		private double _PacketLossPercent;

		/// <summary>
		/// Not to be used. Internal use ONLY.
		/// </summary>
		internal int _ErrorCode;
 
		/// <summary>
		/// Constructor
		/// </summary>
		///
		public TransferHook(){
			// Every string starts as string.Empty rather than null, so a reader can use Length or
			// concatenate before the first update. Setters accept null, so this holds only until
			// something assigns null.
			this.BytesSoFarAllFiles = 0;
			this.BytesSoFarCurrentFile = 0;
			// Starts false, so a transfer proceeds unless the caller sets Cancelled.
			this.Cancelled = false;
			this.CountTransferred = 0;
			this.CurrentFilename = string.Empty;
			this.CurrentPercent = 0;
			this.ErrorMessage = string.Empty;
			this.FilesSoFar = 0;
			this.FormattedOverallTransferTime = string.Empty;
			this.FormattedTransferTime = string.Empty;
			this.OverallRate = 0;
			this.OverallRateInKBperSecond = 0.0;
			this.OverallTimeRemaining = string.Empty;
			this.OverallTimeRemainingMillis = 0;
			this.OverallTransferTime = 0;
			this.Percent = 0;
			this.Rate = 0;
			this.RateAverage = 0;
			this.RateAverageInKBperSecond = 0.0;
			this.RateInKBperSecond = 0.0;
			this.SizeAllFiles = 0;
			this.SizeCurrentFile = 0;
			this.SizeTransferredAlreadyAllFiles = 0;
			this.SizeTransferredAlreadyCurrentFile = 0;
			this.StatusCode = 0;
			this.StatusMessage = string.Empty;
			this.TimeRemaining = string.Empty;
			this.TimeRemainingMillis = 0;
			this.TotalFiles = 0;
			this.TransferCancelled = false;
			this.TransferComplete = false;
			this.TransferError = false;
			this.TransferTime = 0;
			this.TransferWarning = false;
			this.TransferWarningMessage = string.Empty;
		        // _ErrorCode has no public setter, so it is reset through the field directly. It
		        // keeps the 0 (ErrorCodes.SUCCESS) value until code in this assembly assigns it.
		        this.PacketLossPercent = 0;
		        this._ErrorCode = 0;
		}

		/// <summary>
		/// control setting used to cancel the transfer
		/// </summary>
		///
		public bool Cancelled { 
			// Plain field write with no locking or volatile. A worker thread polling this value is
			// not guaranteed by the memory model to see a change from another thread promptly.
			set { this._Cancelled = value; }
			get { return this._Cancelled; }
		}

		/// <summary>
		/// Total number of files in the current batch of transfer
		/// </summary>
		///
		public int TotalFiles { 
			set { this._TotalFiles = value; }
			get { return this._TotalFiles; }
		}

		/// <summary>
		/// Total number of files transferred and verified so far
		/// </summary>
		///
		public int FilesSoFar { 
			set { this._FilesSoFar = value; }
			get { return this._FilesSoFar; }
		}

		/// <summary>
		/// User readble message indicating transfer progress
		/// </summary>
		///
		public string StatusMessage { 
			set { this._StatusMessage = value; }
			get { return this._StatusMessage; }
		}

  		/// <summary>
  		/// Number of bytes from current file already transferred and verified previously
  		/// </summary>
		///
 		public long SizeTransferredAlreadyCurrentFile { 
 			set { this._SizeTransferredAlreadyCurrentFile = value; }
 			get { return this._SizeTransferredAlreadyCurrentFile; }
 		}
  
 
  		/// <summary>
  		/// Number of bytes from all files already transferred and verified previously
  		/// </summary>
		///
 		public long SizeTransferredAlreadyAllFiles { 
 			set { this._SizeTransferredAlreadyAllFiles = value; }
 			get { return this._SizeTransferredAlreadyAllFiles; }
 		}
  
 		/// <summary>
 		/// Number of bytes already transferred and verified for the current file.
		/// BytesTransferredCurrentFile = current file transferred bytes + 
 		///   					SizeTransferredAlreadyCurrentFile
 		/// </summary>
		///
		public long BytesSoFarCurrentFile {
			// Includes SizeTransferredAlreadyCurrentFile. For example, resuming a 100 MB file
			// after 40 MB were kept, with 10 MB sent now, gives 50 MB here.
			set { this._BytesSoFarCurrentFile = value; }
			get { return this._BytesSoFarCurrentFile; }
		}
  
 		/// <summary>
 		/// Size of the current file being transferred
  		/// </summary>
		///
		public long SizeCurrentFile {
			set { this._SizeCurrentFile = value; }
			get { return this._SizeCurrentFile; }
		}
 	
 		/// <summary>
 		/// Sum of file size for all files being transferred
  		/// </summary>
		///
		public long SizeAllFiles {
			set { this._SizeAllFiles = value; }
			get { return this._SizeAllFiles; }
		}
 	
 		/// <summary>
 		/// Number of bytes already transferred and verified from all files
		/// BytesTransferredSoFar = current file transferred bytes + 
 		///   					SizeTransferredAlreadyAllFiles
  		/// </summary>
		///
		public long BytesSoFarAllFiles {
			// Includes SizeTransferredAlreadyAllFiles, by the same rule as BytesSoFarCurrentFile.
			set { this._BytesSoFarAllFiles = value; }
			get { return this._BytesSoFarAllFiles; }
		}
 
 		/// <summary>
 		/// Overall transfer completion percentage in 0 to 100 range
  		/// </summary>
		///
		public int Percent {
			// Nothing here derives Percent from BytesSoFarAllFiles and SizeAllFiles. A writer
			// computing it must guard against SizeAllFiles being 0, which is its initial value.
			set { this._Percent = value; }
			get { return this._Percent; }
		} 

 		/// <summary>
 		/// Current file transfer completion percentage in 0 to 100 range
  		/// </summary>
		///
 		public int CurrentPercent {
 			set { this._CurrentPercent = value; }
 			get { return this._CurrentPercent; }
 		}

 		/// <summary>
 		/// Overall transfer rate in bytes per sec
  		/// </summary>
		///
 		public int OverallRate {
 			set { this._OverallRate = value; }
 			get { return this._OverallRate; }
 		}

 		/// <summary>
 		/// Current transfer rate in bytes per sec
  		/// </summary>
		///
 		public int Rate {
 			set { this._Rate = value; }
 			get { return this._Rate; }
 		}

 		/// <summary>
 		/// Current average transfer rate in bytes per sec
  		/// </summary>
		///
 		public int RateAverage {
 			set { this._RateAverage = value; }
 			get { return this._RateAverage; }
 		}
 
 		/// <summary>
 		/// Current transfer rate in KB per second
  		/// </summary>
		///
 		public double RateInKBperSecond {
 			set { this._RateInKBperSecond = value; }
 			get { return this._RateInKBperSecond; }
		}
 
 		/// <summary>
 		/// Current average transfer rate in KB per second
  		/// </summary>
		///
 		public double RateAverageInKBperSecond {
 			set { this._RateAverageInKBperSecond = value; }
 			get { return this._RateAverageInKBperSecond; }
 		}
 
 		/// <summary>
 		/// Overall transfer rate in KB per second
  		/// </summary>
		///
 		public double OverallRateInKBperSecond {
 			set { this._OverallRateInKBperSecond = value; }
 			get { return this._OverallRateInKBperSecond; }
 		}
 
 		/// <summary>
 		/// Estimated time remaining to finish up the current file in transfer in millisecs
  		/// </summary>
		///
 		public long TimeRemainingMillis {
 			set { this._TimeRemainingMillis = value; }
 			get { return this._TimeRemainingMillis; }
 		}
 
 		/// <summary>
 		/// Estimated time remaining to finish up all files in transfer in millisecs
  		/// </summary>
		///
 		public long OverallTimeRemainingMillis {
 			set { this._OverallTimeRemainingMillis = value; }
 			get { return this._OverallTimeRemainingMillis; }
 		}
 
 		/// <summary>
 		/// Estimated time remaining to finish up the current file in transfer in a user readble string
  		/// </summary>
		///
 		public string TimeRemaining {
 			set { this._TimeRemaining = value; }
 			get { return this._TimeRemaining; }
 		}
 
 		/// <summary>
 		/// Estimated time remaining to finish up all files in transfer in a user readble string
  		/// </summary>
		///
 		public string OverallTimeRemaining {
 			set { this._OverallTimeRemaining = value; }
 			get { return this._OverallTimeRemaining; }
 		}
 
 		/// <summary>
 		/// Total time taken to transfer all files in milliseconds
  		/// </summary>
		///
 		public long OverallTransferTime {
 			set { this._OverallTransferTime = value; }
 			get { return this._OverallTransferTime; }
 		}
 
 		/// <summary>
 		/// Total time taken to transfer all files in a user readble string
  		/// </summary>
		///
 		public string FormattedOverallTransferTime {
 			set { this._FormattedOverallTransferTime = value; }
 			get { return this._FormattedOverallTransferTime; }
 		}

 		/// <summary>
 		/// Total time taken to transfer the current file in a user readble string
  		/// </summary>
		///
 		public string FormattedTransferTime {
 			set { this._FormattedTransferTime = value; }
 			get { return this._FormattedTransferTime; }
 		}
 
 		/// <summary>
 		/// Flag to indicate that all files have been transferred
  		/// </summary>
		///
 		public bool TransferComplete {
 			set { this._TransferComplete = value; }
 			get { return this._TransferComplete; }
 		}
 
 		/// <summary>
 		/// Flag to indicate the transfer has been cancelled
  		/// </summary>
		///
 		public bool TransferCancelled {
 			set { this._TransferCancelled = value; }
 			get { return this._TransferCancelled; }
 		}
 
 		/// <summary>
 		/// Flag to indicate an error occurred during the transfer
  		/// </summary>
		///
 		public bool TransferError {
 			set { this._TransferError = value; }
 			get { return this._TransferError; }
 		}
 
 		/// <summary>
 		/// Details about the error that occurred, in user readable format
  		/// </summary>
		///
 		public string ErrorMessage {
 			set { this._ErrorMessage = value; }
 			get { return this._ErrorMessage; }
 		}
 
 		/// <summary>
 		/// Flag to indicate a nonfatal warning message that details minor issues during transfer
  		/// </summary>
		///
 		public bool TransferWarning {
 			set { this._TransferWarning = value; }
 			get { return this._TransferWarning; }
 		}
 
 		/// <summary>
 		/// details on the nonfatal warning message that details minor issues during transfer
  		/// </summary>
		///
 		public string TransferWarningMessage {
 			set { this._TransferWarningMessage = value; }
 			get { return this._TransferWarningMessage; }
 		}
 
 		/// <summary>
 		/// A status code that indicates the current status of the transfer
  		/// </summary>
		///
 		public int StatusCode {
 			// Compare against the TransferHook constants, not ErrorCodes. ErrorCodes.SUCCESS is 0
 			// while TransferHook.SUCCESS is 1, and 0 here means NOTATTEMPTED.
 			set { this._StatusCode = value; }
 			get { return this._StatusCode; }
 		}
 
 		/// <summary>
 		/// The name of the current file being transferred
  		/// </summary>
		///
 		public string CurrentFilename {
 			set { this._CurrentFilename = value; }
 			get { return this._CurrentFilename; }
 		}
 
 		/// <summary>
 		/// Total time taken to transfer the current file in milliseconds
  		/// </summary>
		///
 		public long TransferTime {
 			set { this._TransferTime = value; }
 			get { return this._TransferTime; }
 		}

		/// <summary>
 		/// count of the total number of files transferred and verified
  		/// </summary>
		///
 		public int CountTransferred{
 			set { this._CountTransferred = value; }
 			get { return this._CountTransferred; }
 		}

		/// <summary>
 		/// percent of UDP packets lost during transfer in 0 to 100 range
  		/// </summary>
		///
 		public double PacketLossPercent{
 			set { this._PacketLossPercent = value; }
 			get { return this._PacketLossPercent; }
 		}

		/// <summary>
		/// Not to be used. Internal use ONLY.
		/// </summary>
		public int ErrorCode {
 			// Read-only outside the assembly. The value comes from ErrorCodes, such as 31 for file
 			// not found, and is separate from StatusCode.
 			get { return this._ErrorCode; }
 		}
	}
}
