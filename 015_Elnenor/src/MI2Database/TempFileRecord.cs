namespace MI2Database
{
    /// <summary>
    ///  ObmenoTempFileOpStatus Status
    /// </summary>
    public enum ObmenoTempFileOpStatus {  None = 0, Succeded = 1, Failed = 2, Postponed = 3, ReQueued = 4, Expired = 5 }

    /// <summary>
    /// Row of a temporary encoding job; IsFinished and Status are separate fields and are written
    /// separately by callers.
    /// </summary>
    public class TempFileRecord
    {
        public long ID;
        public long FileRecordID;               // 'Can be 0 for temp files in ingest database.
        public int FileFormat;
        public string EncoderName;
        public string RequestedFileName;
        public string TempFileName;
        public int IsFinished;                  // 'For MT: 0=Pending/IsRunning, 1=MarkedForDeletion, 2,3=Expired
        public bool CreateIndex;                // 'Index flag that would be added input file after job completes
        public System.DateTime StartTime;
        public ObmenoTempFileOpStatus Status;
        public TempFileRecord()
        {
            // Defaults to MinValue so an unset start time sorts before every real job in age-based
            // cleanup queries.
            StartTime = System.DateTime.MinValue;
        }
        public TempFileRecord(string encName, string reqFile, string tempfile, System.DateTime startTime)
        {
            EncoderName = encName;
            RequestedFileName = reqFile;
            TempFileName = tempfile;
            StartTime = startTime;
        }
    }
}
