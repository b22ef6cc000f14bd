using System;
using Elnenor.Utility;
using Elnenor.Event;
using Elnenor.DirectX.Presentation;
using MTSTime;

namespace Engine.Controls.Timeline
{
    /// <summary>
    /// Dynamic Delegate used to provide events concerning MtsIntervalPart objects.
    /// </summary>
    /// <param name="sender">The object that initiated the event.</param>
    /// <param name="part">The MtsIntervalPart object.</param>
    public delegate void MtsIntervalPartHandler(object sender, MtsIntervalPart part);
}
