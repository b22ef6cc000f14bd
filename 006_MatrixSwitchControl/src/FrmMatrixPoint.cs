/*
 * Asks for a matrix I/O point number and name, and on OK builds a MatrixIOPoint from them for the
 * caller to read through MatrixPoint.
 */
using System;
using System.Windows.Forms;
using Engine.Extensibility.Switchers;
using Engine.Utility;
using Ingest.Services;
using Engine.Utility.Language;

namespace MatrixSwitchControl
{
    public partial class FrmMatrixPoint : Elnenor.Forms.ObmenoForm
    {
        #region Members

        private MatrixIOPoint m_MatrixPoint;

        #endregion Members

        #region Constructors

        public FrmMatrixPoint()
        {
            InitializeComponent();
            loadLanguageTexts();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Null until OK is clicked; it stays null after Cancel or when the window is closed any
        /// other way.
        /// </summary>
        public MatrixIOPoint MatrixPoint
        {
            get { return m_MatrixPoint; }
        }

        #endregion Properties

        #region Private control handling

        private void loadLanguageTexts()
        {
            var langProv = ServiceLocator.GetService<IObmenoLanguageProvider>();
            m_btnOK.Text = langProv.GetStatement("General", "OK");
            m_btnCancel.Text = langProv.GetStatement("General", "Cancel");
            m_lblNumber.Text = langProv.GetStatement("General", "NumShort");
            m_lblName.Text = langProv.GetStatement("General", "Name");
            Text = langProv.GetStatement("SwitchControl", "MtrxIOPnt");
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // The spinner is limited to whole numbers from 1 to 1024, so the cast to int keeps the
            // value. Trimming turns an all-space name into an empty string, and nothing else here
            // rejects an empty name.
            m_MatrixPoint = new MatrixIOPoint((int)m_numNumber.Value, m_txtName.Text.Trim());
            DialogResult = DialogResult.OK;
            Close();
        }

        #endregion Private control handling
    }
}
