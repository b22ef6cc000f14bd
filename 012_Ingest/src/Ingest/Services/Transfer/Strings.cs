namespace Ingest.Services.Transfer
{
    /// <summary>
    /// The transfer service's fixed texts (log lines, thread name, the version notation that a
    /// taken target name gets, filled with 1, 2, ...).
    /// </summary>
    internal static class Strings
    {
        public const string File_not_found = "File not found";
        public const string Starting_file_transfer = "Starting file transfer: {0}";
        public const string Transfer_File_Version_Notation = "_({0})";
        public const string Action_error = "Action error: ";
        public const string Transfer_thread_name = "File transfer";
        public const string Starting_transfer_processing = "Starting transfer processing";
        public const string Stopping_transfer_processing = "Stopping transfer processing";
        public const string Transf_before_delete = "Checking transfer before delete";
    }
}
