/*
 * Declares shared types for the controls namespace: a border style enumeration and a value-change
 * handler delegate. In the Elnenor.Forms namespace it adds a static class of colour and brush
 * properties. Each property reads SystemColors or SystemBrushes on every access rather than
 * caching, so the current system value is returned.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    #region Enums

    /// <summary>
    /// Lists border styles by name. The values follow declaration order, with None as zero.
    /// </summary>
    public enum MACBorderStyle
    {
        None,
        Dashed,
        Dotted,
        Inset,
        Outset,
        Solid,
        Adjust,
        Bump,
        Etched,
        Flat,
        Raised,
        RaisedInner,
        RaisedOuter,
        Sunken,
        SunkenInner,
        SunkenOuter
    }
    #endregion

    #region Delegates
    /// <summary>
    /// Handlers receive the raising object and a decimal value.
    /// </summary>
    public delegate void ValueChangedHandler(object sender, decimal value);
    #endregion
}

namespace Elnenor.Forms
{
    /// <summary>
    /// The colours and brushes the controls paint with: the system's own, so the controls follow
    /// the desktop theme.
    /// </summary>
    public static class MtsControlResources
    {
        public static Color ControlBackColor { get { return SystemColors.Control; } }
        /// <summary>
        /// These brushes come from SystemBrushes and belong to the system, so callers must not
        /// dispose them.
        /// </summary>
        public static Brush ControlBackBrush { get { return SystemBrushes.Control; } }
        public static Color ControlDarkDark { get { return SystemColors.ControlDarkDark; } }
        public static Color ControlLight { get { return SystemColors.ControlLight; } }
        public static Color ControlLightLight { get { return SystemColors.ControlLightLight; } }
        public static Color TextColor { get { return SystemColors.ControlText; } }
        public static Brush TextBrush { get { return SystemBrushes.ControlText; } }
        public static Color ButtonFace { get { return SystemColors.ButtonFace; } }
        public static Color ButtonHighlight { get { return SystemColors.ButtonHighlight; } }
        public static Color ButtonShadow { get { return SystemColors.ButtonShadow; } }
        public static Color DisabledTextColor { get { return SystemColors.GrayText; } }
        public static Color WindowBackground { get { return SystemColors.Window; } }
    }
}
