namespace Engine.Tools
{
    /// <summary>
    /// Specifies the HDMI color space of a Decklink device.
    /// </summary>
    public enum DecklinkHDMIColorSpace : int
    {
        /// <summary>
        /// Explicit numbers keep stored values stable.
        /// </summary>
        YUV = 0,
        RGB = 1,
    }

    /// <summary>
    /// Specifies how a feature is implemented.
    /// </summary>
    public enum FeatureImplementationMode : int
    {
        /// <summary>
        /// Explicit values: 0 low level, 1 DirectShow, 2 WDM.
        /// </summary>
        LowLevel = 0,
        DirectShow = 1,
        WDM = 2,
    }
}
