namespace ValnoVel {
	using System;
	using System.IO;
	using System.Reflection;
	using System.Text.RegularExpressions;
	using System.Diagnostics;
	using System.Text;
	using System.Collections;
  using System.Security.Permissions;
  using System.Threading;
  using System.ComponentModel;
  using System.Globalization;

  /// <summary>
	/// This is the main object that interfaces with the java API.
	/// </summary>
	public class FCClient : IFCClient {
    /// <summary>
    /// Creates a base client with defaults. Call Download or Upload afterwards to initiate the transfer
    /// </summary>
    /// <param name="remoteServer">This is the hostname or IP to connect to</param>
    public FCClient(string remoteServer) : this(remoteServer, 21) {}
    #region Private Attributes
    private string _RemoteServer = "";
    private int _Mode = TransferMode.UDP;
    /// <summary>
    /// 1000000 bits per second, which is 1 Mbps.
    /// </summary>
    private int _TargetRate = 1000000;
    private bool _UseCongestionControl = true;
    /// <summary>
    /// 2048000 bytes, roughly 2 MB.
    /// </summary>
    private long _BlockSize = 2048000;
    private int _UnitSize = 1024;
    private bool _AutoResume = false;//override for upload to force a resume request
    private bool _VerifyIntegrity = false;
    private int _VerifyMode = 0;
    private bool _MaintainPermissions = false;
    private bool _MaintainLastModified = false;
    private bool _UseIncremental = false;
    private int _IncrementalMode = 0;
    private bool _OptimizeBlockSize = true;
    private string _Username = "";//override for download/upload to specify username. Useful when using TCP connection or port multiplexer
    private string _Password = "";//override for download/upload to specify password. Useful when using TCP connection or port multiplexer
    private bool _UseSSL = false;
    private string _LogLocation = ".";
    private int _StartRate = 384; // 384 kbps
    private int _RemotePort = 21;
    private bool _ShowConsoleLog = false;
    private int _NumThreads = 5;
    private int _NumFTPStreams = 1;
    private bool _UseCompression = false;
    private int _CompLevel = 4;
    private int _CompStrategy = 0;
    private bool _AutoZip = false;
    private long _ZipFileSizeLimit = 0;
    private bool _TransferWithTempName = false;
    private int _TempMode = 0;
    private int _ConnectTimeout = 30000;
    private int _ReadTimeout = 30000;
    private int _ExtendedReadTimeout = 1800000;
    private string _ServletLocation = "";
    private int _ServletMultiplier = 2;
    private string _LocalWorkingDirectory = ".";
    private bool _DeleteAfterTransfer = false;
    private bool _ProgressiveTransfers = false;
    private int _IncomingDataPort = 0;
    private string _ClientConnectKey = "";
    private string _WelcomeMessage = "";
    private string _RemoteDirectory = "";
    private string _FileToTransfer = "";
    private string _CommandLineArgs = "";
    private string _Cookie = "";
    private bool _Debug=false;
    #endregion

    /// <summary>
    /// Advanced option. This builds a base client with defaults. Remote port can be specified.
    /// Call Download or Upload afterwards to initiate the transfer
    /// </summary>
    /// <param name="remoteServer">This is the hostname or IP to connect to</param>
    /// <param name="port">This is the port to connect to</param>
    public FCClient(string remoteServer, int port){
      _RemoteServer = remoteServer;
      _RemotePort = port;
    }
    #region Public Properties
    /// <summary>The server IP or hostname to connect to for the transfer</summary>
    public string RemoteServer {
      get{ return _RemoteServer;}
      set{
        // Empty strings are ignored here and in the other string setters, so once a value is set
        // it cannot be cleared back to empty.
        if(value != string.Empty){
          _RemoteServer = value;  
        }
      }
    }
    /// <summary>The transfer mode to connect to. See the transfer modes in TransferMode</summary>
    public int Mode{
      get{return _Mode;}
      set{
        // Any non-negative number is accepted. Numbers that match no TransferMode are sent as
        // AUTO.
        if(value >= 0)
          _Mode = value;
      }
    }
    
    /// <summary>Target Rate for UDP mode in bits per second</summary>
    public int TargetRate{
      get{return _TargetRate;}
      set{
        if(value >= 0)
          _TargetRate = value;
      }
    }
    
    /// <summary>When Congestion Control is turned on, it uses a more accurate bandwidth limiting mechanism. It also dynamically modifies the bandwidth based on estimated network congestion.</summary>
    public bool UseCongestionControl {
      get{ return _UseCongestionControl;}
      set{ _UseCongestionControl = value;}
    }
    
    /// <summary>Block Size in bytes. Only used in optimized mode. The block size will be calculated for you. If you manually specify it, use a large block size for better performance</summary>
    public long BlockSize{
      get{return _BlockSize;}
      set{
        if(value >= 0)
          _BlockSize = value;
      }
    }
    
    /// <summary>Unit Size in bytes. This relates to the UDP datagram size</summary>
    public int UnitSize{
      get{return _UnitSize;}
      set{
        if(value >= 0)
          _UnitSize = value;
      }
    }
    
    /// <summary>If AutoResume is set to true for an upload, the client will tell the server to resume the upload if the resume marker is found</summary>
    public bool AutoResume {
      get{ return _AutoResume;}
      set{ _AutoResume = value;}
    }
    /// <summary>If set to true, the client will request the server to check the integrity of the file after successful transfer</summary>
    public bool VerifyIntegrity {
      get{ return _VerifyIntegrity;}
      set{ _VerifyIntegrity = value;}
    }
    
