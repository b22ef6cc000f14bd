using System;
using System.Windows.Forms;
using Elnenor.Utility;
using Engine.Utility;

namespace Engine.Controls.TimeCodeInput
{
    /// <summary>
    /// Describes the various states of a mouse.
    /// </summary>
    public enum MouseState
    {
        /// <summary>
        /// A mouse button was pressed.
        /// </summary>
        Down = 0,
        /// <summary>
        /// A mouse button was released.
        /// </summary>
        Up = 1,
        /// <summary>
        /// The mouse entered the control's area.
        /// </summary>
        Enter = 2,
        /// <summary>
        /// The mouse moved in the control's area.
        /// </summary>
        Move = 3,
        /// <summary>
        /// The mouse moved out of the control's area.
        /// </summary>
        Leave = 4,
    }

    //Delegate used for defining triggered events handlers
    /// <summary>
    /// Dynamic delegate used to declare TimecodeInput value change event.
    /// </summary>
    /// <param name="sender">The object that initiated the event.</param>
    /// <param name="totFrames">The total number of frames corresponding to the time-code value in the TimecodeInput object.</param>
    public delegate void TimeCodeChangeHandler(TimecodeInput sender, long totFrames);
}
