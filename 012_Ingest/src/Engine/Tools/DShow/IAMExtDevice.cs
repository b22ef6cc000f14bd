using System;

namespace Engine.Tools.DShow
{
    /// <summary>
    /// The values are COM capability codes. The enum also holds the values those queries hand back:
    /// device types, seek results and power modes. A member with no explicit value counts up from
    /// the one before, so inserting a member shifts every code after it.
    /// </summary>
    public enum ExtDeviceCaps
    {
        None = 0,
        /// <summary>
        /// CanRecord is 0x1001, and the next six count on to DeviceType at 0x1007.
        /// </summary>
        CanRecord = 0x1001,         // device can record
        CanRecordStrobe,            // device can stop but with strobe control
        HasAudio,                   // device has audio control
        HasVideo,                   // device has video control
        UsesFiles,                  // device is a file orientated device
        CanSave,                    // data from the device can be saved to a local file system
        DeviceType,                 // the external device type (DeviceTypeXXXX)
        // External Device Types
        VCR = 0x1008,                 // device is a video cassette recorder
        /// <summary>
        /// VCR is 0x1008, so LaserDisk through Joystick run from 0x1009 to 0x1016. These are device
        /// types, not capability queries.
        /// </summary>
        LaserDisk,                  // device is a Laser Disk player
        ATR,                        // device is a Audio tape recorder
        DDR,                        // device is a Digital disk recorder (can read and/or write)
        Router,                     // device is a patch bay
        Keyer,                      // device is a Video keyer
        MixerVideo,                 // device is a Video mixer
        DVE,                        // device is a Digital Video Effects
        WipeGen,                    // device is a Video WipeGenerator	
        MixerAudio,                 // device is a Audio mixer
        CG,                         // device is a Character generator
        TBC,                        // device is a timebase corrector
        TCG,                        // device is a timecode generator
        GPI,
        Joystick,
        Keyboard = 0x1017,          // device is a keyboard controller
        /// <summary>
        /// The explicit 0x1018 restarts the count after Keyboard, so TimeCodeRead through SeekType
        /// run from 0x1019 to 0x102E.
        /// </summary>
        ExternalDeviceID = 0x1018,    // External Device ID (read only, null terminated, 30 bytes max)
        TimeCodeRead,
        TimeCodeWrite,
        CtlTrkRead,                 // device  provides CTL signal 		
        IndexRead,                  // device has a time index register to read/write
        PreRoll,                    // device requires some preroll
        PostRoll,                   // device requires some post roll
        /// <summary>
        /// Counted in tenths of a frame, so 5 means half a frame and 10 means one whole frame.
        /// </summary>
        SyncAccuracy,               // value in 10th frames to cue to/sync accuracy
        Precise,
        Frame,                      // device has frame accurate seek functionality
        Rough,
        /// <summary>
        /// NormalRate through Rate30 take 0x1023 to 0x1027.
        /// </summary>
        NormalRate,                 // device can accurately play a normal rate
        Rate24,                     // device can accurately play 24 fps rate
        Rate25,                     // device can accurately play 25 fps rate
        Rate2997,                   // device can accurately play 29.97 fps
        Rate30,                     // device can accurately play 30 fps rate
        CanPreview,                 // has a decompressed output port
        CanMonitorSources,          // has ability to monitor all sources
        CanTest,                    // has a test mode command
        /// <summary>
        /// VideoInputs and AudioInputs report counts, not yes/no flags.
        /// </summary>
        VideoInputs,                // number of video inputs this device supports
        AudioInputs,                // number of audio inputs this device supports
        NeedsCalibrating,           // call calibrate to speed up seeks			
        SeekType,                   // see CAP_SEEK_TYPE_XXXX
        /// <summary>
        /// The pinned 0x102F equals what counting from SeekType gives, so Perfect keeps its code
        /// even if members above change.
        /// </summary>
        Perfect = 0x102F,
        Fast,
        Slow,
        /// <summary>
        /// On, Off and Standby are 0x1032 to 0x1034. IAMExtDevice.put_DevicePower and
        /// get_DevicePower exchange members of this enum.
        /// </summary>
        On,                         // device is on
        Off,                        // device is off
        Standby,                    // device is in standby mode
        /// <summary>
        /// All skips 0x1035 and 0x1036, which ExtTransportEdit uses for Active and Inactive. Test
        /// follows at 0x1038.
        /// </summary>
        All = 0x1037,               // is used to force all bits on in power caps
        Test,                       // test mode
        /// <summary>
        /// These four device types and CapabilityUnknown each carry an explicit value, so their
        /// order here does not affect their codes.
        /// </summary>
        DeviceTypeCamera = 0x1384,    // A camera type of external device
        DeviceTypeTuner = 0x1385,     // A tuner type of external device
        DeviceTypeDvhs = 0x1386,      // A DVHS type of external device
        DeviceTypeUnknown = 0x1387,   // An unknown type of external device
        CapabilityUnknown = 0x138E,   // External device capability is unknown
    }