    /// <summary>
    /// 0 - DEFAULT Keeps the original, adds "." as the resume marker
    /// 1 - DELETE Deletes original, adds "." as the resume marker
    /// 2 - APPEND Keeps the original, appends results to file.
    /// 3 - REPLACE Replaces the original, appends results to file. Only use if you're sure the transmitted file portion is the same as the file to be replaced.
    /// </summary>
    public int VerifyMode {
      get{ return _VerifyMode;}
      set{
        if(value >= 0)
          _VerifyMode = value;
          
      }
    }
    
    /// <summary>Maintains POSIX file permissions</summary>
    public bool MaintainPermissions {
      get{ return _MaintainPermissions;}
      set{ _MaintainPermissions = value;}
    }
    
    /// <summary>Maintains the last modified timestamp on the file</summary>
    public bool MaintainLastModified {
      get{ return _MaintainLastModified;}
      set{ _MaintainLastModified = value;}
    }
    
    /// <summary>
    /// If UseIncremental is true, then it will compare the file to transfer with the file in the destination
    /// location, and it will attempt to transfer as little as possible.
    /// </summary>
    public bool UseIncremental {
      get{ return _UseIncremental;}
      set{ _UseIncremental = value;}
    }
    
    /// <summary>
    /// Incremental transfer mode. Whether to send the whole client timestamp list, or a delta of changes
    /// 0 - Send whole timestamp list
    /// 1 - Send delta list
    /// </summary>
    public int IncrementalMode {
      get{ return _IncrementalMode;}
      set{
        // Only 0 (whole list) and 1 (delta) are accepted. Anything else throws rather than being
        // ignored like the other numeric setters.
        if(value != 0 && value != 1){
          throw new Exception("Illegal incremental mode.");
        }
        _IncrementalMode = value;
      }
    }
    
    /// <summary>
    /// Automatically determines the block size to use. If this is false, then the block
    /// size needs to be specified.
    /// </summary>
    public bool OptimizeBlockSize {
      get{ return _OptimizeBlockSize;}
      set{ _OptimizeBlockSize = value;}
    }
    
    /// <summary>The username to use for authentication to the server</summary>
    public string UserName {
      get{ return _Username;}
      set{
        if(value != string.Empty){
          _Username = value;  
        }
      }
    }
    
    /// <summary>The password to use for authentication</summary>
    public string Password {
      get{ return _Password;}
      set{
        if(value != string.Empty){
          _Password = value;  
        }
      }
    }
    
    /// <summary>Set to true if the server is SSL secured. Needed to connect to servers that use SSL alone or using SSL/TLS</summary>
    public bool UseSSL {
      get{ return _UseSSL;}
      set{ _UseSSL = value;}
    }
    
    /// <summary>Start rate in kbps. It is a starting point for congestion control. The range of congestion control is from 128 Kbps to the target rate</summary>
    public int StartRate{
      get{return _StartRate;}
      set{
        if(value >= 0)
          _StartRate = value;
      }
    }
    /// <summary>A relative or absolute location of where to write to the log. If this isn't specified, the log will not be generated</summary>
    public string LogLocation {
      get{ return _LogLocation; }
      set{
        if(value != string.Empty){
          _LogLocation = value;
        }
      }
    }
    
    /// <summary>The remote port the server is listening on</summary>
    public int RemotePort {
      get{ return _RemotePort;}
      set{
        // Zero and negative ports are ignored, so the port stays positive.
        if(value > 0)
          _RemotePort = value;  
      }
    }
    /// <summary>If true, will redirect the console to a window</summary>
    public bool ShowConsoleLog {
      get{ return _ShowConsoleLog; }
      set{ _ShowConsoleLog = value; }
    }
    /// <summary>Specifies the number of encoder threads when using TCP mode.</summary>
    public int NumThreads {
      get{ return _NumThreads;}
      set{
        if(value >= 0)
          _NumThreads = value;
      }
    }

    /// <summary>Sets the debug mode. It will run in a console windows, with output too</summary>
    public bool Debug {
      get{ return _Debug;}
      set{ _Debug = value;}
    }
    /// <summary>Specifies the number of ftp connections to use when using UDP or TCP modes</summary>
    public int NumFTPStreams {
      get{ return _NumFTPStreams; }
      set{
        if(value >= 0)
          _NumFTPStreams = value;
      }
    }
    /// <summary>If true, the data will be compressed using GZIP compression. This is used in UDP and TCP mode</summary>
    public bool UseCompression {
      get{ return _UseCompression;}
      set{ _UseCompression = value;}
    }
    
    /// <summary>
    /// Compression level used. 0-9 are valid numbers. Lower compression means faster speed. 
    /// Typically the higher level compression results in double or more the amount of compression
    /// 0 is no compression
    /// 9 is highest compression
    /// 4 is default
    /// </summary>
    public int CompLevel {
      get{ return _CompLevel;}
      set{ 
        // Levels outside 0 to 9 throw rather than being ignored.
        if(value < 0 || value > 9){
          throw new Exception("Illegal compression level.");
        }
        _CompLevel = value; 
      }
    }
    
    /// <summary>
    /// Compression strategy used. Valid selections are ZipFilterStategies. This
    /// is an advanced parameter and should not be tweaked unless you know what
    /// you're doing.
    /// </summary>
    public int CompStrategy {
      get{ return _CompStrategy;}
      set{
        // Only 0 to 2 are accepted; anything else throws.
        if(value < 0 || value > 2){
          throw new Exception("Illegal compression strategy.");
        }
        _CompStrategy = value;
      }
    }
    
    /// <summary>If true, will compress each file as it transfers, sending the compressed file</summary>
    public bool AutoZip {
      get{ return _AutoZip;}
      set{ _AutoZip = value;}
    }
    
