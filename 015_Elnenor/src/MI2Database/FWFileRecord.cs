/*
 * Mutable value type that bundles one file's processing record: path, result code, last operation
 * and message, record time, input size, and output file with its size.
 */
namespace MI2Database
{
    using System;
    public struct FWFileRecord
    {
        public int ID;
        public string FilePath;
        public int Result;
        public string LastOperation;
        public string LastMessage;
        public System.DateTime RecordTime;
        public long FileSize;
        public string OutputFile;
        public long OutputFileSize;

        public FWFileRecord(string filePath, int result, string lastOp, string lastMsg, System.DateTime recTime, long fileSize, string outputFile, long outputFileSize)
        {
            // ID is not a constructor parameter and starts at 0; as a public field it can be
            // assigned afterwards.
            ID = 0;
            FilePath = filePath;
            Result = result;
            LastOperation = lastOp;
            LastMessage = lastMsg;
            RecordTime = recTime;
            FileSize = fileSize;
            OutputFile = outputFile;
            OutputFileSize = outputFileSize;
        }
    }
}
