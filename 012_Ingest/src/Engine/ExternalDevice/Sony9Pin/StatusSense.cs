/*
 * Gives each status flag a sequential index from 0x00 to 0x3B, listing the same 60 names in the
 * same order as StatusDataFlags. Unlike the masks, every value here is distinct, so a StatusSense
 * value picks out exactly one flag, and converting a number back yields only one name. An index
 * and its mask are linked only by name and position, so adding or reordering a member in one enum
 * without doing the same in the other breaks that match.
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    public enum StatusSense
    {
        TAPEOUT = 0x00,
        SERVOREFMISSING = 0x01,
        LOCAL = 0x02,

        STANDBY = 0x03,
        STOP = 0x04,
        EJECT = 0x05,
        REWIND = 0x06,
        FORWARD = 0x07,
        RECORD = 0x08,
        PLAY = 0x09,

        SERVOLOCK = 0x0A,
        TSOMODE = 0x0B,
        SHUTTLE = 0x0C,
        JOG = 0x0D,
        VAR = 0x0E,
        TAPEDIR = 0x0F,
        STILL = 0x10,
        CUEUP = 0x11,

        AUTOMODE = 0x12,
        FREEZEON = 0x13,
        CFMODE = 0x14,
        AOUT = 0x15,
        AIN = 0x16,
        OUT = 0x17,
        IN = 0x18,

        SELECTEE = 0x19,
        FULLEE = 0x1A,
        EDIT = 0x1B,
        REVIEW = 0x1C,
        AUTOEDIT = 0x1D,
        PREVIEW = 0x1E,
        PREROLL = 0x1F,

        INSERT = 0x20,
        ASSEMBLE = 0x21,

        VIDEO = 0x22,
        A4 = 0x23,
        A3 = 0x24,
        A2 = 0x25,
        A1 = 0x26,

        LAMPSTILL = 0x27,
        LAMPFWD = 0x28,
        LAMPREV = 0x29,
        SRCHLED8 = 0x2A,
        SRCHLED4 = 0x2B,
        SRCHLED2 = 0x2C,
        SRCHLED1 = 0x2D,

        AUDSPLIT = 0x2E,
        SUNCACT = 0x2F,

        SPOTERASE = 0x30,

        SYNCACT = 0x31,

        INOUT = 0x32,

        BUZZER = 0x33,
        LOSTLOCK = 0x34,
        NEAREOT = 0x35,
        EOT = 0x36,
        CFLOCK = 0x37,
        SVOALARM = 0x38,
        SYSALARM = 0x39,
        RECINHIB = 0x3A,
        /// <summary>
        /// FNCABORT, at 0x3B, is the last index; casting any larger number gives a value with no
        /// name.
        /// </summary>
        FNCABORT = 0x3B
    }
}
