/*
 * Enumerates action kinds, from None to SplitAll, with single and All variants.
 */
using GPIO.Adlink;

namespace GPIO
{
    public enum InputStateActionType
    {
        None,
        Start,
        Stop,
        Pause,
        Split,
        AddMarker,
        StartAll,
        StopAll,
        PauseAll,
        SplitAll
    }
}
