/*
 * A grid column whose cells are GridButtonEditCell. It exposes ButtonClick, which the editing
 * control's "..." button raises.
 */
using System;
using System.Windows.Forms;

namespace Engine.Controls
{
    public class GridButtonEditColumn : DataGridViewColumn
    {
        public event EventHandler ButtonClick;

        public GridButtonEditColumn() : base(new GridButtonEditCell()) {}

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                if ((value != null) && !value.GetType().IsAssignableFrom(typeof(GridButtonEditCell)))
                    throw new InvalidCastException("Must be a ButtoEditCell");

                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// The editing control's button click arrives here, and the handler receives that button as
        /// sender.
        /// </summary>
        internal void OnButtonClick(object sender, EventArgs e)
        {
            if(ButtonClick != null)
                ButtonClick(sender, e);
        }
    }
}
