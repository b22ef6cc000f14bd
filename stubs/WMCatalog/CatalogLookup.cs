// Stand-in for the Windows Media format catalog: the audio formats of a Windows Media codec come
// from the Windows Media Format SDK, which is not here. It knows no codec, so every list is empty.
using System.Collections;

namespace Catalog
{
    public static class CatalogLookup
    {
        public static IList GetItems(string codecName)
        {
            return new ArrayList();
        }
    }
}
