/*
 * Subclasses the panel without adding any behaviour, settings or overrides.
 */
using System.Windows.Forms;
using Elnenor.Forms.Properties;
using Elnenor.Forms.Utils;

namespace Elnenor.Forms.Controls
{
    public class MtsPanel : Panel
    {
        #region Constructor

        public MtsPanel()
        {
        }
        #endregion
    }
}
