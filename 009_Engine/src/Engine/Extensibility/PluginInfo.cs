using System;
using System.Collections.Generic;

namespace Engine.Extensibility
{
    /// <summary>
    /// Describes a registered plug-in: who it is, which class makes its instances, how many
    /// instances it allows and which interfaces it serves.
    /// </summary>
    public class PluginInfo
    {
        public string Identity { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// The class the host creates instances of.
        /// </summary>
        public Type PluginType { get; set; }
        public PluginInstanceType InstanceType { get; set; }
        /// <summary>
        /// The interfaces the plug-in serves; the host finds plug-ins by these.
        /// </summary>
        public List<Type> SupportedInterfaces { get; set; } = new List<Type>();
        /// <summary>
        /// The module that registered this plug-in.
        /// </summary>
        public IPluginModule OwnerModule { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
