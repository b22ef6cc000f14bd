namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// Tag values the format helpers write under <see cref="Keyword.PLUGIN"/> and
    /// <see cref="Keyword.GENERIC"/>.
    /// </summary>
    public static class Value
    {
        public const string MXF = "MXF";
        public const string QUICKTIME = "QUICKTIME";
        public const string MPEG4 = "MPEG4";
        public const string TRANSPORT_STREAM = "TRANSPORT_STREAM";
        public const string Encrypted_MPEG4 = "Encrypted_MPEG4";
        public const string Encrypted_TRANSPORT_STREAM = "Encrypted_TRANSPORT_STREAM";
        public const string MPV_ELEMENTARY = "MPV_ELEMENTARY";
        public const string MAIN_CONCEPT_QT = "MAIN_CONCEPT_QT";
        public const string TRUE = "True";
    }
}
