/*
 * Lets a component hold and replace a reference to an IIngestEncoder.
 */
using Engine.Encoding;

namespace Engine.Extensibility
{
    public interface IEncoderAware
    {
        IIngestEncoder Encoder { get; set; }
    }
}
