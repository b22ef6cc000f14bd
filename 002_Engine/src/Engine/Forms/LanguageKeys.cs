namespace Engine.Forms
{
    /// <summary>
    /// Groups and keys the application settings pages look their texts up by; a key doubles as
    /// the designer text and as the page's name.
    /// </summary>
    public static class LanguageConstants
    {
        public const string APPLICATION_SETTINGS = "ApplicationSettings";
        public const string GENERAL_TITLE = "General";
        public const string PLAYBACK = "Playback";
        public const string SHELLPLAY = "ShellPlay";
        public const string MEDIA_PLAYER_CLASSIC = "MediaPlayerClassic";
        public const string CHOOSE = "Choose";
        public const string BROWSE = "Browse";
    }

    /// <summary>
    /// Texts of the schedule-item editor: the default item names ({0} is the item's number) and
    /// the PluginInfo members its plug-in lists show and select by.
    /// </summary>
    public static class MI2SchedulerStrings
    {
        public const string SCHEDULEITEM_DEFAULTNAME = "Schedule item {0}";
        public const string SCHEDULEITEM_LEADINGDEFAULTNAME = "Leading schedule item {0}";
        public const string NAME = "Name";
        public const string GUID = "Identity";
    }

    /// <summary>
    /// Language groups and keys of the preset dialog.
    /// </summary>
    public static class Const
    {
        public const string Buttons = "Buttons";
        public const string Forms = "Forms";
        public const string Messages = "Messages";
        public const string ConfirmCustomPresetRemove = "ConfirmCustomPresetRemove";

        public static class MI2EncoderAddPreset
        {
            public const string Name = "MI2EncoderAddPreset";
            public const string Custom = "Custom";
            public const string OnlySupportedPreset = "OnlySupportedPreset";
            public const string IgnoreAvcAudioPreset = "IgnoreAvcAudioPreset";
        }
    }

    /// <summary>
    /// Language group of the compression settings windows.
    /// </summary>
    public static class StringStore
    {
        public const string IngestScope = "Ingest";
    }

    /// <summary>
    /// Language groups named after the windows that use them.
    /// </summary>
    public static class LanguageStructure
    {
        public const string FrmEncoderPreviewSettings = "FrmEncoderPreviewSettings";
    }

    /// <summary>
    /// Whether the encoder source window creates a new encoder or edits one.
    /// </summary>
    public enum FormMode
    {
        Create,
        Edit
    }
}

namespace Engine.Forms.Settings
{
    /// <summary>
    /// Language group of the hotkey page's command groups and menu commands.
    /// </summary>
    public static class Language
    {
        public const string STR_Group = "Hotkeys";
    }
}

namespace Engine.Forms
{
    /// <summary>
    /// Fixed names the preset dialog shows as they are.
    /// </summary>
    public static class HardCoded
    {
        public static class Strings
        {
            /// <summary>The preset category of IMX OP1a proxies.</summary>
            public const string IMXOP1AProxy = "IMX OP1A Proxy";
        }
    }
}
