/*
 * Returns the file format helper for a given _MIFormat value.
 */
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
    public interface IFileFormatHelperFactory
    {
        IFileFormatHelper Get(_MIFormat format);
    }
}
