/*
 * Layout arrangements; Free is 0, so it is the default.
 */
namespace Engine.Tools
{
    public enum LayoutType
    {
        Free,
        VerticalTile,
        HorizontalTile,
        BestFit,
    }
}