    /// <summary>If a positive integer is given, the zip files will be split according to the file size it is set to</summary>
    public long ZipFileSizeLimit {
      get{ return _ZipFileSizeLimit;}
      set{ 
        if(value >= 0)
          _ZipFileSizeLimit = value; 
      }
    }

    public bool TransferWithTempName {
      get{ return _TransferWithTempName; }
      set{ _TransferWithTempName = value; }
    }
    
    public int TempMode {
      get{ return _TempMode;}
      set{ 
        if(value >= 0)
          _TempMode = value; 
      }
    }
    
    /// <summary>TCP connect Timeout in milliseconds</summary>
    public int ConnectTimeout {
      get{ return _ConnectTimeout;}
      set{
        if(value >= 0)
          _ConnectTimeout = value;
      }
    }
    
    /// <summary>TCP read Timeout in milliseconds</summary>
    public int ReadTimeout {
      get{ return _ReadTimeout;}
      set{ 
        if(value >= 0)
          _ReadTimeout = value;
      }
    }
    
    /// <summary>TCP extended read Timeout in milliseconds. This is used after the transfer is initiated, since the client can take time to initialize before writing to the server. It can be set as high as needed ( e.g. 1800000 milliseconds) to prevent timeouts where large sized files take time to initialize</summary>
    public int ExtendedReadTimeout {
      get{ return _ExtendedReadTimeout; }
      set{
        // Values below 600000 ms (10 minutes) are raised to 600000. The default, 1800000 ms, is 30
        // minutes.
        if(value < 600000)
          value = 600000;
        _ExtendedReadTimeout = value;
      }
    }
    
    /// <summary>Used only when using HTTP mode. Location of the HTTP servlet at the remote server</summary>
    public string ServletLocation {
      get{ return _ServletLocation;}
      set{
        if(value != string.Empty){
          _ServletLocation = value;  
        }
      }
    }
    
    /// <summary>Specifies the servlet buffer multiplier, when HTTP mode is used. Writes (servlet buffer size * this multiplier) * NumThreads or NumFTPStreams to the servlet</summary>
    public int ServletMultiplier {
      get{ return _ServletMultiplier;}
      set{
        if(value > 0)
          _ServletMultiplier = value;
      }
    }
    
    /// <summary>The client local working directory. If this is specified, the client will switch to this directory. This is useful if the client is being called as a web application, since the directory is execution directory</summary>
    public string LocalWorkingDirectory {
      get{ return _LocalWorkingDirectory; }
      set{ 
        if(value != string.Empty){
          _LocalWorkingDirectory = value;
        }
      }
    }
    
    /// <summary>If true, each file is deleted after transfer</summary>
    public bool DeleteAfterTransfer {
      get{ return _DeleteAfterTransfer;}
      set{ _DeleteAfterTransfer = value;}
    }
    
    /// <summary>Specifies whether to stream the files to disk as they are being transferred, rather than completing the entire file first</summary>
    public bool ProgressiveTransfers {
      get{ return _ProgressiveTransfers;}
      set{ _ProgressiveTransfers = value;}
    }
    
    /// <summary>This is introduced in 2.8. The incoming data port is the server side port of the data port the client uses to transfer to/from. It is used in conjuntion with a DestinationMapper, or when mapped ports are used on the server.</summary>
    public int IncomingDataPort{
      get{ return _IncomingDataPort;}
      set{
        if(value >= 0)
          _IncomingDataPort = value;

      }
    }
    
    /// <summary>This value is used when using the port mapping in SolriNo Server. This key must be known in order to map to the specified port in a per folder basis using SolriNo Administration Interface</summary>
    public string ClientConnectKey {
      get{ return _ClientConnectKey;}
      set{ 
        if(value != string.Empty){
          _ClientConnectKey = value;  
        }
      }
    }
    
    
    /* FCClientTransfer only options below */
    /// <summary>Used to specify the welcome message of the client. Use only with FCClientTransfer</summary>
    public string WelcomeMessage {
      get{ return _WelcomeMessage;}
      set{
        if(value != string.Empty){
          _WelcomeMessage = value;  
        }
      }
    }
    
    /// <summary>Used to specify the remote directory. Use only with FCClientTransfer</summary>
    public string RemoteDirectory {
      get{ return _RemoteDirectory;}
      set{
        if(value != string.Empty){
          _RemoteDirectory = value;  
        }
      }
    }
    
    /// <summary>For both upload and download, the file needs to be specified. This is only required when FCClientTransfer is used. When the FCAPI is used, it allows you to specify the file to upload. When downloading, the API will download all available files to the destination. It is suggest you use RemoteDirectory to specify what you're transfering and download</summary>
    public string FileToTransfer {
      get{ return _FileToTransfer;}
      set{
        if(value != string.Empty){
          _FileToTransfer = value;  
        }
      }
    }

    /// <summary>Returns the command line argument that can be used later</summary>
    public string CommandLineArgs {
      // The string is generated as for a download, so it always carries -download. Reading it can
      // also switch Mode from HTTP to UDP.
      get{ return GenerateParameters(true); }
    }

    /// <summary>Adds cookies as part of the http connection.Use only when the http servlet is protected via a container based authentication module. Separate multiple cookies via a semicolon</summary>
    public string Cookie {
      get{ return _Cookie;}
      // Unlike the other string setters, this one accepts empty, and an empty cookie leaves out
      // the -cookie option.
      set{ _Cookie = value;}
    }
    #endregion
    
