using IngestCoreLib;

namespace Engine.Settings
{
    /// <summary>
    /// Generic description of XDCAM compression settings that
    /// could be configured via IMIConfigurable interface
    /// </summary>
    public class MI2XDCAMSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Check whether the min type is IMX
        /// </summary>
        /// <param name="typ">MPEG Video type</param>
        /// <returns>True or false</returns>
        public static bool CheckIsIMX(_MIMPEGTypes typ)
        {
            // Only the three IMX variants listed return true; every other value is false.
            switch (typ)
            {
                case _MIMPEGTypes.MpegType_MPEG_XDCAM_IMX_30: //XDCAM IMX30i
                case _MIMPEGTypes.MpegType_MPEG_XDCAM_IMX_40: //XDCAM IMX40i
                case _MIMPEGTypes.MpegType_MPEG_XDCAM_IMX_50: //XDCAM IMX50i
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Check whether the min type is EX
        /// </summary>
        /// <param name="typ">MPEG Video type</param>
        /// <returns>True or false</returns>
        public static bool CheckIsEX(_MIMPEGTypes typ)
        {
            // Only the three EX variants listed return true.
            switch (typ)
            {
                case _MIMPEGTypes.MpegType_MPEG_XDCAM_EX_1920:
                case _MIMPEGTypes.MpegType_MPEG_XDCAM_EX_1440:
                case _MIMPEGTypes.MpegType_MPEG_XDCAM_EX_1280:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Check whether the min type is HD
        /// </summary>
        /// <param name="typ">MPEG Video type</param>
        /// <returns>True or false</returns>
        public static bool CheckIsHD(_MIMPEGTypes typ)
        {
            // Relies on the enum's numeric values: the range 32 through 40 inclusive counts as HD,
            // so reordering the enum changes the result.
            int typeValue = (int)typ;
            return typeValue >= 32 && typeValue <= 40;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MI2XDCAMSettings()
        {
        }
    }
}
