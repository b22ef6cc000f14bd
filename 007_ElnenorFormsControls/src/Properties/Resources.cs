using System.Drawing;

namespace Elnenor.Forms.Properties
{
    /// <summary>
    /// Placeholder for this part's image resources, whose pictures are not in the repository: each
    /// image is a blank (transparent) bitmap of the size the painters expect.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap CheckBox_Checked { get { return new Bitmap(20, 20); } }
        internal static Bitmap CheckBox_Unchecked { get { return new Bitmap(20, 20); } }
    }
}
