namespace Engine.Settings
{
    public delegate void SimpleRecordSettingsChangedHandler(MtsSimpleRecordSettings sender);

    /// <summary>
    /// Quick record presets kept in Settings.xml: the profiles offered in the output window's
    /// quick record list.
    /// </summary>
    public class MtsSimpleRecordSettings
    {
        public bool EnableSimpleRecord;
        public MI2EncoderProfileSettings[] Profiles;

        /// <summary>
        /// Raised by RaiseChanged once the settings page has stored new values.
        /// </summary>
        public event SimpleRecordSettingsChangedHandler Changed;

        public MtsSimpleRecordSettings()
        {
            Profiles = new MI2EncoderProfileSettings[0];
        }

        public void RaiseChanged()
        {
            Changed?.Invoke(this);
        }
    }
}
