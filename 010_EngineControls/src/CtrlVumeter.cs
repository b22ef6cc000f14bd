using Elnenor.Utility;
using System;
using System.Windows.Forms;

namespace Engine.Controls
{
    /// <summary>
    /// Dynamic Delegate used to provide channel events for the Vumeter control.
    /// </summary>
    /// <param name="vmt">The Vumeter control that initiated the event.</param>
    /// <param name="chNo">The channel number (zero based).</param>
    public delegate void VumeterChannelEventHandler(Vumeter vmt, int chNo);
}
