/*
 * Creates a profile tied to the encoder passed in as its owner.
 */
namespace Engine.Encoding
{
    public interface IIngestProfileFactory
    {
        IIngestProfile Create(IIngestEncoder ownerEncoder);
    }
}
