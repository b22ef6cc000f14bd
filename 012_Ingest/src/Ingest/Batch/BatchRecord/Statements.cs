using Engine.Utility.Language;

namespace Ingest.Batch.BatchRecord
{
    /// <summary>
    /// Keys of the language statements the batch recorder reports with.
    /// </summary>
    public enum Statements
    {
        ERROR,
        OPERATION_FAILED_ON_EXCEPTION,
        DEVICE_CONTROL_FAULT,
        CURRENTLY_WORK_PLAYLIST_FAILED,
        FAILED_ON_ENCODER_RUN,
        FAILED_ON_ENCODER_STOP,
    }

    /// <summary>
    /// Language groups of <see cref="Statements"/>.
    /// </summary>
    public enum StatementCategory
    {
        ML,
        VTRCAP,
    }

    public static class StatementExtensions
    {
        /// <summary>
        /// The statement under the key's name in the category's group.
        /// </summary>
        public static string GetStatement(this IObmenoLanguageProvider lang, Statements statement, StatementCategory category)
        {
            return lang.GetStatement(category.ToString(), statement.ToString());
        }
    }
}
