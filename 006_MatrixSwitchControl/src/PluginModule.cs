/*
 * Plugin module that registers the five matrix switcher plugins with the host. Initialize builds
 * the plugin list and tags each switcher's plugin info with this module as owner. It keeps an
 * entry only if the host accepts the registration. The Plugins property exposes a read-only view
 * of that list. The constructor records the latest instance in a static field for internal lookup.
 */
using System.Collections.Generic;
using System.Net.Sockets;

using Engine.Extensibility;
using Engine.Extensibility.Switchers;

namespace MatrixSwitchControl
{
    /// <summary>
    /// Plugin module that contains the matrix switches plugin.
    /// </summary>
    public class PluginModule : IPluginModule
    {
        #region Members

        IPluginHost m_Host;
        List<PluginInfo> m_Plugins;
        /// <summary>
        /// Read-only wrapper over m_Plugins, so entries added to the list show through it. It stays
        /// null until Initialize runs.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<PluginInfo> m_roPlugins;

        static private PluginModule m_Instance;
        #endregion

        #region Properties

        internal static PluginModule Instance
        {
            get { return m_Instance; }
        }

        #region IPluginModule Members

        public string Name
        {
            get { return "Routing Switcher Control"; }
        }

        public string Description
        {
            get { return ""; }
        }

        public IList<PluginInfo> Plugins
        {
            get { return m_roPlugins; }
        }

        public IPluginHost PluginHost
        {
            get { return m_Host; }
        }

        #endregion
        #endregion

        /// <summary>
        ///  Contructor.
        /// </summary>
        public PluginModule()
        {
            // Each construction overwrites the static field, so Instance returns the most recently
            // created module.
            m_Instance = this;
        }
        
        #region IPluginModule Members

        public bool Initialize(IPluginHost host)
        {
            m_Host = host;

            m_Plugins = new List<PluginInfo>();
            m_roPlugins = m_Plugins.AsReadOnly();
            
            PluginInfo plgInf;
            //register Jupiter Switch Control plugin
            plgInf = JupiterSwitchContol.GetPluginInfo();
            plgInf.OwnerModule = this;
            // A rejected registration leaves that plugin out of Plugins but does not stop the
            // remaining registrations.
            if (host.RegisterPlugin(plgInf))
                m_Plugins.Add(plgInf);

            //register Kramer Switch Control plugin
            plgInf = KramerSwitchControl.GetPluginInfo();
            plgInf.OwnerModule = this;
            if (host.RegisterPlugin(plgInf))
                m_Plugins.Add(plgInf);

			//register Quartz Matrix Switcher Control
			plgInf = QuartzMatrixSwitcherControl.GetPluginInfo();
			plgInf.OwnerModule = this;
			if (host.RegisterPlugin(plgInf))
				m_Plugins.Add(plgInf);

            //register ProBel Switcher Control
            plgInf = ProBelSwitchControl.GetPluginInfo();
            plgInf.OwnerModule = this;
            if (host.RegisterPlugin(plgInf))
                m_Plugins.Add(plgInf);

            //register Blackmagic Videohub Matrix Switcher Control
            plgInf = VideohubSwitchControl.GetPluginInfo();
            plgInf.OwnerModule = this;
            if (host.RegisterPlugin(plgInf))
                m_Plugins.Add(plgInf);

            // Returns true even when the host rejected some or all of the plugins.
            return true;
        }

        #endregion
    }
}