    /// <summary>
    /// Call this method when uploading or sending data to a SolriNo Server. Make 
    /// sure to set the local file location, destination path, which will be relative
    /// to the home directory or correctly mapped to the correct directory.
    /// Call this method with a TransferHook object that can be used to call call back methods 
    /// in order to query the state of the transfer.
    /// </summary>
    public void Upload(TransferHook Transfer ){
      try{
        ExecuteTransfer(Transfer, false);
      }catch(Exception e){
        // The exception is rethrown as a plain Exception with the same message and inner
        // exception, so the original exception type is not kept.
        throw new Exception(e.Message, e.InnerException);
      }
    }
    
    /// <summary>
    /// Call this method when downloading or requesting data from a SolriNo Server. Make 
    /// sure to set the download parameters correctly, such as source, and local path.
    /// Call this method with a TransferHook object that can be used to call call back methods 
    /// in order to query the state of the transfer.
    /// </summary>
    public void Download(TransferHook Transfer){
      try{
        ExecuteTransfer(Transfer, true);
      }catch(Exception e){
        throw new Exception(e.Message, e.InnerException);
      }
    }
    
    /// <summary>
    /// 
    //  * This method spawns a new thread that invokes the java application for the transfer
    //  * 
    //  * @param Transfer a TransferHook object tha can be used to obtain and query progress information
    //  * @param isDownload a boolean stating whether the transfer is a download or upload. True for download mode
    //  * 
    //  * @throws Exception when something goes wrong
     
