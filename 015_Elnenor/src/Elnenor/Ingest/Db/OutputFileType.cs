/*
 * Kinds of output file, from general media roles to P2-specific MXF, MP4, SMIL and TMX variants.
 */
namespace Elnenor.Ingest.Db
{
    public enum OutputFileType
    {
        /// <summary>
        /// NotSet is the first member, so it has value 0 and is the default of an unassigned field.
        /// </summary>
        NotSet,
        Video,
        Audio,
        VideoAudio,
        Referance,
        Metadata,
        Index,
        Key,
        Hash,
        Thumbnail,
        Info,
        Proxy,
        Voice,
        Snapshot,
        Temp,
        None,
        UNKNOWN,
        AAF,
        PACC,
        OUTPUT_FILE,
        P2MainMXF,
        P2AudioMXF,
        P2EditTMX,
        P2EssenceSMIL,
        P2ProxyMP4,
        P2SubMXF
    }
}
