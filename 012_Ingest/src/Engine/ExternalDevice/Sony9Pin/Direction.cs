/*
 * Command group codes; values 3 and 5 are skipped and have no name.
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    public enum Direction
    {
        SYSTEM_CONTROL = 0x00,
        RETURN = 0x01,
        TRANSPORT_CONTROL = 0x02,
        PRESET_SELECT = 0x04,
        SENSE_REQUEST = 0x06,
        SENSE_RETURN = 0x07
    }
}
