/*
 * Base class for the check box renderers. It holds the control being painted and runs a subclass's
 * CreateResources once, on the first Paint, and its DisposeResources once, on the first Dispose.
 * Subclasses must call base.Paint before they use their resources, because that call is what
 * creates them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms.Utils;
using Elnenor.Forms.Properties;

namespace Elnenor.Forms.Controls
{
    internal abstract class MtsCheckBoxRenderer : IDisposable
    {
        #region Members - Protected

        protected ButtonBase m_control;
        #endregion

        #region Members - Private

        /// <summary>
        /// Set after the first CreateResources call, so later Paint calls skip it.
        /// </summary>
        private bool isResourcedCreated = false;
        private bool m_isDisposed = false;
        #endregion

        #region Members - Abstract

        public abstract void CreateResources();
        public abstract void DisposeResources();
        #endregion

        #region Methods - Public

        public MtsCheckBoxRenderer(ButtonBase control)
        {
            m_control = control;
        }
        #endregion

        #region Methods - Virtual

        public virtual void Paint(Graphics graphics, bool isChecked)
        {
            if (!isResourcedCreated)
            {
                CreateResources();
                isResourcedCreated = true;
            }
        }

        public void Dispose()
        {
            if (!m_isDisposed)
            {
                DisposeResources();
                m_isDisposed = true;
            }
        }
        #endregion
    }
}
