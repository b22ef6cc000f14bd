using Engine.Utility.IO;

namespace Elnenor.Ingest.SolriNoSupport
{
    /// <summary>
    /// Represents a SolriNo Server file.
    /// </summary>
    internal class FCFileInfo : IFileInfo
    {
        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this file is exists.
        /// </summary>
        public bool Exists { get; private set; }

        /// <summary>
        /// Gets the size of the file, in bytes.
        /// </summary>
        public long Length { get; private set; }

        /// <summary>
        /// Creates new instance of FCFileInfo class.
        /// </summary>
        public FCFileInfo(string name, long length, bool isExists)
        {
            // All three values are set once here. The setters are private, so an instance never
            // changes after construction. A missing file can still be described, with Exists
            // false.
            Name = name;
            Length = length;
            Exists = isExists;
        }
    }
}
