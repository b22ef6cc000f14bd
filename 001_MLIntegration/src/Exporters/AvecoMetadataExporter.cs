/*
 * Registers an exporter with its identifier, display name and .xml extension, but Export writes
 * nothing and always returns null, the same value the other exporters return on failure.
 */
using System.IO;

namespace MLIntegration.Exporters
{
    class AvecoMetadataExporter : IMetadataExporter
    {
        //
        // Implementation
        //
        public string GUID
        {
            get { return "65D68380-0DCE-4040-9062-27123404E603"; }
        }

        public string Name
        {
            get { return "Aveco Metadata File"; }
        }

        public string DefaultExtension
        {
            get { return ".xml"; }
        }

        public string Export(MLMetadata metadata, double frameRate, string filePath)
        {
            return null;
        }
    }
}   
