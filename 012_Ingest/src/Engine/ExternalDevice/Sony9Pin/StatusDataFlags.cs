/*
 * Gives single-bit byte masks for status data, grouped by blank lines. Bit values repeat between
 * groups, for example STOP and TAPEOUT are both 0x20, so a mask means something only against the
 * status byte of its own group and should be tested with (value & (byte)flag) != 0. The enum has
 * no [Flags] attribute, so ToString on a combined value prints a number instead of names.
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    public enum StatusDataFlags : byte
    {
        TAPEOUT = 0x20,
        SERVOREFMISSING = 0x10,
        LOCAL = 0x01,

        STANDBY = 0x80,
        STOP = 0x20,
        EJECT = 0x10,
        REWIND = 0x08,
        FORWARD = 0x04,
        RECORD = 0x02,
        /// <summary>
        /// PLAY is 0x01, the same bit as LOCAL, CUEUP, IN and PREROLL in the other groups.
        /// </summary>
        PLAY = 0x01,

        SERVOLOCK = 0x80,
        TSOMODE = 0x40,
        SHUTTLE = 0x20,
        JOG = 0x10,
        VAR = 0x08,
        TAPEDIR = 0x04,
        STILL = 0x02,
        CUEUP = 0x01,

        AUTOMODE = 0x80,
        FREEZEON = 0x40,
        CFMODE = 0x10,
        AOUT = 0x08,
        AIN = 0x04,
        OUT = 0x02,
        IN = 0x01,

        SELECTEE = 0x80,
        FULLEE = 0x40,
        EDIT = 0x10,
        REVIEW = 0x08,
        AUTOEDIT = 0x04,
        PREVIEW = 0x02,
        PREROLL = 0x01,

        INSERT = 0x40,
        ASSEMBLE = 0x20,
        VIDEO = 0x10,
        A4 = 0x08,
        A3 = 0x04,
        A2 = 0x02,
        A1 = 0x01,

        LAMPSTILL = 0x40,
        LAMPFWD = 0x20,
        LAMPREV = 0x10,
        SRCHLED8 = 0x08,
        SRCHLED4 = 0x04,
        SRCHLED2 = 0x02,
        SRCHLED1 = 0x01,

        AUDSPLIT = 0x20,
        SUNCACT = 0x10,
        SPOTERASE = 0x04,

        SYNCACT = 0x10,
        INOUT = 0x01,

        BUZZER = 0x80,
        LOSTLOCK = 0x40,
        NEAREOT = 0x20,
        EOT = 0x10,
        CFLOCK = 0x08,
        SVOALARM = 0x04,
        SYSALARM = 0x02,
        RECINHIB = 0x01,
        /// <summary>
        /// FNCABORT reuses 0x80, the same bit as BUZZER in this group.
        /// </summary>
        FNCABORT = 0x80
    }
}
