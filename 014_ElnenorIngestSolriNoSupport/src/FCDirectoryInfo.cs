using Engine.Utility.IO;

namespace Elnenor.Ingest.SolriNoSupport
{
    /// <summary>
    /// Represents a SolriNo Server directory.
    /// </summary>
    internal class FCDirectoryInfo : IDirectoryInfo
    {
    }
}
