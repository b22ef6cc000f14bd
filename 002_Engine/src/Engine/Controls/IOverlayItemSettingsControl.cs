/*
 * Contract for a control bound to an OverlayFilterItem, with a method to apply its changes.
 */
using Engine.Settings;

namespace Engine.Controls
{
    public interface IOverlayItemSettingsControl
    {
        OverlayFilterItem OverlayItem { get; set; }

        void ApplyChanges();
    }
}
