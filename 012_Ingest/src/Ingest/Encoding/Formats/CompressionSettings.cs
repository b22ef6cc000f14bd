/*
 * Holds only string constants and no logic: three group names, six property names, and ten values
 * of the MI2_MUX_TYPE property. Because they are const, code built against them takes the values
 * in at compile time, so changing one needs that code rebuilt.
 */
namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// Names of the property groups and properties of a configurable compression plugin, and the
    /// values its mux type property takes.
    /// </summary>
    public static class CompressionSettings
    {
        /// <summary>
        /// Unlike the other two group names, this value differs from its constant's name.
        /// </summary>
        public const string MPEGVideoGroupName = "MI2_VIDEO_GROUP";
        public const string MI2_CONTAINER_MUX_GROUP = "MI2_CONTAINER_MUX_GROUP";
        public const string MI2_CONTAINER_ExtOption_GROUP = "MI2_CONTAINER_ExtOption_GROUP";

        public const string MI2_VIDEO_WIDTH = "MI2_VIDEO_WIDTH";
        public const string MI2_VIDEO_HEIGHT = "MI2_VIDEO_HEIGHT";
        public const string MI2_FRAME_RATE = "MI2_FRAME_RATE";
        public const string MI2_MPEG_TYPE = "MI2_MPEG_TYPE";
        public const string MI2_MULTIPASS = "MI2_MULTIPASS";
        public const string MI2_MUX_TYPE = "MI2_MUX_TYPE";

        /// <summary>
        /// MPEG-2 TS, QuickTime and AVI each have a plain and a variant value; MXF has three
        /// values.
        /// </summary>
        public const string MPEGTSMuxValue = "MPEG-2 TS";
        public const string MPEGTS_HDV_MuxValue = "MPEG-2 TS (HDV)";
        public const string MaterialExchangeMuxValue = "MXF OP1a";
        public const string MaterialExchangeMuxValueEx = "MXF OP-Atom";
        public const string MXFESMuxValue = "MXF ES";
        public const string MP4MuxValue = "MP4";
        public const string QTMuxValue = "QuickTime";
        public const string QTMuxValueEx = "QuickTime (Avid)";
        public const string UncompressedMuxValue = "AVI";
        public const string UncompressedMuxValue_10Bit = "AVI 10 Bit";
    }
}
