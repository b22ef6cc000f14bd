using System;
using System.Collections.Generic;

using Engine.Security;
using Engine.Utility.Language;
using Ingest.Services;

namespace Engine.Extensibility
{
    /// <summary>
    /// External plugin host interface.<br />
    /// 定義外部外掛元件宿主服務
    /// </summary>
    public interface IPluginHost : IDisposable
    {
        /// <summary>
        /// Gets the service locator.
        /// </summary>
        IServiceLocator ServiceLocator { get; }

        /// <summary>
        /// Returns all registered plugins information.
        /// </summary>
        IList<PluginInfo> RegisteredPlugins { get; }

        /// <summary>
        /// Provides access language resources.
        /// </summary>
        IObmenoLanguageProvider LanguageProvider { get; }

        /// <summary>
        /// Provides access to the security features of this system.
        /// </summary>
        ISecurityController Security { get; }

        /// <summary>
        /// Load and register plugins which defined in module.
        /// </summary>
        /// <param name="mdl">The plugin module.</param>
        bool LoadModule(IPluginModule mdl);

        /// <summary>
        /// Load and register plugins for specified module file path whose extension MUST be dll.
        /// </summary>
        /// <param name="filePath">Module file path.</param>
        bool LoadModule(string filePath);

        /// <summary>
        /// Load all modules in the specified folder.
        /// </summary>
        /// <param name="folderPath">Folder path.</param>
        void LoadAllModules(string folderPath);

        /// <summary>
        /// Register a plugin.
        /// </summary>
        /// <param name="plg">The plugin information for the specified plugin.</param>
        bool RegisterPlugin(PluginInfo plg);

        /// <summary>
        /// Get instance of specified plugin.
        /// </summary>
        /// <param name="info">The plugin whose instance will be returned.</param>
        /// <returns>Plugin instance.</returns>
        IPlugin GetPluginInstance(PluginInfo info);

        /// <summary>
        /// Get instance of specified plugin.
        /// </summary>
        /// <param name="identity">The indentity of the plugin whose instance will be returned.</param>
        /// <returns>Plugin instance.</returns>
        IPlugin GetPluginInstance(string identity);

        /// <summary>
        /// Returns the pulgin information object which be defined in pluginIdentity.
        /// </summary>
        /// <param name="identity">Identity of plugin.</param>
        PluginInfo GetPluginInfo(string identity);

        /// <summary>
        /// Get all plugin information for specified type.
        /// </summary>
        /// <returns>Plugin information objects.</returns>
        List<PluginInfo> GetSupportingPlugins(Type typInterface);
    }

    /// <summary>
    /// Plugin module interface.
    /// </summary>
    public interface IPluginModule
    {
        /// <summary>
        /// Gets name of module.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Gets description of module.
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Gets plug-ins in this module.
        /// </summary>
        IList<PluginInfo> Plugins { get; }
        /// <summary>
        /// Gets the host of this module.
        /// </summary>
        IPluginHost PluginHost { get; }

        /// <summary>
        /// Initializes module with specified plugin interface.<br />
        /// 初始化模組
        /// </summary>
        /// <param name="host">The plugin host of this module.</param>
        bool Initialize(IPluginHost host);
    }
}
