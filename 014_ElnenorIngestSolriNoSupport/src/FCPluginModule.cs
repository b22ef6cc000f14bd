using System.Collections.Generic;
using System.Collections.ObjectModel;

using Engine.Extensibility;
using Engine.Utility;
using Engine.Utility.IO;

using Ingest.Services;

namespace Elnenor.Ingest.SolriNoSupport
{
    /// <summary>
    /// Entry module for the host. Initialize registers the SolriNo file system type with the
    /// host's file system factory.
    /// </summary>
    public class FCPluginModule : IPluginModule
    {
        #region Fields

        private IPluginHost m_Host;
        private List<PluginInfo> m_Plugins;
        private ReadOnlyCollection<PluginInfo> m_roPlugins;

        #endregion

        #region IPluginModule Members

        /// <summary>
        /// Gets the name of this plugin module.
        /// </summary>
        public string Name
        {
            get { return "SolriNo Support"; }
        }

        /// <summary>
        /// Gets the short description of this plugin module.
        /// </summary>
        public string Description
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the read-only collection of <see cref="PluginInfo"/> of the usable plugins by this module.
        /// </summary>
        /// <remarks>Getting this information before initialization process is not allowed.</remarks>
        public IList<PluginInfo> Plugins
        {
            // Null until Initialize has run.
            get { return m_roPlugins; }
        }

        /// <summary>
        /// Gets the associated plugin host.
        /// </summary>
        /// <remarks>
        /// All plugins are part of a plugin host application.
        /// </remarks>
        public IPluginHost PluginHost
        {
            get { return m_Host; }
        }

        /// <summary>
        /// Initializes this plugin module and registers the SolriNo file system type.
        /// </summary>
        /// <param name="host">The plugin host instance.</param>
        public bool Initialize(IPluginHost host)
        {
            m_Host = host;
            m_Plugins = new List<PluginInfo>();
            // The read-only wrapper views m_Plugins. Nothing is ever added, so Plugins stays empty
            // after Initialize.
            m_roPlugins = m_Plugins.AsReadOnly();

            IFileSystemFactory fsFactory = m_Host.ServiceLocator.GetService<IFileSystemFactory>();
            fsFactory.RegisterType(new FCFileSystemType());
            // Always reports success.
            return true;
        }

        #endregion
    }
}
