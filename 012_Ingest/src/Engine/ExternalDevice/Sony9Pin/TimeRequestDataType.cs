/*
 * Each value is a distinct single bit from 0x01 through 0x20.
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    public enum TimeRequestDataType
    {
        LTC_TIME = 0x01,
        VITC_TIME = 0x02,
        TIMER1 = 0x04,
        TIMER2 = 0x08,
        LTC_UB = 0x10,
        VITC_UB = 0x20
    }
}
