using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    #region Enums

    /// <summary>
    /// Border styles accepted by these controls; None is the default value 0.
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
    /// Callback that carries the new value as a decimal together with its sender.
    /// </summary>
    public delegate void ValueChangedHandler(object sender, decimal value);
    #endregion
}
