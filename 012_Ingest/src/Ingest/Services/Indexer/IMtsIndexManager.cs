using Engine.Settings;
using System;

namespace Ingest.Services.Indexer
{
    /// <summary>
    /// Index of files
    /// </summary>
    public interface IMtsIndexManager : IDisposable
    {
        /// <summary>
        /// Updates indexer settings
        /// </summary>
        void UpdateSettings(MIIndexSettings sett);
        /// <summary>
        /// Initialize is a separate step from UpdateSettings.
        /// </summary>
        void Initialize();
        /// <summary>
        /// Adds index path for given record already exists in index path list
        /// </summary>
        /// <param name="frecID">Record ID</param>
        /// <param name="filePath">Location of index file</param>
        void Add(long frecID, string filePath);
    }
}
