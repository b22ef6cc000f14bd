using Engine;

namespace Ingest.Services.Maintanence
{
    /// <summary>
    /// MAintanence service interface. Abstract for multiple implementation
    /// </summary>
    public interface IMtsMaintanenceService : IRunnableService
    {
        /// <summary>
        /// Deletes records in database according to given options
        /// </summary>
        /// <param name="ops">Database auto delete option</param>
        /// <returns>A value indicating success</returns>
        bool DeleteRecords(Engine.Settings.MtsDatabaseOptions.MtsAutoDeleteOptions ops);

        /// <summary>
        /// Takes the whole database options object, while DeleteRecords gets only its auto-delete
        /// part.
        /// </summary>
        void UpdateSettings(Engine.Settings.MtsDatabaseOptions sett);
    }
}
