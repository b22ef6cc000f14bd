namespace MBS.XFCA
{
    /// <summary>
    /// Names the format helpers compare against: the muxer types the encoder's container settings
    /// report, and the folder names of a P2 card layout (CONTENTS\CLIP, CONTENTS\AUDIO, ...).
    /// </summary>
    public static class ExConstants
    {
        public static class MuxerTypes
        {
            public const string MOV = "MOV";
            public const string MXF = "MXF";
            public const string ES = "ES";
            public const string P2 = "P2";
            public const string XF = "XF";
            public const string Jpeg2000 = "JPEG2000";
        }

        public static class P2FileNames
        {
            public const string Contents = "CONTENTS";
            public const string Clip = "CLIP";
            public const string Audio = "AUDIO";
            public const string Edit = "EDIT";
            public const string Essence = "ESSENCE";
            public const string Proxy = "PROXY";
            public const string Sub = "SUB";
        }
    }
}
