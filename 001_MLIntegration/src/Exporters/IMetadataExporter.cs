/*
 * Contract for exporting a metadata set to a file path at a given frame rate.
 */
namespace MLIntegration.Exporters
{
    public interface IMetadataExporter
    {
        string GUID { get; }
        string DefaultExtension { get; }
        string Name { get; }
        string Export(MLMetadata metadata, double frameRate, string filePath);
    }
}
