/*
 * Records whether the toolbar, the status bar and the left, top and bottom panels are visible; the
 * constructor turns all five on, so a new instance shows everything.
 */
using System;
using System.Windows.Forms;

namespace Engine.Settings
{
    [Serializable()]
    public class MI2ViewSettings
    {
        public bool ShowToolbar;
        public bool ShowStatusbar;

        public bool ShowLeftPanel;
        public bool ShowTopPanel;
        public bool ShowBottomPanel;

        public MI2ViewSettings()
        {
            ShowToolbar = true;
            ShowStatusbar = true;
            ShowLeftPanel = true;
            ShowTopPanel = true;
            ShowBottomPanel = true;

            ShowToolbar = ShowStatusbar = ShowLeftPanel = ShowTopPanel = ShowBottomPanel = true;
        }
    }
}
