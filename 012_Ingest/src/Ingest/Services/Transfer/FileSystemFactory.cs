using System;
using System.Collections.Generic;
using Engine.Utility.IO;

namespace Ingest.Services.Transfer
{
    /// <summary>
    /// Holds the registered file-system types (the program's own and those the plug-ins add) and
    /// creates a file system of one of them, by its type name or by a path it accepts.
    /// </summary>
    public class FileSystemFactory : IFileSystemFactory
    {
        readonly List<IFileSystemType> m_Types = new List<IFileSystemType>();

        public IEnumerable<IFileSystemType> RegisteredTypes { get { lock (m_Types) return m_Types.ToArray(); } }

        /// <summary>
        /// A type whose name is registered already replaces the earlier one.
        /// </summary>
        public void RegisterType(IFileSystemType systemType)
        {
            lock (m_Types)
            {
                m_Types.RemoveAll(t => t.TypeName == systemType.TypeName);
                m_Types.Add(systemType);
            }
        }

        public IFileSystem Create(string name, string serializedSettings)
        {
            return getType(t => t.TypeName == name, name).Create(serializedSettings);
        }

        public IFileSystem CreateByConnectionString(string path)
        {
            return getType(t => t.IsValidPath(path), path).CreateByConnectionString(path);
        }

        IFileSystemType getType(Predicate<IFileSystemType> match, string what)
        {
            lock (m_Types)
            {
                IFileSystemType type = m_Types.Find(match);
                if (type == null)
                    throw new NotSupportedException("No file system type for " + what);
                return type;
            }
        }
    }
}
