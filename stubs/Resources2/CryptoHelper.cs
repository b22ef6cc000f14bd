// Stand-in for the program's hidden-strings resource, whose class and payload are not in the
// repository. It returns a placeholder that carries only the id, never the hidden text: the same
// id always gives the same placeholder and two ids never the same one. No payload, no decoder.
namespace Resources2
{
    public static class CryptoHelper
    {
        public static string DecryptPayloadText(int id)
        {
            return "#" + id;
        }
    }
}