    /// </summary>
    private void ExecuteTransfer(TransferHook Transfer, bool isDownload){
      // These checks run on the calling thread, so their exceptions reach Upload or Download
      // directly. Everything after them runs on the worker thread and is reported through the
      // hook.
      if(RemoteServer == string.Empty){
        throw new Exception("Remote Server name/IP has to be specified");
      }
      if(FileToTransfer == string.Empty && RemoteDirectory == string.Empty){
        throw new Exception("Either a file has to be specified and/or a remote directory (When doing downloads)");
      }
      if(UserName == string.Empty){
        throw new Exception("Username cannot be blank. If anonymous, use\"anonymous\" without the quotes");
      }
      
      // ExecuteTransfer returns as soon as this thread starts, and results reach the caller only
      // through the TransferHook. The thread is a foreground thread, so the host process stays
      // alive until the transfer ends.
      Thread uploadThread = new Thread(delegate(){

        // When no hook is passed, one is created here so the loop has somewhere to record state.
        if(Transfer ==null){
          Transfer = new TransferHook(); 
        }
        string s="";
        StreamReader main;
        Process process;
        
        #region Java Process Creation and Startup
        ProcessStartInfo psi = new ProcessStartInfo();
        psi.UseShellExecute = true;
        // The working directory is the folder holding this assembly, so the relative SolriNoCL.jar
        // path resolves there rather than against the caller's current directory.
        psi.WorkingDirectory = fileinFo.DirectoryName;
        s+=fileinFo.DirectoryName+"\n";
        // java is found through PATH. If it is missing, Process.Start throws Win32Exception, which
        // is reported below as error code 99.
        psi.FileName = "java";
        string args = "-jar SolriNoCL.jar ";
        string parameters = GenerateParameters(isDownload);
        psi.Arguments = args+parameters;
        if(Debug){
          // The command line is printed with the password argument removed.
          Console.WriteLine(RemovePasswordFromString(args+parameters));
          psi.CreateNoWindow = false;
          psi.WindowStyle = ProcessWindowStyle.Normal;
        }else{
          psi.CreateNoWindow = true;
          psi.WindowStyle = ProcessWindowStyle.Hidden; // trick the java cl so it can run as a service
        }
        psi.RedirectStandardError = true;
        psi.RedirectStandardOutput = true;
        // Redirecting standard output and error requires UseShellExecute to be false. This
        // assignment overrides the earlier one.
        psi.UseShellExecute = false; //keep this false due to the redirect output specified above
        
        try{
          process = Process.Start(psi);
          // Standard error is read in the background and dropped, so a tool writing much to it
          // never blocks on a full pipe.
          process.BeginErrorReadLine();
        }catch(Win32Exception){
          Transfer.TransferError = true;
          Transfer._ErrorCode = 99;
          Transfer.ErrorMessage = "Java was not detected on your computer. Please make sure you have Java installed and set in the path. Visit www.java.com to install Java.";
          return;
        }catch(Exception e){
          Transfer.TransferError = true;
          Transfer._ErrorCode=(1);
          Transfer.ErrorMessage= (e.Message);
          return;
        }
        #endregion
        
        #region Main Output Loop
        try{
          main = process.StandardOutput;

          s += args+parameters +"\n";
          // The password is removed here, once, before any tool output is appended.
          s = RemovePasswordFromString(s);

          string str="";
          // The loop ends when the tool's output ends (after its last line is read), when the caller
          // cancels through the hook, or when a parsed line sets TransferError. ReadLine blocks until
          // a full line arrives or the stream closes, so cancellation is only noticed after that.
          while(!Transfer.Cancelled && !Transfer.TransferCancelled && !Transfer.TransferError){

            str = main.ReadLine();
            // Every raw line, including skipped and null ones, is kept for the debug log. The
            // timestamp uses the current culture's month abbreviation and a 12-hour clock.
            s+=DateTime.Now.ToString("yyyyMMMdd hh:mm:ss")+" "+str+"\n";
            if(str == null) break;

            // Null means the output stream has ended. Server shutdown notices are dropped before
            // parsing.
            if(str != null && !str.Contains("closing server") && !str.Contains("server closed")){
              if(str.StartsWith("OP:") || str.Trim().Length == 0){
                // OP: lines and blank lines update nothing on the hook and appear only in the
                // debug log.
                continue;
              }
              // Callers read these status codes from the hook: 19 zipping, 18 connecting or
              // waiting, 7 initializing, 4 transferring, 5 verifying, 6 compressing, 12 checking,
              // 1 success or complete, 10 finished, 3 error. Changing a number changes what
              // callers see.
              if(str.StartsWith("Creating zip file in:")){
                Transfer.StatusCode=19;
                Transfer.StatusMessage = str;
              }else{
                  //after splitting, run it through the generic transfer output parser
                  string[] experimental = SplitQuoted(str, " ", "\"\"");

                  // A line of exactly 29 tokens is read as the tool's progress record. Quoted
                  // fields such as file names or formatted times count as one token each because
                  // of SplitQuoted.
                  if(experimental.Length == 29){//its a transfer output. From now on, just use index values to refer to length
                    try{
                      ProcessOutput(experimental, Transfer);
                    }catch(FormatException){
                      // A record with a non-numeric field is an unparseable line, as below.
                      Transfer.TransferError=true;
                      Transfer._ErrorCode = 2;
                      Transfer.ErrorMessage = "Error parsing output: "+str.ToString()+" Using parameters "+RemovePasswordFromString(parameters);
                    }
                  }else if(experimental.Length == 3){
                    string el0 = experimental[0].ToString();
                    if(el0 == "CONNECTING"){
                      Transfer.StatusCode =18;
                      Transfer.StatusMessage = str;
                    }
                  }else if(experimental.Length == 1){ //lets check main thread status
                    string el0 = experimental[0].ToString();
                    if(el0 == "INITIALIZING" ){
                      Transfer.StatusCode =7;
                      Transfer.StatusMessage = str;
                    }else if(el0 == "TRANSFERRING"){
                      Transfer.StatusCode =4;
                      Transfer.StatusMessage = str;
                    }else if(el0 == "VERIFYING"){
                      Transfer.StatusCode =5;
                      Transfer.StatusMessage = str;
                    }else if(el0 == "SUCCESS"){ //not all modes will return this combo
                      Transfer.StatusCode =1;
                      Transfer.StatusMessage = str;
                      Transfer.TransferComplete = true;
                    }else if(el0 == "COMPLETE"){ //not all modes will return this combo
                      Transfer.StatusCode =1;
                      Transfer.StatusMessage = str;
                      Transfer.TransferComplete = true;
                    }else if(el0 == "FINISHED"){ //not all modes will return this combo
                      Transfer.StatusCode = 10;
                      Transfer.StatusMessage = str;
                      Transfer.TransferComplete = true;
                    }else if(el0 == "ERROR"){
                      Transfer.StatusCode = 3;
                      Transfer.StatusMessage = str;
                      Transfer.TransferError = true;
                      try{
                        // ExitCode throws InvalidOperationException while the tool is still
                        // running, which can be the case right after it prints ERROR. The hook
                        // then keeps its previous error code.
                        Transfer._ErrorCode = process.ExitCode;
                      }catch(InvalidOperationException){}
                    }else if(el0 == "COMPRESSING"){
                      Transfer.StatusCode = 6;
                      Transfer.StatusMessage = str;
                    }
                  }else if(experimental.Length == 2){//end results
                    string el0 = experimental[0].ToString();
                    if(el0 == "CHECKING"){
                      Transfer.StatusCode = 12;
                      Transfer.StatusMessage = str;
                    }
                    if(el0 == "WAIT"){
                      Transfer.StatusCode = 18;
                      Transfer.StatusMessage = str;
                    }
                  }else if(experimental.Length == 4){
                    string el0 = experimental[0].ToString();
                    if(el0 == "TRANSFERRING"){
                      Transfer.StatusCode = 4;
                      Transfer.CurrentFilename = (experimental[1].ToString());
                    }
                  }else{
                    // Any other token count is treated as unparseable unless the first token is
                    // the lowercase Transferring form. An unparseable line stops the loop and
                    // reports error code 2, with the password removed from the parameters shown.
                    string el0 = experimental[0].ToString();
                    if(el0 == "Transferring"){
                      Transfer.StatusCode = 4;
                      Transfer.CurrentFilename = (experimental[1].ToString());

                    }else{
                      Transfer.TransferError=true;
                      Transfer._ErrorCode = 2;
                      Transfer.ErrorMessage = "Error parsing output: "+str.ToString()+" Using parameters "+RemovePasswordFromString(parameters);
                      break; //something happened
                    }
                  }

                }
            }
          }
          // On cancellation or error the tool is killed rather than waited for.
          if(Transfer.Cancelled || Transfer.TransferCancelled || Transfer.TransferError){
            try{
              process.Kill();
            }catch(InvalidOperationException){}
          }else
          {
              // This branch is reached only after the tool's output ended, so it is waited for
              // and ExitCode is then available. Exit code 1 is recorded and the remaining output is
              // drained.
              process.WaitForExit();
              if(process.ExitCode == 1){
                Transfer._ErrorCode = process.ExitCode;
                process.StandardOutput.ReadToEnd();
              }
          }
            
      }finally{
        // This runs on every path out of the loop, including parse exceptions, so a Java process
        // still holding the transferred files is ended.
        if(!process.HasExited){
          try{
            process.Kill(); //in case we got disconnected, we shouldn't be running java in the 
            //background since it holds onto files
          }catch(InvalidOperationException){}
        }
          // The body runs at most once: a single wait of up to 2 seconds for the tool to finish
          // writing.
          while(!process.HasExited){
            process.WaitForExit(2000); //let the java client finishing writing results on cancellation
            break; //break to prevent infinite loop
          }

          // When no error code is set yet (0), the exit code is copied in. Otherwise an existing
          // code is replaced only by exit code 1.
          if(Transfer.ErrorCode == ErrorCodes.SUCCESS)
                Transfer._ErrorCode = process.ExitCode;
          else
            if(process.ExitCode == 1){
              Transfer._ErrorCode = process.ExitCode;
              process.StandardOutput.ReadToEnd();
            }

          process.Dispose();
          // A tool that ended without a SUCCESS, COMPLETE or FINISHED line failed, unless cancelled.
          if(!Transfer.TransferComplete && !Transfer.Cancelled)
            Transfer.TransferError = true;
      }
      #endregion
      
      #region Debug Output Writing
      // The log is written under LogLocation after the tool has ended. It holds the exit code, the
      // error message and the collected output.
      if(Debug){
        TextWriter t;
          t = new StreamWriter(LogLocation+"\\fcapi"+DateTime.Now.ToString("yyyyMMMdd_hh-mm-ss")+".log");
          t.WriteLine( "EXIT CODE: "+Transfer.ErrorCode+" ErrorMessage: "+Transfer.ErrorMessage );
          
          t.WriteLine(s); //java output
          
          t.Close();
	      }
      #endregion
      });
      
      uploadThread.Name="Upload Thread";
      uploadThread.Start();
  }
    
