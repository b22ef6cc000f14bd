using System;

namespace Engine.Tools.DShow
{
    /// <summary>
    /// IDs for the basic, video and audio parameter calls on IAMExtTransport. Implicit members
    /// count up from the last explicit value, so inserting one renumbers all that follow.
    /// </summary>
    public enum ExtTransportParameters
    {
        None = 0,

        TimeFormat = 0x121c,
        TimeFormatMilliseconds,
        TimeFormatFrames,           // TIME_FORMAT_FRAMES
        TimeFormatReferenceTime,    // TIME_FORMAT_REFTIME

        /// <summary>
        /// One byte per field, so 01:02:03:04 is passed as 0x01020304.
        /// </summary>
        TimeFormatHmsf = 0x1223,   // TIME_FORMAT_FRAMES (but format = hmsf 0xHHMMSSFF)
        TimeFormatTmsf,             // TIME_FORMAT_FRAMES (but format = tmsf 0xHHMMSSFF)

        TimeReference = 0x1225,              // see below TIME_REF_XXXX when setting
        TimeReferenceTimeCode,
        TimeReferenceControlTrack,
        TimeReferenceIndex,

        /// <summary>
        /// TimeReferenceAtn jumps to 0x13BE, so SuperImpose is pinned to 0x1229 to continue after
        /// TimeReferenceIndex (0x1228).
        /// </summary>
        TimeReferenceAtn = 0x13be,

        SuperImpose = 0x1229,		// special edit where video and audio are keyed

        // Pre and Post rolls
        EndStopAction,				// One of ENDSTOP_XXXX

        RecordFormat,				// one of REC_FMTT_XXXXX

        RecordFormatSp,
        RecordFormatLp,
        RecordFormatEp,

        StepCount,				// number of unit advances
        StepUnit,				// one of STEP_UNIT_XXXX	
        StepField,				// single field time with a 3 2 pull down on a frame advance
        StepFrame,				// single frame time
        Step3_2,				// timecode is adjusted during pull down

        /// <summary>
        /// All three are in milliseconds, so a 5 second preroll is 5000.
        /// </summary>
        PreRoll,				// in ms.
        RecPreRoll,				// in ms.
        PostRoll,				// in ms.

        EditDelay,				// in ms.
        PlayTcDelay,			// in frame units
        RecTcDelay,				// in frame units

        EditField,				// one of EDIT_FIELD_XXXX 

        FrameServo,				
        CfServo,

        ServoRef,
        ServoRefExternal,
        ServoRefInput,
        ServoRefInternal,
        ServoRefAuto,

        WarnGl,					// warn generation loss could exist			

        SetTracking,				// TransportBasicParameter (R/W)	
        SetTrackingPlus,
        SetTrackingMinus,
        SetTrackingReset,

        SetFreezeTimeout,			// TransportBasicParameter (R/W)	
        VolumeName,				// TransportBasicParameter (R/O) Volume Name as defined on the media if supported
        /// <summary>
        /// Ballistic_1 through Ballistic_20 take 0x1249 to 0x125C, and SetClock follows at 0x125D.
        /// </summary>
        Ballistic_1,
        Ballistic_2,
        Ballistic_3,
        Ballistic_4,
        Ballistic_5,
        Ballistic_6,
        Ballistic_7,
        Ballistic_8,
        Ballistic_9,
        Ballistic_10,
        Ballistic_11,
        Ballistic_12,
        Ballistic_13,
        Ballistic_14,
        Ballistic_15,
        Ballistic_16,
        Ballistic_17,
        Ballistic_18,
        Ballistic_19,
        Ballistic_20,
        SetClock, // PARAM (R/W).
        SetCounterFormat, //PARAM (R/W) (DEC/HEX) 
        SetCounterValue, //PARAM (R/W) (DEC/HEX) 
        SetTunerChUp, // PARAM (W) 
        SetTunerChDn, // PARAM (W) 
        SetTunerSkUp, // PARAM (W) 
        SetTunerSkDn, // PARAM (W) 
        SetTunerCh, // PARAM (R/W) 
        SetTunerNum, // PARAM (R/W) 
        SetTimerEvent, // PARAM (R/W, On/Off)  
        SetTimerStartDay, // PARAM (R/W) Range of 0 to 6. 
        SetTimerStartTime, // PARAM (R/W) Counter value. Any valid counter value (FormatType) 
        SetTimerStopDay,// PARAM (R/W) Range of 0 to 6
        SetTimerStopTime, // PARAM (R/W) counter value. 

        //Place holders

        VideoSetOutput = 0x1276,		// EXT_VID_OUTPUT_XXXXX
        /// <summary>
        /// E2E, Playback and Off are 0x1277 to 0x1279, the values for VideoSetOutput.
        /// </summary>
        E2E = 0x1277,				// EXT_VID_OUTPUT_E2E
        Playback,					// EXT_VID_OUTPUT_PB
        Off,					// EXT_VID_OUTPUT_OFF
        VideoSetSource,				// EXT_VID_SOURCE_XXXXX

        /// <summary>
        /// AudioEnableOutput is 0x1280 and AudioEnableRecord is 0x1282, so 0x1281 is unassigned.
        /// </summary>
        AudioEnableOutput = 0x1280,	// EXT_AUD_OUTPUT_XXXXX
        AudioEnableRecord = 0x1282,	// EXT_AUD_RECORD_XXXXX
        AudioEnableSelsync = 0x1283,	// EXT_AUD_RECORD_SELSYNC
        AudioSetSource = 0x1284,	// EXT_AUD_source_XXXXX
        AudioSetMonitor = 0x1285,	// EXT_AUD_MONITOR_XXXXX	

        RawExtDeviceCommand = 0x1398,	// EXT_RAW_DEVICE_COMMAND

        InputSignal = 0x13ac,
        OutputSignal,

        Signal_525_60_SD,
        Signal_525_60_SDL,
        Signal_625_50_SD,
        Signal_625_50_SDL,
        Signal_MPEG2TS,
        Signal_625_60_HD = 0x13b3,
        Signal_625_50_HD,

        /// <summary>
        /// The MPEG signal codes skip 0x13D7 and 0x13D8 between the 60 and 50 groups.
        /// </summary>
        Signal_2500_60_MPEG = 0x13d4,
        Signal_1250_60_MPEG,
        Signal_0625_60_MPEG,
        Signal_2500_50_MPEG = 0x13d9,
        Signal_1250_50_MPEG,
        Signal_0625_50_MPEG,

        SignalUnknown = 0x13de
    }


}
