/*
 * Streaming kinds; Compressed is 0, so it is the default.
 */
namespace Engine.Settings
{
    public enum EncoderStreamingType
    {
        Compressed = 0,
        WebRTC = 1,
    }
}
