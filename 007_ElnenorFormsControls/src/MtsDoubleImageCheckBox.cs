/*
 * A check box whose Image switches between two assigned pictures whenever Checked changes. Until
 * the first change, Image keeps whatever was set on it directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class MtsDoubleImageCheckBox : ObmenoCheckBox
    {
        #region Members - Public

        /// <summary>
        /// Hidden from designer serialization, so both images must be assigned in code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image UncheckedImage { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image CheckedImage { get; set; }
        #endregion

        #region Members - Public - Override

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            Image = (Checked ? CheckedImage : UncheckedImage);
        }
        #endregion

        #region Constructor

        public MtsDoubleImageCheckBox()
        {
        }
        #endregion
    }
}
