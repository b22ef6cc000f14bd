/*
 * Names the transfer modes whose integer values are stored as the settings' TransferMode.
 */
namespace Elnenor.Ingest.SolriNoSupport
{
    enum TransferModeTypes
    {
        FTP = 1,
        HTTP = 3,
        UDP = 4
    }
}