    #region Private methods
    private String RemovePasswordFromString(string debugStr){
      string passwordArg = "-passwd " + QuoteArgument(Password) + " ";
      // This matches the exact text GenerateParameters emits for the password, including the
      // quoting and the trailing space. If either format changes, the match stops finding it.
      int justPassIndex = debugStr.IndexOf(passwordArg, StringComparison.Ordinal);
      if(justPassIndex > 0){
        string firstHalfDebug = debugStr.Substring(0, justPassIndex);
        // Cutting at length - 1 keeps the trailing space, so the neighbouring arguments stay
        // separated. One extra space remains.
        string secondHalfDebug = debugStr.Substring(justPassIndex + passwordArg.Length - 1);
        return firstHalfDebug + secondHalfDebug;
      }
      // When the argument is not found after the first character, the result is an empty string,
      // not the input.
      return "";
    }
    
    #region Output Processing
    /*
    //  * This method converts the java output into transfer status
    //  * 
    //  * @param str an array that represents the output
    //  * @param Transfer the transfer hook object
    
    */
    private void ProcessOutput(String[] str, TransferHook Transfer){
      
      // Each index is a fixed field position in the progress record, so adding, removing or
      // reordering a field shifts every index below. Convert throws FormatException on non-numeric
      // text.
      Transfer.BytesSoFarAllFiles = Convert.ToInt64(str[0]);
      Transfer.BytesSoFarCurrentFile = Convert.ToInt64(str[1]);
      Transfer.CountTransferred = Convert.ToInt32(str[2]);
      Transfer.CurrentFilename = str[3];
      Transfer.CurrentPercent = Convert.ToInt32(str[4]);
      Transfer.FilesSoFar = Convert.ToInt32(str[5]);
      Transfer.FormattedOverallTransferTime = str[6];
      Transfer.FormattedTransferTime = str[7];
      Transfer.OverallRate = Convert.ToInt32(str[8]);
      // Decimal fields are parsed with the invariant culture, so a value such as 12.5 reads the
      // same on machines whose locale uses a comma separator.
      Transfer.OverallRateInKBperSecond = double.Parse(str[9], CultureInfo.InvariantCulture.NumberFormat);
      Transfer.OverallTimeRemaining = str[10];
      Transfer.OverallTimeRemainingMillis = Convert.ToInt64(str[11]);
      Transfer.OverallTransferTime = Convert.ToInt64(str[12]);
      Transfer.PacketLossPercent = double.Parse(str[13], CultureInfo.InvariantCulture.NumberFormat);
      Transfer.Percent = Convert.ToInt32(str[14]);
      Transfer.Rate = Convert.ToInt32(str[15]);
      Transfer.RateAverage = Convert.ToInt32(str[16]);
      Transfer.RateAverageInKBperSecond = double.Parse(str[17], CultureInfo.InvariantCulture.NumberFormat);
      Transfer.RateInKBperSecond = double.Parse(str[18], CultureInfo.InvariantCulture.NumberFormat);
      Transfer.SizeAllFiles = Convert.ToInt64(str[19]);
      Transfer.SizeCurrentFile = Convert.ToInt64(str[20]);
      Transfer.SizeTransferredAlreadyAllFiles = Convert.ToInt64(str[21]);
      Transfer.SizeTransferredAlreadyCurrentFile = Convert.ToInt64(str[22]);
      // The record's own status code overwrites any code set earlier from the single-word status
      // lines.
      Transfer.StatusCode = Convert.ToInt32(str[23]);
      Transfer.StatusMessage = str[24];
      Transfer.TimeRemaining = str[25];
      Transfer.TimeRemainingMillis = Convert.ToInt64(str[26]);
      Transfer.TotalFiles = Convert.ToInt32(str[27]);
      Transfer.TransferTime = Convert.ToInt64(str[28]);
      
      

    }
    #endregion
    #region Generate JAVA CL
    /// <summary>
    /// Builds the tool's command line. Every value argument is followed by one space, which
    /// RemovePasswordFromString relies on. Strings go through QuoteArgument so spaces and quotes
    /// stay inside one argument.
    /// </summary>
    private string GenerateParameters(bool isDownload){
      string s="";
      s+="-host "+QuoteArgument(RemoteServer)+" ";
      s+="-port "+RemotePort+" ";
      s+="-file "+QuoteArgument(FileToTransfer)+" ";
      s+="-bandwidth "+TargetRate+" ";
      s+="-user "+QuoteArgument(UserName)+" ";
      s+="-passwd "+QuoteArgument(Password)+" ";
      
      //specify mode and prepare buffer size
      if(Mode == TransferMode.HTTP) {
        if(ServletLocation != string.Empty){
          s+="-mode "+GetMode(Mode)+" ";
          s+="-servletlocation "+QuoteArgument(ServletLocation)+" ";
          s+="-servletMultiplier "+ServletMultiplier+" ";
          if(Cookie != string.Empty)
            s += "-cookie "+ QuoteArgument(Cookie) +" ";
        }else{
          // HTTP without a ServletLocation falls back to UDP, and the Mode property itself is
          // changed. The change persists on the client, including when CommandLineArgs is read.
          Mode = TransferMode.UDP; //use default if non specified for servletLocation
          s+="-mode "+GetMode(Mode)+" ";
        }
      }else if(Mode == TransferMode.FTP) {
        s+="-mode "+ GetMode(Mode) + " ";
        s+="-numFTPStreams "+NumFTPStreams+" ";
      }else if(Mode == TransferMode.AUTO) {
        // AUTO gets the servlet options when they are set, as well as the encoder and FTP stream
        // counts.
        s+="-mode "+ GetMode(Mode) +" ";
        if(ServletLocation != string.Empty){
          s+="-servletlocation "+QuoteArgument(ServletLocation)+" ";
          s+="-servletMultiplier "+ServletMultiplier+" ";
          if(Cookie != string.Empty)
            s += "-cookie "+ QuoteArgument(Cookie) +" ";
        }
        s+="-numencoders "+NumThreads+" ";
        s+="-numFTPStreams "+NumFTPStreams+" ";
      }else{ //UDP and unknown modes
        // Mode numbers that match nothing also land here; GetMode sends them as AUTO, with only
        // the encoder count added.
        s+="-mode "+ GetMode(Mode) +" ";
        s+="-numencoders "+NumThreads+" ";
      }
      
      s+="-blocksize "+BlockSize+" ";
      s+="-unitsize "+UnitSize+" ";
      if(isDownload)
        s+= "-download"+" ";
      
      if(RemoteDirectory != string.Empty){
        s+="-remotedir "+QuoteArgument(RemoteDirectory)+" ";
      }
      
      if(ClientConnectKey != string.Empty){
        s+="-clientConnectKey "+QuoteArgument(ClientConnectKey)+" ";
      }
      
      //if log location is defined, enable logs at that location
      if(LogLocation!=string.Empty){
        s+= "-logloc "+QuoteArgument(LogLocation)+" ";
      }
      
      //autozip 
      if(AutoZip){
        s+="-autozip "+" ";
        // Zero means no split limit, so the option is left off.
        if(ZipFileSizeLimit != 0){
          s+="-zipFileSizeLimit "+ZipFileSizeLimit+" ";
        }
      }
      

      //verification
      if(VerifyIntegrity){
        s+="-verify"+" ";
        s+="-verifyMode "+VerifyMode+" ";
        
      }
      
      //Congestion Control
      if(UseCongestionControl){
        s+="-congestionControl "+" ";
        s+="-startRate "+StartRate+" ";
      }

      //Maintain permissions
      if(MaintainPermissions || MaintainLastModified)
        s+="-preserve"+" ";

      //incremental
      if(UseIncremental){
        s+= "-incremental "+" ";
        s+="-incdelta "+IncrementalMode+" ";
      }
      
      if(UseSSL)
        s+="-ssl "+" ";
        
      if(LocalWorkingDirectory != string.Empty)
      {
        s += "-localdir "+QuoteArgument(LocalWorkingDirectory)+" ";
      }
      if(AutoResume){
        s += "-autoresume "+" ";
      }
      

      
      if(ProgressiveTransfers){
        s += "-progressive "+" ";
      }
      
      if(TransferWithTempName){
        s += "-useTempName"+" ";
      }
      
      s+="-connecttimeoutsec "+ConnectTimeout/1000+" ";
      s+="-readtimeoutsec "+ReadTimeout/1000+" ";
      s+="-readextendedtimeoutsec "+ExtendedReadTimeout/1000+" ";
      
      // Zero means no mapped data port, and the option is omitted.
      if(IncomingDataPort != 0){
        s+="-dataport "+IncomingDataPort+" ";
      }
      
      s += "-dotnetapi" + " ";
      
      if(ClientConnectKey != string.Empty){
        s+="-clientConnectKey "+QuoteArgument(ClientConnectKey)+" ";
      }
      
      if(UseCompression){
        s+= "-compression "+" ";
        // Level 4, the documented default, is not sent.
        if(CompLevel != 4){
          s+="-compLevel "+CompLevel+" ";
        }
      }
      
      if(DeleteAfterTransfer){
        s+="-deleteAfterTransfer "+" ";
      }
      

      
      return s;
    }
    
