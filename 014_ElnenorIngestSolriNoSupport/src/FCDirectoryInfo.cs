/*
 * Exposes directory details through IDirectoryInfo. Every setter is private and the class assigns
 * none of them, so each instance keeps the default values.
 */
using System;
using Engine.Utility.IO;

namespace Elnenor.Ingest.SolriNoSupport
{
    /// <summary>
    /// Represents a SolriNo Server directory.
    /// </summary>
    internal class FCDirectoryInfo : IDirectoryInfo
    {
        public bool Exists { get; private set; }
        public string Name { get; private set; }
        public DateTime LastWriteTime { get; private set; }
        public DateTime LastWriteTimeUtc { get; private set; }
    }
}
