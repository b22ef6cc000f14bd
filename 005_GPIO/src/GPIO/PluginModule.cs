/*
 * Module entry point that registers this assembly's two plugins with the host and exposes the
 * accepted ones as a read-only list. Initialize must run first, because until then Plugins and
 * PluginHost are null. After registering the encoder controller, it fetches that instance from the
 * host and calls Initialize, which loads settings and starts handling device and encoder events.
 */
using Engine.Extensibility;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GPIO
{
    public class PluginModule : IPluginModule
    {
        #region Fields

        private IPluginHost m_Host;
        private List<PluginInfo> m_Plugins;
        private ReadOnlyCollection<PluginInfo> m_roPlugins;

        #endregion

        #region Properties

        /// <summary>
        /// Set by the constructor, so it refers to the last module constructed.
        /// </summary>
        static PluginModule m_Instance;
        internal static PluginModule Instance
        {
            get { return m_Instance; }
        }

        #endregion

        #region IPluginModule Members
        public string Name
        {
            get { return "GPIO"; }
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
        public PluginModule()
        {
            m_Instance = this;
        }
        public bool Initialize(IPluginHost host)
        {
            m_Host = host;
            m_Plugins = new List<PluginInfo>(2);
            // The read-only wrapper is a view over m_Plugins, so plugins added below appear in
            // Plugins.
            m_roPlugins = m_Plugins.AsReadOnly();

            var pinfo = Adlink.AdlinkGPIOPlugin.GetPluginInfo();
            pinfo.OwnerModule = this;
            if (host.RegisterPlugin(pinfo))
            {
                m_Plugins.Add(pinfo);
            }

            pinfo = ObmenoGPIOEncoderController.GetPluginInfo();
            pinfo.OwnerModule = this;
            if (host.RegisterPlugin(pinfo))
            {
                m_Plugins.Add(pinfo);
            }

            ((ObmenoGPIOEncoderController)host.GetPluginInstance(pinfo.Identity)).Initialize();

            return true;
        }
        #endregion
    }
}