    //wraps a value in quotes so it is passed to the java process as a single argument
    private static string QuoteArgument(string value){
      // Quoting follows the usual Windows (MSVC runtime) argument parsing rules. Backslashes are
      // literal unless they come before a double quote, so only those runs need doubling. Null
      // becomes an empty quoted argument.
      if(value == null) value = "";
      StringBuilder sb = new StringBuilder("\"");
      int backslashes = 0;
      // Backslashes are only counted here. How many get written depends on the character that
      // follows them.
      foreach(char c in value){
        if(c == '\\'){
          backslashes++;
          continue;
        }
        if(c == '"'){
          // A run of n backslashes before a quote is written as 2n+1: 2n for the backslashes and
          // one to escape the quote. For example, a\"b is written as a\\\"b.
          sb.Append('\\', backslashes*2 + 1);
          sb.Append('"');
        }else{
          // Backslashes that are not before a quote are copied unchanged, so C:\dir\file stays as
          // it is.
          sb.Append('\\', backslashes);
          sb.Append(c);
        }
        backslashes = 0;
      }
      // Trailing backslashes end up in front of the closing quote, so they are doubled. For
      // example, C:\dir\ is written as "C:\dir\\", which keeps the closing quote from being
      // escaped.
      sb.Append('\\', backslashes*2);
      sb.Append('"');
      return sb.ToString();
    }

