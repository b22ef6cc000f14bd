using System.Windows.Forms;

namespace SyvoRix.Forms
{
    /// <summary>
    /// The start-up splash screen. The main window ends it when it loads.
    /// </summary>
    public class FrmSplash : Form
    {
        private static FrmSplash instance;

        /// <summary>Closes the splash screen if one is showing.</summary>
        public static void LifeEnd()
        {
            if (instance == null)
                return;
            instance.Close();
            instance = null;
        }
    }
}
