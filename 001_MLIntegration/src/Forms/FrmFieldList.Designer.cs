namespace MLIntegration.Forms {
	partial class FrmFieldList {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFieldList));
			this.m_btnOK = new Elnenor.Forms.Controls.MtsButton();
			this.m_btnCancel = new Elnenor.Forms.Controls.MtsButton();
			this.m_treeFields = new Elnenor.Forms.Controls.MtsTreeView();
			this.m_lblDescription = new Elnenor.Forms.Controls.MtsLabel();
			this.SuspendLayout();
			// 
			// m_btnOK
			// 
			this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.m_btnOK.Image = global::MLIntegration.Properties.Resources.dialog_apply;
			this.m_btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_btnOK.Location = new System.Drawing.Point(191, 350);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(85, 25);
			this.m_btnOK.TabIndex = 4;
			this.m_btnOK.Text = "OK";
			this.m_btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.m_btnCancel.Image = global::MLIntegration.Properties.Resources.dialog_cancel;
			this.m_btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_btnCancel.Location = new System.Drawing.Point(282, 350);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(85, 25);
			this.m_btnCancel.TabIndex = 3;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// m_treeFields
			// 
			this.m_treeFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_treeFields.HideSelection = false;
			this.m_treeFields.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_treeFields.Location = new System.Drawing.Point(7, 8);
			this.m_treeFields.Name = "m_treeFields";
			this.m_treeFields.Size = new System.Drawing.Size(360, 276);
			this.m_treeFields.TabIndex = 0;
			this.m_treeFields.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.m_treeFields_NodeMouseDoubleClick);
			this.m_treeFields.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeFields_AfterSelect);
			// 
			// m_lblDescription
			// 
			this.m_lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_lblDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_lblDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.m_lblDescription.Location = new System.Drawing.Point(7, 292);
			this.m_lblDescription.Name = "m_lblDescription";
			this.m_lblDescription.Size = new System.Drawing.Size(360, 50);
			this.m_lblDescription.TabIndex = 1;
			this.m_lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FrmFieldList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(374, 381);
			this.Controls.Add(this.m_lblDescription);
			this.Controls.Add(this.m_treeFields);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.MinimizeBox = false;
			this.Name = "FrmFieldList";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Fields";
			this.ResumeLayout(false);

		}

		#endregion

		private Elnenor.Forms.Controls.MtsButton m_btnOK;
		private Elnenor.Forms.Controls.MtsButton m_btnCancel;
		private Elnenor.Forms.Controls.MtsTreeView m_treeFields;
		private Elnenor.Forms.Controls.MtsLabel m_lblDescription;
	}
}
