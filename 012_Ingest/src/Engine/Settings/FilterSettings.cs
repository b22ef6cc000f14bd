using System.Collections.Generic;

namespace Engine.Settings
{
    /// <summary>
    /// The video filters of a profile.
    /// </summary>
    public class FilterSettings
    {
        public List<IFilterSetting> SettingsList;

        public FilterSettings()
        {
            SettingsList = new List<IFilterSetting>();
        }

        /// <summary>
        /// Deep copy of _master's filters.
        /// </summary>
        public FilterSettings(FilterSettings _master)
            : this()
        {
            if (_master == null)
                return;
            foreach (IFilterSetting setting in _master.SettingsList)
            {
                SettingsList.Add(setting.CopyTo(null));
            }
        }

        /// <summary>
        /// The first filter of the given type, or null.
        /// </summary>
        public IFilterSetting GetFilter(string type)
        {
            return SettingsList.Find(s => s.Type == type);
        }
    }
}
