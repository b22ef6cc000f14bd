// Stand-in for the program's hidden-strings resource, whose class and payload are not in the
// repository. It returns a placeholder that carries only the id, never the hidden text: the same
// id always gives the same placeholder and two ids never the same one. No payload, no decoder.
// Where a caller only runs with a string of a certain form, that id's placeholder takes the form,
// built from placeholders and the code's own structure (shape, not content).
using System.Collections.Generic;

namespace Resources2
{
    public static class CryptoHelper
    {
        // MainMenu finds a child item by its tag, "<parent's name>.<child's name>": tag id ->
        // (parent's name id, child's name id), as MainMenu's Add calls pass them.
        private static readonly Dictionary<int, int[]> MenuTags = new Dictionary<int, int[]>
        {
            { 18460, new[] { 14598, 14610 } }, { 18480, new[] { 14598, 14620 } }, { 18526, new[] { 14598, 14632 } },
            { 18548, new[] { 14598, 14644 } }, { 23246, new[] { 14598, 23350 } }, { 18598, new[] { 14598, 14660 } },
            { 18622, new[] { 14598, 14674 } }, { 19368, new[] { 14686, 14746 } }, { 19396, new[] { 14686, 14764 } },
            { 19452, new[] { 14686, 14698 } }, { 19484, new[] { 14686, 14720 } }, { 19544, new[] { 14686, 14786 } },
            { 18702, new[] { 14810, 14828 } }, { 18742, new[] { 14810, 15004 } }, { 18810, new[] { 14810, 14852 } },
            { 18846, new[] { 14810, 14872 } }, { 18880, new[] { 14810, 14890 } }, { 18916, new[] { 14810, 14910 } },
            { 18982, new[] { 14810, 14930 } }, { 19034, new[] { 14810, 14966 } }, { 15040, new[] { 14810, 15026 } },
            { 19118, new[] { 14810, 15152 } }, { 18014, new[] { 15164, 15182 } }, { 18056, new[] { 15164, 15238 } },
            { 18100, new[] { 15164, 15208 } }, { 18168, new[] { 15164, 15266 } }, { 18198, new[] { 15164, 15280 } },
            { 18226, new[] { 15164, 15292 } }, { 18256, new[] { 15164, 15306 } }, { 18308, new[] { 15164, 15320 } },
            { 18354, new[] { 15164, 15350 } }, { 18424, new[] { 15164, 15382 } }, { 19146, new[] { 15430, 15444 } },
            { 19176, new[] { 15430, 15462 } }, { 19208, new[] { 15430, 15482 } }, { 19246, new[] { 15430, 15508 } },
            { 19288, new[] { 15430, 15538 } }, { 19326, new[] { 15430, 15564 } }, { 18644, new[] { 15650, 15662 } },
            { 18668, new[] { 15650, 15676 } },
        };

        public static string DecryptPayloadText(int id)
        {
            int[] tag;
            if (MenuTags.TryGetValue(id, out tag))
                return DecryptPayloadText(tag[0]) + "." + DecryptPayloadText(tag[1]);
            // UsageTracker's registry key: the registry API takes no key without a root.
            if (id == 41700)
                return @"HKEY_CURRENT_USER\#" + id;
            return "#" + id;
        }
    }
}
