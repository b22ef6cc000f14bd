/*
 * Names the command codes of the Sony 9-pin protocol as int values, grouped by blank lines. Codes
 * repeat between groups and sometimes within one group, so a number on its own maps to several
 * names. Converting a received value back to CommandTable, through a cast, ToString or
 * Enum.GetName, gives only one of the matching names, and C# does not define which one. Comparing
 * two CommandTable values with == also treats different commands that share a code as equal.
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    #region CommandTable
    /// <summary>
    /// Because members share values, a switch over CommandTable cannot use two same-valued names as
    /// separate case labels; the compiler rejects the duplicate.
    /// </summary>
    public enum CommandTable : int
    {
        LOCAL_DISABLE      = 0x0C,
        /// <summary>
        /// DEVICETYPEREQUEST and DEVICETYPE are both 0x11, the same value as FWDJOG, OUTENTRY and
        /// OUTDATASENSE, so equality checks cannot tell these apart.
        /// </summary>
        DEVICETYPEREQUEST  = 0x11,
        DEVICETYPE         = 0x11,
        LOCAL_ENABLE       = 0x1D,

        /// <summary>
        /// STOP is 0x00, the default of the enum, so an unassigned CommandTable field compares
        /// equal to STOP, and also to TIMER1PRESET and TIMER1DATA, which share that value.
        /// </summary>
        STOP   = 0x00,
        PLAY   = 0x01,
        RECORD = 0x02,

        STANDBYOFF = 0x04,
        STANDBYON  = 0x05,

        EJECT   = 0x0F,
        FORWARD = 0x10,
        FWDJOG  = 0x11,
        FWDVAR  = 0x12,
        FWDSHUTTLE = 0x13,
        REWIND  = 0x20,
        REWINDJOG = 0x21,
        REWINDVAR = 0x22,
        REWINDSHUTTLE = 0x23,

        PREROLL = 0x30,
        CUEUP   = 0x31,
        SYNCPLAY = 0x34,

        PLAYSPEEDFWD = 0x38,
        PLAYSPEEDRWD = 0x39,

        PREVIEW = 0x40,
        REVIEW = 0x41,
        AUTOEDIT = 0x42,
        OUTPOINT = 0x43,

        ANTICLOGTIMERDISABLE = 0x54,
        ANTICLOGTIMERENABLE = 0x55,

        FULLEEOFF = 0x60,
        FULLEEON  = 0x61,

        SELECTEEON = 0x63,
        EDITOFF = 0x64,
        EDITON  = 0x65,

        FREEZEOFF = 0x6A,
        FREEZEON  = 0x6B,

        /// <summary>
        /// This group reuses low values from the transport group: for example, TIMER1PRESET equals
        /// STOP and TIMERCODEPRESET equals STANDBYOFF (0x04).
        /// </summary>
        TIMER1PRESET = 0x00,
        TIMERCODEPRESET = 0x04,
        USERBITPRESET = 0x05,
        TIMER1RESET = 0x08,
        
        INENTRY = 0x10,
        OUTENTRY = 0x11,
        AUDIOINENTRY = 0x12,
        AUDIOOUTENTRY = 0x13,
        INDATAPRESET = 0x14,
        OUTDATAPRESET = 0x15,
        AUDIOINDATAPRESET = 0x16,
        AUDIOOUTDATAPRESET = 0x17,
        INFWDSHIFT  = 0x18,
        INRWDSHIFT = 0x19,
        OUTFWDSHIFT = 0x1A,
        OUTRWDSHIFT = 0x1B,
        AUDIOINFWDSHIT = 0x1C,
        AUDIOINRWDSHIFT = 0x1D,
        AUDIOOUTFWDSHIFT = 0x1E,
        AUDIOOUTRWDSHIFT = 0x1F,
        INFLAGRESET = 0x20,
        OUTFLAGRESET = 0x21,
        AUDIOINFLAGRESET = 0x22,
        AUDIOOUTFLAGRESET = 0x23,
        INRECALL = 0x24,
        OUTRECALL = 0x25,
        AUDIOINRECALL = 0x26,
        AUDIOOUTRECALL = 0x27,
        LOSTLOCKRESET = 0x2D,
        EDITPRESET = 0x30,
        PREROLLTIMEPRESET  = 0x31,
        TAPEAUTOSELECT = 0x32,
        SERVOREFSELECT = 0x33,
        HEADSELECT = 0x34,
        COLORFRAMESELECT = 0x35,
        TIMERMODESELECT = 0x36,
        INPUTCHECK = 0x37,
        EDITFIELDSELECT = 0x3A,
        FREEZEMODESELECT = 0x3B,
        /// <summary>
        /// LTCGENERATORMODESELECT is listed out of numeric order and shares 0x61 with FULLEEON.
        /// </summary>
        LTCGENERATORMODESELECT = 0x61,
        RECORDINHIBIT = 0x3E,

        AUTOMODEOFF = 0x40,
        AUTOMODEON  = 0x41,

        SPOTERASEOFF = 0x42,
        SPOTERASEON  = 0x43,

        AUDIOSPLITOFF = 0x44,
        AUDIOSPLITON  = 0x45,

        /// <summary>
        /// RECORDLTCSELECT shares 0x63 with SELECTEEON.
        /// </summary>
        RECORDLTCSELECT = 0x63,

        OUTPUTHPHASE = 0x98,
        OUTPUTVIDEOPHASE = 0x9B,
        AUDIOINPUTLEVEL = 0xA0,
        AUDIOOUTPUTLEVEL = 0xA1,
        AUDIOADVLEVEL = 0xA2,
        AUDIOOUTPUTPHASE = 0xA8,
        AUDIOADVOUTPHASE = 0xA9,
        CROSSFADETIMEPRESET = 0xAA,
        LOCALKEYMAP = 0xB8,

        STILLOFFTIME = 0xF8,
        STBYOFFTIME  = 0xFA,

        TCGENSENSE = 0x0A,
        GENUSERBITSDATA = 0x09,

        /// <summary>
        /// Time data names reuse earlier codes: LTCTIMEDATA equals TIMERCODEPRESET (0x04), and
        /// CURRENTTIMESENSE equals LOCAL_DISABLE (0x0C).
        /// </summary>
        TIMER1DATA = 0x00,
        TIMER2DATA = 0x01,
        LTCTIMEDATA = 0x04,
        USERBITSLTCDATA = 0x05,
        CURRENTTIMESENSE = 0x0C,
        VITCTIMEDATA = 0x06,
        USERBITSVITCDATA = 0x07,
        CORRECTEDLTCTIMEDATA = 0x14,
        HOLDUSERBITSLTCDATA = 0x15,
        HOLDVITCTIMEDATA = 0x16,
        HOLDUSERBITSVITCDATA = 0x17,

        /// <summary>
        /// Sense and data names come in same-valued pairs; INDATASENSE and INDATA are both 0x10,
        /// and OUTDATASSENSE and OUTDATASENSE are two spellings of 0x11.
        /// </summary>
        INDATASENSE = 0x10,
        INDATA = 0x10,
        OUTDATASSENSE = 0x11,
        OUTDATASENSE = 0x11,
        AUDIOINDATASENSE = 0x12,
        AUDIOINDATA = 0x12,
        AUDIOOUTDATASENSE = 0x13,
        AUDIOOUTDATA = 0x13,

        /// <summary>
        /// Each sense name below is followed by its data name with the same value; for example,
        /// STATUSSENSE and STATUSDATA are both 0x20.
        /// </summary>
        STATUSSENSE = 0x20,
        STATUSDATA = 0x20,
        EXTENDEDVTRSTATUS = 0x21,
        EXTENDEDSTATUSDATA = 0x21,
        SIGNALCONTROLSENSE = 0x23,
        SIGNALCONTROLDATA = 0x23,
        LOCALKEYMAPSENSE = 0x28,
        LOCALKEYMAPDATA = 0x28,
        HEADMETERSENSE = 0x2A,
        HEADERMETERDATA = 0x2A,
        REMAININGTIMESENSE = 0x2B,
        REMAININGTIMEDATA = 0x2B,
        CMDSPEEDSENSE = 0x2E,
        CMDSPEEDDATA = 0x2E,
        EDITPRESETSENSE = 0x30,
        EDITPRESETSTATUS = 0x30,
        PREROLLTIMESENSE = 0x31,
        PREROLLTIMEDATA = 0x31,
        TIMERMODESENSE = 0x36,
        TIMERMODESTATUSDATA = 0x36,
        RECORDINHIBITSENSE = 0x3E,
        RECORDINHIBITSTATUS = 0x3E,
        DAINPEMPHSENSE = 0x52,
        INPUTEMPHASISDATA = 0x52,
        DAPBEMPHSENSE = 0x53,
        PLAYBACKEMPHASISDATA = 0x53,
        DASAMPREQSENSE = 0x58,
        DASAMPLINGFREQUENCYDATA = 0x58,
        /// <summary>
        /// 0xAA is also the value of CROSSFADETIMEPRESET, so all three cross-fade names are equal.
        /// </summary>
        CROSSFADETIMESENSE = 0xAA,
        CROSSFADETIMEDATA = 0xAA
    }
    #endregion
}