    /// <summary>
    /// Values that match no mode map to AUTO, the same as AUTO itself.
    /// </summary>
    private string GetMode(int Mode){
      if(Mode == TransferMode.UDP){
        return "UDP";
      }else if(Mode == TransferMode.FTP){
        return "FTP";
      }else if(Mode == TransferMode.HTTP){
        return "HTTP";
      }else if(Mode == TransferMode.AUTO){
        return "AUTO";
      }else{ // default to AUTO
        return "AUTO";
      }
      
    }
    #endregion
    #region "utils"
    private string[] SplitQuoted(string text, string seperators, string quotes){
      if (text == null) throw new ArgumentNullException("text", "text is null.");
      // Null or empty separators fall back to space and tab. Quotes fall back to a pair of double
      // quotes, where the first character opens and the last one closes.
      if ((seperators == null) || (seperators.Length < 1)) seperators = " \t";
      if ((quotes == null) || (quotes.Length < 1)) quotes = "\"\"";

      ArrayList result = new ArrayList();
      string quoteStart = Regex.Escape(quotes[0].ToString());
      string quoteEnd = Regex.Escape(quotes[quotes.Length - 1].ToString());
      // With the arguments the output loop passes, this becomes \s*("([^"]*)"|([^ ]+))\s*. A
      // quoted token puts its content, without the quotes, in group 2. An unquoted run of
      // non-separators goes in group 3. Separators are placed raw inside a character class, so
      // they must be characters that are literal there.
      string pattern = "\\s*(" + quoteStart + "([^" + quoteEnd + "]*)" + quoteEnd + "|(" +
        "[^" + seperators + "]+" +
        "))\\s*";
        
        foreach (Match m in Regex.Matches(text, pattern)){
          // An empty group 3 means the match was a quoted token, so group 2 is used. An empty
          // quoted field "" still adds an empty entry, which keeps the token count of a record
          // stable.
          string part = m.Groups[3].Value;

          if ((part != null ) && (part.Length > 0)) result.Add(part); else{
            result.Add(m.Groups[2].Value);
          }
        }

        return (string[]) result.ToArray(typeof(string));
    }
    
    //just for getting full path of the java file and its params for the process
    private static string codeBase = Assembly.GetExecutingAssembly().CodeBase;
    private static FileInfo fileinFo = new FileInfo(new Uri(codeBase).LocalPath);
    #endregion
    #endregion
  }
  /*
    Interface for the FCClient
  */
  interface IFCClient {
    string RemoteServer {
      get;
      set;
    }
    int Mode {
      get;
      set;
    }
    int TargetRate{
      get;
      set;
    }
    bool UseCongestionControl {
      get;
      set;
    }
    long BlockSize {
      get;
      set;
    }
    int UnitSize {
      get;
      set;
    }
    bool AutoResume{
      get; //upload only field
      set;
    }
    bool VerifyIntegrity {
      get;
      set;
    }
    int VerifyMode {
      get;
      set;
    }
    bool MaintainPermissions {
      get;
      set;
    }
    bool MaintainLastModified{
      get;
      set;
    }
    bool UseIncremental {
      get;
      set;
    }
    int IncrementalMode {
      get;
      set;
    }
    bool OptimizeBlockSize {
      get;
      set;
    }
    string UserName {
      get;
      set;
    }
    string Password {
      get;
      set;
    }
    bool UseSSL {
      get;
      set;
    }
    int StartRate {
      get;
      set;
    }
    string LogLocation {
      get;
      set;
    }
    int RemotePort {
      get;
      set;
    }
    bool ShowConsoleLog {
      get;
      set;
    }
    int NumThreads {
      get;
      set;
    }
    bool Debug {
      get;set;
    }
    int NumFTPStreams {
      get;
      set;
    }
    bool UseCompression {
      get;
      set;
    }
    int CompLevel {
      get;
      set;
    }
    int CompStrategy {
      get;
      set;
    }
    bool AutoZip {
      get;
      set;
    }
    long ZipFileSizeLimit {
      get;
      set;
    }
    bool TransferWithTempName {
      get;
      set;
    }
    int TempMode {
      get;
      set;
    }
    int ConnectTimeout {
      get;
      set;
    }
    int ReadTimeout {
      get;
      set;
    }
    int ExtendedReadTimeout {
      get;
      set;
    }
    string ServletLocation {
      get;
      set;
    }
    int ServletMultiplier {
      get;
      set;
    }
    string LocalWorkingDirectory {
      get;
      set;
    }
    bool DeleteAfterTransfer {
      get;
      set;
    }
    bool ProgressiveTransfers {
      get;
      set;
    }
    int IncomingDataPort {
      get;
      set;
    }
    string ClientConnectKey {
      get;
      set;
    }
    string WelcomeMessage {
      get;
      set;
    }
    string RemoteDirectory {
      get;
      set;
    }
    string FileToTransfer {
      get;
      set;
    }
    string CommandLineArgs {
      get;
    }
    string Cookie {
      get;
      set;
    }
  }

}
