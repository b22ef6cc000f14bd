using System;
using Elnenor.Utility;

namespace Engine.Controls.Timeline
{
    /// <summary>
    /// Dynamic Delegate used to provide events concerning ObmenoIntervalPart objects.
    /// </summary>
    /// <param name="sender">The object that initiated the event.</param>
    /// <param name="part">The ObmenoIntervalPart object.</param>
    public delegate void MtsIntervalPartHandler(object sender, ObmenoIntervalPart part);
}
