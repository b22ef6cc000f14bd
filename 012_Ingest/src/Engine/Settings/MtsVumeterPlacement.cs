/*
 * Placements for the VU meter; Bottom is 0, so it is the default.
 */
namespace Engine.Settings
{
    public enum MtsVumeterPlacement
    {
        Bottom,
        Left,
        Right,
        LeftAndRight,
    }
}
