using System;

namespace Engine.Formats
{
    /// <summary>
    /// Values follow declaration order from 0, so inserting a member shifts every later number.
    /// </summary>
    public enum InfoOptions
    {
        /// <summary>Show this information in parameters</summary>
        ShowInInform,
        /// <summary>Inform with possible value (example: "NTFS, FAT32, Reiser...") (could not exist if obvious)</summary>
        Support,
        /// <summary>Show this information in info parameters (example: ShowInInform)</summary>
        ShowInSupported,
        /// <summary>0=String, 1=Integer, 2=Float, 3=Position</summary>
        TypeOfValue
    }
    /// <summary>
    /// Positional values start at 0, with Name = 0 and HowTo = 7. Keep the order when the values
    /// are passed out as numbers.
    /// </summary>
    public enum InfoKind
    {
        /// <summary>Last Parameter I</summary>
        Name,
        /// <summary>Last Parameter II</summary>
        Text,
        /// <summary>Last Parameter III</summary>
        Measure,
        /// <summary>eg " ; "</summary>
        Options,
        /// <summary>Theorical parameter name (example: "Codec/Family", "Codec", "Encoded_Application"...) (could not exist)</summary>
        NameText,
        /// <summary>Measure (example: "yottaflop/fortnight") (could not exist)</summary>
        MeasureText,
        /// <summary>Technical information about this parameter (example: "Codec or codec family") (could not exist)</summary>
        Info,
        /// <summary>Technical information about how to have this information (example: "from Encoded_Library_Name and Encoded_Application") (could not exist)</summary>
        HowTo
    }
    /// <summary>
    /// General = 0 through Image = 5. Values follow position, so new kinds must be appended.
    /// </summary>
    public enum StreamKind
    {
        /// <summary>General stream type.One of :Audio, Video, Text, Chapters, Image, Menu, Other</summary>
        General,
        /// <summary>Video stream type.One of :Audio, Video, Text, Chapters, Image, Menu, Other</summary>
        Video,
        /// <summary>Audio stream type.One of :Audio, Video, Text, Chapters, Image, Menu, Other</summary>
        Audio,
        /// <summary>Text stream type.One of :Audio, Video, Text, Chapters, Image, Menu, Other</summary>
        Text,
        /// <summary>Chapters stream type.One of :Audio, Video, Text, Chapters, Image, Menu, Other</summary>
        Chapters,
        /// <summary>Image stream type.One of :Audio, Video, Text, Chapters, Image, Menu, Other</summary>
        Image
    }
    /// <summary>
    /// Powers of two, so options can be combined with bitwise OR.
    /// </summary>
    public enum InfoFileOptions
    {
        FileOption_Nothing = 0x00,                  //Nothing
        FileOption_NoRecursive = 0x01,              //Do not use recursivity (use only for a directory)
        FileOption_CloseAll = 0x02,                 //Close all opened files before (default behaviour)
        /// <summary>
        /// Highest flag value. FileOption_Nothing (0) means no option is set.
        /// </summary>
        FileOption_Max = 0x04
    };
}
