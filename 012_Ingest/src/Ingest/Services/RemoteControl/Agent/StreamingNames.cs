namespace Ingest.Services.RemoteControl.Agent
{
    /// <summary>
    /// Protocol names an encoder's streaming is reported with.
    /// </summary>
    public static class StreamingProtocols
    {
        public const string UDP = "UDP";
    }
}

namespace MLIntegration.Enums
{
    /// <summary>
    /// Kinds of output format, as they appear in the names of the engine's formats (_MIFormat);
    /// WebRTC is also the protocol name of WebRTC streaming.
    /// </summary>
    public static class MIFormat
    {
        public const string TimecodeWrap = "TimecodeWrap";
        public const string RTMP = "RTMP";
        public const string SRT = "SRT";
        public const string WebRTC = "WebRTC";
        public const string NDI = "NDI";
    }
}
