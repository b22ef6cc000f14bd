namespace Engine.Settings
{
    /// <summary>
    /// Names of the engine's video filters, as profiles store them in IFilterSetting.Type.
    /// </summary>
    public static class TrackerConstants
    {
        public const string FILTER_TYPE_OVERLAY = "VideoOverlay0.0";
    }
}
