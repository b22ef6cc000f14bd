using System.Collections.Generic;

namespace Engine.Extensibility.Switchers
{
    /// <summary>
    /// Define plugin interface for specific switcher device.
    /// </summary>
    public interface ISwitcherPlugin
    {
        /// <summary>
        /// Returns a list of devic operation presets (cammands for specific device).
        /// </summary>
        IList<DevicePreset> GetPresets();
        /// <summary>
        /// Process the operation that the specified operation represents.
        /// </summary>
        PluginOperationResult RunOperation(SwitcherOperation op);
    }
}