    /// <summary>
    /// Min aliases Sim (1) and Max aliases Usb (9), so an inclusive Min..Max check covers every
    /// port. Com1 is 2 because Sim holds 1. ToString on an aliased value may give either name, so
    /// compare by value.
    /// </summary>
    public enum ExtDevicePort
    {
        Min = 0x1,
        Sim = 0x1,  // Uses Simulation device instead of real device
        Com1,       // COM1
        Com2,       // COM2
        Com3,       // COM3
        Com4,       // COM4
        Diaq,
        Arti,
        FireWire1394,  // Device ID with the IEEE 1394 domain
        Usb,           // USB connection to the device
        Max = 0x9,
    }

    /// <summary>
    /// Audio1 through Audio24 fill the low 24 bits, which is 0x00FFFFFF with all set. AudioAll is a
    /// separate bit, 0x10000000, so OR-ing every track never equals AudioAll. HasFlag(AudioAll)
    /// tells nothing about any single track.
    /// </summary>
    [Flags]
    public enum ExtTransportAudio
    {
        /// <summary>
        /// HasFlag(None) is always true, so test for None with == instead.
        /// </summary>
        None = 0,
        AudioAll = 0x10000000,
        Audio1 = 0x00000001,       // Tape Audio 1;  File Audio LEFT; DDR Audio 1
        Audio2 = 0x00000002,       // Tape Audio 2;  File Audio RIGHT; DDR Audio 2
        Audio3 = 0x00000004,       // Tape Audio 3;  File Audio 3; DDR Audio 3
        Audio4 = 0x00000008,       // Tape Audio 4;  File audio 4; DDR Audio 4
        Audio5 = 0x00000010,       // Tape Audio 5;  DDR Audio 5
        Audio6 = 0x00000020,   // Tape Audio 6;  DDR Audio 6
        Audio7 = 0x00000040,
        Audio8 = 0x00000080,
        Audio9 = 0x00000100,
        Audio10 = 0x00000200,
        Audio11 = 0x00000400,
        Audio12 = 0x00000800,
        Audio13 = 0x00001000,
        Audio14 = 0x00002000,
        Audio15 = 0x00004000,
        Audio16 = 0x00008000,
        Audio17 = 0x00010000,
        Audio18 = 0x00020000,
        Audio19 = 0x00040000,
        Audio20 = 0x00080000,
        Audio21 = 0x00100000,
        Audio22 = 0x00200000,
        Audio23 = 0x00400000,
        Audio24 = 0x00800000,
        /// <summary>
        /// Video is its own bit and can be combined with tracks: Audio1 | Audio2 | Video is
        /// 0x02000003.
        /// </summary>
        Video = 0x02000000,
    }

    /// <summary>
    /// The codes are not contiguous, and the source order differs from numeric order.
    /// FwdVariableMax counts to 0x106D, RevVariableMax picks up at 0x106E, and the Min, shuttle and
    /// later codes sit in the 0x132x range.
    /// </summary>
    public enum ExtTransportCaps
    {
        None = 0,
        CanEject = 0x1064,            // device has a eject/unload feature
        CanBumpPlay,                  // has special bump play mode
        CanPlayBackwards,             // can play in reverse @1x speed
        CanSetEE,                     // can put device in external feed through
        CanSetPB,                     // device can be put in Playback mode 
        CanDelayVideoIn,              // device can delay the timing of the incomming video signal 
        CanDelayVideoOut,             // device can delay the timing of the outgoing video signal
        CanDelayAudioIn,              // device can delay the timing of the incomming audio signal
        CanDelayAudioOut,             // device can delay the timing of the outgoing audio signal
        FwdVariableMax,               // maximum variable forward play rate (multiply by 1000)
        FwdVariableMin = 0x1320,        // minimum variable forward play rate (multiply by 1000)
        RevVariableMax = 0x106E,        // maximum variable reverse play rate (multiply by 1000)
        RevVariableMin = 0x1321,        // minimum variable reverse play rate (multiply by 1000)
        FwdShuttleMax = 0x1322,         // maximum fwd shuttle rate (multiply by 1000)
        FwdShuttleMin = 0x1323,         // minimum fwd shuttle rate (multiply by 1000)
        RevShuttleMax = 0x1324,         // maximum reverse shuttle rate (multiply by 1000)
        RevShuttleMin = 0x1325,         // minimum reverse shuttle rate (multiply by 1000)
        /// <summary>
        /// NumAudioTracks at 0x106F starts a run that ends with HasClock at 0x107B. Inserting a
        /// member inside the run moves every code after it.
        /// </summary>
        NumAudioTracks = 0x106F,        // Number Audio Tracks
        LTCTrack,                     // device has LTC audio track
        NeedsTBC,                     // device requires an external TBC
        NeedsCueing,                  // call cue before play
        CanInsert,                    // device can insert a selection
        CanAssemble,                  // device can assemble a selection
        FieldStep,                    // device can single field step fwd/rev
        /// <summary>
        /// In 100 ns units, so a value of 10000 means one millisecond per increment.
        /// </summary>
        ClockIncRate,                 // rate that the clock increments in 100 ns units
        CanDetechLength,              // can detect and report the time of each spanned media
        CanFreeze,                    // supports freeze frame
        HasTuner,                     // has a channel tuner
        HasTimer,                     // has programmable timer
        HasClock,                     // has a clock
        MultipleEdits = 0x1326,         // is capable of both assemble and insert based edits
        IsMaster = 0x1327,              // is capable of supplying synchronization to other devices
        HasDT = 0x132E,                 // supports direct transport link
    }

