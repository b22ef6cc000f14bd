/*
 * Derives output file paths from a timestamp; PrepareNextFilePath reports success as a bool.
 */
using Engine.Settings;
using IngestCoreLib;
using System;

namespace Ingest.Encoding
{
    public interface IFilePathProvider
    {
        string GetNextFilePath(DateTime timeValue);
        bool PrepareNextFilePath(out string filePath, DateTime timeValue);
    }
}
