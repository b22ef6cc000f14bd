/*
 * Pairs a factory with the file system types registered in it. Each type reports its internal and
 * display names, tells whether a path suits it, builds a file system from serialized settings or a
 * connection string, and supplies a UI provider for editing those settings.
 */
using System.Collections.Generic;

using Engine.Utility.UI;

namespace Engine.Utility.IO
{
    /// <summary>
    /// Creates file systems of the registered types.
    /// </summary>
    public interface IFileSystemFactory
    {
        IEnumerable<IFileSystemType> RegisteredTypes { get; }
        void RegisterType(IFileSystemType systemType);
        IFileSystem Create(string name, string serializedSettings);
        IFileSystem CreateByConnectionString(string path);
    }

    /// <summary>
    /// Describes a kind of file system.
    /// </summary>
    public interface IFileSystemType
    {
        string TypeName { get; }
        string DisplayName { get; }
        bool IsValidPath(string pathToCheck);
        IFileSystem Create(string serializedSettings);
        IFileSystem CreateByConnectionString(string path);
        string GetConnectionString(string serializedSettings);
        IGenericSettingsUIProvider CreateSettingsUIProvider();
    }
}
