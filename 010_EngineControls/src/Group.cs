/*
 * A user control that is also a generic collection: every ICollection<T> member forwards to a
 * private List<T>. That list is separate from the control's child Controls, so adding items shows
 * nothing on screen. The designer code only sets font-based scaling and the name. Dispose releases
 * the components container before the base control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Engine.Controls
{
    public class Group<T>: Elnenor.Forms.Controls.MtsUserControl, ICollection<T>
    {
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region [CONSTRCUTOR]

        public Group()
        {
            this.InitializeComponent();
        }
        #endregion [CONSTRCUTOR]

        #region ICollection<T> Members

        /// <summary>
        /// Duplicates are kept, as List&lt;T&gt; allows them.
        /// </summary>
        List<T> m_items = new List<T>();
        public void Add(T item)
        {
            m_items.Add(item);
        }

        public void Clear()
        {
            m_items.Clear();
        }

        public bool Contains(T item)
        {
            return m_items.Contains(item);
        }

        /// <summary>
        /// Copies only if every item fits from arrayIndex on; otherwise it returns with no copy and
        /// no exception. E.g. 3 items and array length 5: index 2 copies, and index 3 gives
        /// 3+3=6&gt;5, so nothing happens.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            if (array != null && arrayIndex >= 0 && arrayIndex + m_items.Count <= array.Length)
                m_items.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes only the first equal item, and returns false if none matches.
        /// </summary>
        public bool Remove(T item)
        {
            return (m_items.Remove(item));
        }

        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// The list's own enumerator is returned, so changing the group during enumeration throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion


        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Group
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Group";
            this.ResumeLayout(false);

        }	
		#endregion Component Designer generated code
    }
}
