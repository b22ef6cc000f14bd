namespace Engine.Utility.UI
{
    /// <summary>
    /// Provides a user interface to edit serialized settings.
    /// </summary>
    public interface IGenericSettingsUIProvider
    {
        /// <summary>
        /// The host can embed GetSettingsPanel or call ShowExternalWindow, according to these
        /// flags.
        /// </summary>
        bool SupportsInplacePanel { get; }
        bool SupportsExternalWindow { get; }
        string SerializedSettings { get; set; }
        object GetSettingsPanel();
        void ShowExternalWindow(bool asDialog);
    }
}
