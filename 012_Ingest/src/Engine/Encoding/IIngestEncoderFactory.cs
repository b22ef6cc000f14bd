/*
 * Creates encoders, either with default or with given encoder settings, and exposes an Events
 * object.
 */
namespace Engine.Encoding
{
    public interface IIngestEncoderFactory
    {
        IIngestEncoderEvents Events { get; }
        IIngestEncoder Create();
        IIngestEncoder Create(Settings.MI2EncoderSettings _settings);
    }
}
