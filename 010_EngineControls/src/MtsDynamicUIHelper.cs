/*
 * Helpers for tearing down dynamically built control trees. Children are detached from their
 * parent before they are disposed, and disposal recurses depth-first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Engine.Controls
{
    public static class MtsDynamicUIHelper
    {
        public static void ClearPanel(Control panelCtrl)
        {
            if (panelCtrl.Controls.Count > 0)
            {
                Control[] tempControls = new Control[panelCtrl.Controls.Count];
                // Children are copied to an array first because Clear empties the live collection
                // that would otherwise be enumerated.
                panelCtrl.Controls.CopyTo(tempControls, 0);
                
                // First clear the parent control
                panelCtrl.Controls.Clear();

                // Secondly dispose all child controls
                foreach (Control ctrl in tempControls)
                    DisposeControl(ctrl);
            }
        }


        public static void DisposeControl(Control parentCtrl)
        {
            // Any exception while disposing is caught here. A failing child only ends its own
            // call, and its siblings are still disposed.
            try
            {
                if (parentCtrl.Controls.Count > 0)
                {
                    Control[] tempControls = new Control[parentCtrl.Controls.Count];
                    parentCtrl.Controls.CopyTo(tempControls, 0);
                    parentCtrl.Controls.Clear();

                    foreach (Control ctrl in tempControls)
                        DisposeControl(ctrl);
                }

                parentCtrl.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