    /// <summary>
    /// This enum holds both edit property IDs and their values. GetEditProperty takes one as Param,
    /// SetEditPropertySet takes one as State, and IAMExtDevice.Calibrate takes one as Mode.
    /// </summary>
    public enum ExtTransportEdit
    {
        Invalid = 0x128C,             // Edit ID is invalid
        Executing = 0x128D,           // Edit is currently executing
        /// <summary>
        /// Active and Inactive take 0x1035 and 0x1036, the gap in ExtDeviceCaps between Standby and
        /// All.
        /// </summary>
        Active = 0x1035,              // An Edit is active
        Inactive = 0x1036,            // There are no Active Edits
        Register = 0x128E,            // Register an edit for cueing
        Delete = 0x128F,              // Delete previously registered edit
        Hevent = 0x1290,              // Event handle associate with edit
        Test = 0x1291,                // Test a previously prepared edit
        Immediate = 0x1292,           // Execute this edit now
        /// <summary>
        /// Mode counts to 0x1293 from Immediate, and ModeAssemble is pinned at 0x1294 right after
        /// it.
        /// </summary>
        Mode,                         // Select edit mode
        ModeAssemble = 0x1294,        // Assemble Edit
        ModeInsert = 0x1295,          // Insert Edit
        ModeCrashRecord = 0x1296,     // Crash Record Edit
        ModeBookmarkTime = 0x1297,    // Use a specified bookmark
        ModeBookmarkChapter = 0x1298, // Use a specified chapter
        Master = 0x129A,
        /// <summary>
        /// Track through RecOutPoint run from 0x129B to 0x129F.
        /// </summary>
        Track = 0x129B,               // Audio track for playback or record
        SourceInPoint,                // Edit source in in marker
        SourceOutPoint,               // Edit source out point
        RecInPoint,                   // Edit record in point
        RecOutPoint,                  // Edit record out point
        RehearseMode = 0x12A0,
        BVB,
        VBV,
        VVV,
        Perform = 0x12A4,
        Abort = 0x12A5,               // Abort an edit in progress
        TimeOut = 0x12A6,
        /// <summary>
        /// Seek through SeekBookmark run from 0x12A7 to 0x12AD, and Offset is pinned at the next
        /// code, 0x12AE.
        /// </summary>
        Seek = 0x12A7,
        SeekMode,
        SeekEditIn,                   // Seek to a previously registered edit in point
        SeekEditOut,                  // Seek to a previously registered edit out point
        SeekPreRoll,
        SeekPreRollCt,
        SeekBookmark,
        Offset = 0x12AE,
        PreRead = 0x132F,
    }

    /// <summary>
    /// Passed to put_MediaState and read back by get_MediaState. SpinUp is 0x1082, SpinDown 0x1083
    /// and Unload 0x1084.
    /// </summary>
    public enum ExtTransportMediaStates
    {
        None = 0,
        SpinUp = 0x1082,
        SpinDown,
        Unload,
    }

