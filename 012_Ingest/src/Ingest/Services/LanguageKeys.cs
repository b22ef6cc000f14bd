namespace Engine.Utility.Language
{
    /// <summary>
    /// Pack names the services pass to IObmenoLanguageProvider.GetStatement(pack, key).
    /// </summary>
    public static class LanguageTerm
    {
        public const string Error = "Error";
        public const string LogicalFunction = "LogicalFunction";
    }

    /// <summary>
    /// Pack and key names of the folder watcher's messages; each text takes the file path as {0}
    /// and the error as {1}.
    /// </summary>
    public static class LanguageStrings
    {
        public const string STMT_ERROR_CUSTOM = "STMT_ERROR_CUSTOM";
        public const string STMT_OP_GENERIC_EXCEPTION = "STMT_OP_GENERIC_EXCEPTION";
        public const string STMT_MSG_COPYREADY_FAILED = "STMT_MSG_COPYREADY_FAILED";
        public const string STMT_MSG_COPYFILE_FAILED = "STMT_MSG_COPYFILE_FAILED";
        public const string STMT_MSG_DEL_FILE_FAILED = "STMT_MSG_DEL_FILE_FAILED";
        public const string STMT_MSG_RESULT_RENAME_FAILED = "STMT_MSG_RESULT_RENAME_FAILED";
        public const string STMT_MSG_FWLOG_FAILED = "STMT_MSG_FWLOG_FAILED";
    }

    /// <summary>
    /// The pack of general texts, keyed by their English wording.
    /// </summary>
    public static class Locale
    {
        public const string General = "General";
    }

    /// <summary>
    /// Pack and key names of the transfer service's messages.
    /// </summary>
    public static class ApplicationStatements
    {
        public const string Information_Title = "Information_Title";
        public const string File_Info = "File_Info";
        public const string Message_Transfer_Target = "Message_Transfer_Target";
        public const string Message_File_Copied = "Message_File_Copied";
        public const string Message_Sub_File_Copy_Error = "Message_Sub_File_Copy_Error";
        public const string Message_File_Copy_Error = "Message_File_Copy_Error";
        public const string Message_Running_Action = "Message_Running_Action";
        public const string Message_Action_Error = "Message_Action_Error";
        public const string Message_Transfer_Error = "Message_Transfer_Error";
        public const string Message_Transfer_Cancelled = "Message_Transfer_Cancelled";
        public const string Message_Protected_File_Not_Deleted = "Message_Protected_File_Not_Deleted";
        public const string Message_Deleting_Source_File = "Message_Deleting_Source_File";
        public const string Message_File_Not_Found = "Message_File_Not_Found";
    }

    /// <summary>
    /// Ids of the events the alerters write to the report log.
    /// </summary>
    public enum EventViewerID
    {
        Email_sending_failed = 1
    }
}
