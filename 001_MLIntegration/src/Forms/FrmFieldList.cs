/*
 * Shows the child fields of a root MLField as a tree and lets the user pick one field that is not
 * a group. The constructor builds the tree through recursive addToTree calls and then expands the
 * top-level nodes. Setting InitialField expands the ancestors of the node with the same GUID and
 * scrolls it into view. Tree selection updates SelectedField and the description label, and OK or
 * a double-click closes with DialogResult.OK only for a non-group field.
 */
using Engine.Utility.Language;
using Elnenor.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ingest.Services;

namespace MLIntegration.Forms {
	public partial class FrmFieldList : ObmenoForm {
		 MLField m_RootField;
		 MLField m_SelectedField;
		 MLField m_InitialField;

		public MLField SelectedField { get { return m_SelectedField; } }
		/// <summary>
		/// The setter calls selectField at once, so it finds nothing unless the constructor has
		/// already filled the tree.
		/// </summary>
		public MLField InitialField { set { m_InitialField = value; selectField(m_InitialField); } }


		public FrmFieldList(MLField rootField) {
			m_RootField = rootField;

			InitializeComponent();
			loadLanguageTexts();

			if(rootField != null && rootField.ChildFields != null) {
				for(int i = 0; i < rootField.ChildFields.Count; i++) {
					addToTree(rootField.ChildFields[i], null);
				}
				for(int i = 0; i < m_treeFields.Nodes.Count; i++) {
					m_treeFields.Nodes[i].Expand();
				}
			}
		}

		private void loadLanguageTexts() {
			IObmenoLanguageProvider lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
			if(lang == null) {
				return;
			}

			Text = lang.GetStatement("General", "Fields");
			m_btnOK.Text = lang.GetStatement("General", "OK");
			m_btnCancel.Text = lang.GetStatement("General", "Cancel");
		}

		private void addToTree(MLField field, TreeNode parentNode) {
			// Fields of any type outside this set are skipped together with all their children.
			if(field.FieldType != CasFieldType.Group && field.FieldType != CasFieldType.List && field.FieldType != CasFieldType.Date &&
				field.FieldType != CasFieldType.Decimal && field.FieldType != CasFieldType.String && field.FieldType != CasFieldType.Text &&
				field.FieldType != CasFieldType.Time && field.FieldType != CasFieldType.Number && field.FieldType != CasFieldType.Boolean) {
				return;
			}

			if(field.Hidden || field.Visible == false) {
				return;
			}

			TreeNode t = new TreeNode(field.Name);
			// The Tag holds the field so findNode and the event handlers can map a node back to
			// its MLField.
			t.Tag = field;
			t.ToolTipText = field.Description;
			if(field.FieldType == CasFieldType.Group) {
				t.ForeColor = Color.Orange;
			}

			if(parentNode == null) {
				m_treeFields.Nodes.Add(t);
			}
			else {
				parentNode.Nodes.Add(t);
			}

			if(field.FieldType == CasFieldType.Group && field.ChildFields != null && field.ChildFields.Count > 0) {
				for(int i = 0; i < field.ChildFields.Count; i++) {
					addToTree(field.ChildFields[i], t);
				}
			}

			// A group whose children were all filtered out is removed after the recursion. For
			// example, a group that holds only hidden fields never shows, and the parent's own
			// check then removes the parent too if that empties it.
			if(field.FieldType == CasFieldType.Group && t.Nodes.Count == 0) {
				if(parentNode == null) {
					m_treeFields.Nodes.Remove(t);
				}
				else {
					parentNode.Nodes.Remove(t);
				}
			}
		}

		private void selectField(MLField field) {
			if(m_InitialField == null || m_RootField == null || m_RootField.ChildFields == null || m_RootField.ChildFields.Count == 0) {
				return;
			}

			TreeNode n = findNode(m_treeFields.Nodes, field);
			if(n == null) {
				return;
			}

			TreeNode parent = n;
			while(parent != null) {
				parent.Expand();
				parent = parent.Parent;
			}

			n.EnsureVisible();
		}

		/// <summary>
		/// Searches depth-first and returns the first node whose field GUID matches. It only
		/// descends below nodes tagged with an MLField.
		/// </summary>
		private TreeNode findNode(TreeNodeCollection col, MLField field) {
			for(int i = 0; i < col.Count; i++) {
				TreeNode n = col[i];
				
				if(n.Tag != null) {
					MLField f = n.Tag as MLField;
					if(f != null) {
						if(f.GUID == field.GUID) {
							return n;
						}
						else {
							TreeNode nn = findNode(n.Nodes, field);
							if(nn != null) {
								return nn;
							}
						}
					}
				}
				
			}
			return null;
		}

		#region Events

		private void m_btnOK_Click(object sender, EventArgs e) {
			// An empty or group selection leaves the dialog open.
			if(m_SelectedField == null || m_SelectedField.FieldType == CasFieldType.Group) {
				return;
			}

			DialogResult = DialogResult.OK;
			Close();
		}		
		
		private void m_btnCancel_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void m_treeFields_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
			// Double-clicking a group stores it, but the OK handler then returns without closing
			// the dialog.
			m_SelectedField = (MLField)e.Node.Tag;
			m_btnOK_Click(this, EventArgs.Empty);
		}

		private void m_treeFields_AfterSelect(object sender, TreeViewEventArgs e) {
			m_SelectedField = e.Node.Tag as MLField;
			// The label is cleared when the node carries no MLField.
			m_lblDescription.Text = m_SelectedField != null ? m_SelectedField.Description : null;
		}

		#endregion
	}
}