    /// <summary>
    /// Exchanged through put_Mode and get_Mode, which marshal these codes as a 4-byte int.
    /// </summary>
    public enum ExtTransportModes
    {
        None = 0,
        Play = 0x10C8,
        Stop,
        Freeze,
        Thaw,
        FF,
        Rew,
        Record,
        RecordStrobe,
        RecordFreeze = 0x1328,
        /// <summary>
        /// Step needs its explicit 0x10D0. Counting on from RecordFreeze (0x1328) would give
        /// 0x1329, which is StepRew's value.
        /// </summary>
        Step = 0x10D0,
        /// <summary>
        /// StepFwd aliases Step, so 0x10D0 read from get_Mode may print as either name. Compare by
        /// value.
        /// </summary>
        StepFwd = Step,                 // advance one frame 
        StepRew = 0x1329,               // rewind one frame
        /// <summary>
        /// Shuttle, EditCue, VarSpeed and Perform run from 0x10D1 to 0x10D4.
        /// </summary>
        Shuttle = 0x10D1,
        EditCue,
        VarSpeed,
        Perform,
        LinkOn = 0x1118,
        LinkOff = 0x1119,
        NotifyEnable = 0x132A,          // enables transport state change notification
        NotifyDisable = 0x132B,         // shuts off transport state change notification
        ShotSearch = 0x132C,
        /// <summary>
        /// PlayFastestFwd through RevPlay are pinned and contiguous, 0x13A5 to 0x13AB.
        /// </summary>
        PlayFastestFwd = 0x13A5,
        PlaySlowestFwd = 0x13A6,
        PlayFastestRev = 0x13A7,
        PlaySlowestRev = 0x13A8,
        Wind = 0x13A9,
        RewFastest = 0x13AA,    // play fastest rev with tc
        RevPlay = 0x13AB,
    }

    /// <summary>
    /// These are the items queried through IAMExtTransport.GetStatus. The int returned is read
    /// according to the item asked for.
    /// </summary>
    public enum ExtTransportStatus
    {
        None = 0,
        Mode = 0x11F4,            // External Transport Mode (ExtTransportModes)
        Error,                  // External Transport Error (1: error state handled by state hevent)
        Local,                  // Local Device Control (1: enabled via external equipment)
        RecordInhibit,          // Record Inhibit
        ServoLock,              // Servo Locked (for devices without servo math)
        MediaPresent,           // see CAP_MEDIA_XXXXX MediaLength etc are only valid if media is present
        MediaLength,            // in TIME_FORMAT_XXXX
        MediaSize,              // in TIME_FORMAT_FRAMES
        MediaTrackCount,        // count of 16 bit fields
        MediaTrackLength,       // count of 16 bit fields
        MediaSide,              // 0 for side A
        MediaType,              // see MEDIA_TYPE_XXXXXX
        /// <summary>
        /// MediaVhs through MediaDdr count on from Mode, 0x1200 to 0x120D.
        /// </summary>
        MediaVhs,               // MEDIA_TYPE_VHS	
        MediaSvhs,              // MEDIA_TYPE_SVHS	
        MediaHi8,               // MEDIA_TYPE_Hi8	
        MediaUmatic,            // MEDIA_TYPE_UMATIC	
        MediaDvc,               // MEDIA_TYPE_DVC
        Media1Inch,             // MEDIA_TYPE_1Inch	
        MediaD1,                // MEDIA_TYPE_D1		
        MediaD2,                // MEDIA_TYPE_D2		
        MediaD3,                // MEDIA_TYPE_D3		
        MediaD5,                // MEDIA_TYPE_D5		
        MediaDBeta,             // MEDIA_TYPE_DBeta	
        MediaBeta,              // MEDIA_TYPE_Beta	
        Media8mm,               // MEDIA_TYPE_8mm		
        MediaDdr,               // MEDIA_TYPE_DDR
        /// <summary>
        /// MediaSx jumps to 0x132D, so MediaOther must be pinned to 0x120E to resume the run.
        /// MediaClv through MediaNeo then follow as 0x120F to 0x1213.
        /// </summary>
        MediaSx = 0x132D,       // MEDIA_TYPE_SX
        MediaOther = 0x120E,    // MEADIA_TYPE_OTHER
        MediaClv,               // media spins CLV 
        MediaCav,               // media spins CAV
        MediaPosition,          // media playback position in HMSF (0x04030201 == 04:03:02:01)
        LinkMode,               // device is in link mode XXXX
        MediaNeo,               // MEDIA_TYPE_NEO
        MediaVhsc = 0x139D,     // MEDIA_TYPE_VHSC
        MediaUnknown,           // MEDIA_TYPE_UNKNOWN
        MediaNotPresent,        // MEDIA_TYPE_NOTPRESENT
        /// <summary>
        /// The codes from here on sit out of numeric order. ControlHeventGet through
        /// NotifyHeventRelease are 0x13A0 to 0x13A3, ModeChangeNotify is 0x13A4, and this removed
        /// pair is 0x13C0 and 0x13C1.
        /// </summary>
        DevRemovedHeventGet = 0x13C0, // device has been removed from the bus 
        DevRemovedHeventRelease,  // when device is returned
        ModeChangeNotify = 0x13A4,    // notification that the device mode has changed

        /// <summary>
        /// Each Get item has a matching Release item one code higher.
        /// </summary>
        ControlHeventGet = 0x13A0,    // get event handle for edit control complete 
        ControlHeventRelease,         // when returned, recording mode can continue
        NotifyHeventGet,              // when the device changes mode, this will be signalled
        NotifyHeventRelease,          // when done with event

    }

}
