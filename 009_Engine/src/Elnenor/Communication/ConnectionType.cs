/*
 * Enumerates connection media, COM or LAN, and network protocols TCP and UDP.
 */
namespace Elnenor.Communication
{

    public enum ObmenoConnectionType
    {
        COM,
        LAN,
    }

    public enum ObmenoNetworkProtocolType
    {
        TCP = 0,
        UDP = 1,
    }
}
