/*
 * Lists the folders where the folder watcher has recorded processed files, as a checkable tree,
 * and deletes those records either for the checked folders or all at once. The List button clears
 * the tree and the selection. ListAllProcessed then reduces each stored file path to its
 * directory, CreateNode splits each directory into segments under a hidden FolderNode root, and
 * AddNodes copies that structure into the TreeView, storing each FolderNode in its item's Tag.
 * AfterCheck keeps _checkedList in step with the check boxes, and CleanSelectedRecords deletes
 * records per checked path and reports the summed count.
 */
using Engine.Forms;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;
using MI2Database;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Ingest.Services.FolderWatcher.UI
{
    /// <summary>
	/// Form to reset the records of the files processed by the folder watcher.
	/// </summary>
    public class FrmResetFolderWatcherDir : FrmMI2Base
    {
        /// <summary>
        /// FolderNodes whose tree items are currently checked, with no duplicates; this is the only
        /// input of CleanSelectedRecords, and it is emptied whenever the tree is rebuilt because
        /// the old nodes leave the tree.
        /// </summary>
        private List<FrmResetFolderWatcherDir.FolderNode> _checkedList;
        /// <summary>
        /// May be null, in which case each text falls back to its default string.
        /// </summary>
        private IObmenoLanguageProvider milp;
        private IFileRepository m_fileRepository;
        private IUserInterfaceService _uiService;
        private IContainer components;
        private MtsTreeView mttvecFolderTree;
        private MtsButton mtsbtnListAll;
        private MtsButton mtsbtnClean;
        private MtsButton mtsbtnClose;
        private MtsLabel mtslblBottomLine;
        private MtsButton mtsbtnSelectFolder;
        private MtsLabel mtslblLeftLine;
        private MtsButton mtsbtnCleanAllRecords;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmResetFolderWatcherDir"/> class.
        /// </summary>
        /// <param name="lang">Instance of the language provider.</param>
        public FrmResetFolderWatcherDir(IObmenoLanguageProvider lang, IFileRepository fileRep, IUserInterfaceService uiServ)
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            milp = lang;

            m_fileRepository = fileRep;
            _uiService = uiServ;

            // language support
            this.SetLanguage();

            _checkedList = new List<FrmResetFolderWatcherDir.FolderNode>();
        }

        /// <summary>
        /// Assign the text to each control according to the language selected by the user.
        /// </summary>
        private void SetLanguage()
        {
            // Without a provider, the texts set in InitializeComponent stay as they are.
            if (milp == null)
                return;

            // Each lookup passes a group key together with the same English text used in
            // InitializeComponent.
            this.Text = milp.GetStatement("GUI_800", "Reset items");

            mtsbtnCleanAllRecords.Text = milp.GetStatement("GUI_800", "Clean all records");
            mtsbtnListAll.Text = milp.GetStatement("GUI_800", "List all processed");
            mtsbtnClean.Text = milp.GetStatement("GUI_800", "Clean");
            mtsbtnClose.Text = milp.GetStatement("GUI_260", "Close");
        }

        private void ListAllProcessed()
        { 
            List<string> procFiles = m_fileRepository.FW_GetProcessedFilePaths();

            // Nothing is added for a null or empty result, and since the List handler has already
            // cleared the tree, it stays empty.
            if (procFiles == null || procFiles.Count == 0)
                return;

            List<string> procDirs = new List<string>();

            // extract directories only from the file paths found
            for (int i=0; i < procFiles.Count;i++)
            {
                // Several files in one folder collapse to a single entry, e.g. C:\In\a.txt and
                // C:\In\b.txt both give C:\In.
                string dir = Path.GetDirectoryName(procFiles[i]);
                if (!procDirs.Contains(dir))
                    procDirs.Add(dir);
            }

            // Create the root element (will be used if the new dir does not exist already in the tree)
            FrmResetFolderWatcherDir.FolderNode root = new FrmResetFolderWatcherDir.FolderNode(null, null);

            char[] sep = { '\\' };

            // All distinct directories are merged into one shared tree, so a common prefix such as
            // a drive becomes a single branch.
            for (int i = 0; i < procDirs.Count; i++)
            {
                string dir = procDirs[i];

                CreateNode(root, dir);
            }

            // The root has no name or path and is never shown; its children become the top-level
            // tree items.
            for (int i = 0; i < root.children.Count; i++)
            {
                AddNodes(root.children[i], null);
            }
        }

        /// <summary>
        /// Walks the directory's segments from the top, reusing a child with the same Name at each
        /// level and creating the missing ones, so C:\Data\In yields the chain C: (path C:), Data
        /// (C:\Data) and In (C:\Data\In).
        /// </summary>
        private void CreateNode(FrmResetFolderWatcherDir.FolderNode root, string dir)
        {
            FrmResetFolderWatcherDir.FolderNode node = SearchNode(root.children, dir);

            if (node != null)
                return;

            string tmpDir = dir;

            // get the root (with forward or backward slash
            string root2 = Path.GetPathRoot(tmpDir);

            FrmResetFolderWatcherDir.FolderNode tmpNode = null;

            // kind of hack because GetPathRoot does care about the network share (\\)
            bool isSharedPath = tmpDir.StartsWith(@"\\");

            // remove \\ for ShareFolder only
            if (isSharedPath)
                tmpDir = tmpDir.Remove(0, 2);

            // tokenize
            char[] sep = { '\\' };

            // For a share such as \\srv\share\x, the leading separators were removed, so the split
            // gives srv, share and x, and the first segment is then restored to \\srv; empty
            // entries from doubled or trailing separators are dropped.
            string[] tokenized = tmpDir.Split(sep, StringSplitOptions.RemoveEmptyEntries);

            // if first item is SharedFolder we need a special care here because it will not start with only one "\"
            if (tokenized.Length > 0 && isSharedPath)
                tokenized[0] = @"\\" + tokenized[0];

            // loop through each dir parts
            // add to existing if already exist or create a new entry

            for (int i = 0; i < tokenized.Length; i++)
            {
                string part = tokenized[i];

                // For the first segment the search runs over the root's children; after that, node
                // still refers to the previous level's node, which is the same object as tmpNode.
                node = (tmpNode == null ? root.children : node.children).Find(child => child.Name == part);

                if (node != null)
                { 
                    tmpNode = node;
                }
                else
                {
                    // A separator is appended before Path.Combine because combining a bare C: with
                    // Data would give the drive-relative C:Data instead of C:\Data; top-level
                    // nodes use the segment itself as their path.
                    node = new FrmResetFolderWatcherDir.FolderNode(part, (tmpNode == null ? part : Path.Combine(tmpNode.Path + "\\", part)));

                    if (tmpNode == null)
                        root.children.Add(node);
                    else
                        tmpNode.children.Add(node);

                    tmpNode = node;
                }
            }
        }

        /// <summary>
        /// Depth-first search over the given nodes and all their descendants for the first node
        /// whose Name equals term; returns null for a null or empty list or when nothing matches.
        /// </summary>
        private FrmResetFolderWatcherDir.FolderNode SearchNode(List<FrmResetFolderWatcherDir.FolderNode> root, string term)
        {
            if (root == null || root.Count == 0)
                return null;

            for (int i = 0; i < root.Count; i++)
            {
                FrmResetFolderWatcherDir.FolderNode tmpFound = null;

                if (root[i].Name == term)
                    return root[i];
                else
                {
                    tmpFound = SearchNode(root[i].children, term);

                    if (tmpFound != null)
                        return (tmpFound);
                }
            }

            return null;
        }

        /// <summary>
        /// Recursively mirrors a FolderNode and its descendants into the TreeView, adding at top
        /// level when parentNode is null; the Tag lets the check handler get the FolderNode back.
        /// </summary>
        private void AddNodes(FrmResetFolderWatcherDir.FolderNode curNode, TreeNode parentNode)
        {
            TreeNode node = new TreeNode(curNode.Name);
            node.Tag = curNode;

            if (parentNode != null)
                parentNode.Nodes.Add(node);
            else
                this.mttvecFolderTree.Nodes.Add(node);

            if (curNode.children.Count > 0)
            {
                for (int i = 0; i < curNode.children.Count; i++)
                {
                    AddNodes(curNode.children[i], node);
                }
            }
        }

        private void Save()
        { 
        }

        private void CleanAllRecords()
        {
            int counter = m_fileRepository.FW_CleanAllRecords();
        }

        private void CleanSelectedRecords()
        {
            int counter = 0;

            // Each checked folder is cleaned separately with a trailing separator, e.g. C:\Data
            // becomes C:\Data\, and only positive results are added to the total.
            for (int i = 0; i < _checkedList.Count; i++)
            {
                int d = m_fileRepository.FW_CleanRecordsUnder(_checkedList[i].Path + "\\");

                if (d > 0)
                    counter += d;
            }

            // The format receives the summed total as {0}.
            _uiService.MessageBox.Show(string.Format(milp != null ? milp.GetStatement("GUI_642", "{0} records deleted.") : "{0} records deleted.", counter));
        }

        private void mtsbtnListAll_Click(object sender, EventArgs e)
        {
            // Clearing the selection and disabling Clean before rebuilding keeps Clean from acting
            // on nodes of the previous tree.
            this.mttvecFolderTree.Nodes.Clear();
            this._checkedList.Clear();
            this.mtsbtnClean.Enabled = false;

            ListAllProcessed();
        }

        private void mtsbtnSelectFolder_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void mtsbtnClean_Click(object sender, EventArgs e)
        {
            CleanSelectedRecords();
        }

        private void mtsbtnCleanAllRecords_Click(object sender, EventArgs e)
        {
            CleanAllRecords();
        }

        private void mtsbtnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mttvecFolderTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // AddNodes sets a FolderNode as the Tag of every item it creates. Checking an item
            // records only that item; its child items keep their own check state.
            FrmResetFolderWatcherDir.FolderNode tmpNode = ((FrmResetFolderWatcherDir.FolderNode)e.Node.Tag);

            if (e.Node.Checked)
            {
                // The Contains check keeps each node at most once, even if the same item is
                // checked repeatedly.
                if (!_checkedList.Contains(tmpNode))
                    _checkedList.Add(tmpNode);
            }
            else
            {
                _checkedList.Remove(tmpNode);
            }

            this.mtsbtnClean.Enabled = _checkedList.Count > 0;
        }

        private void FrmResetFolderWatcherDir_FormClosing(object sender, FormClosingEventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Routine to dispose the form.
        /// </summary>
        /// <remarks></remarks>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, and then the base form
            // disposes itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mttvecFolderTree = new MtsTreeView();
            this.mtsbtnListAll = new MtsButton();
            this.mtsbtnClean = new MtsButton();
            this.mtsbtnClose = new MtsButton();
            this.mtslblBottomLine = new MtsLabel();
            this.mtsbtnSelectFolder = new MtsButton();
            this.mtslblLeftLine = new MtsLabel();
            this.mtsbtnCleanAllRecords = new MtsButton();
            this.SuspendLayout();
            // 
            // mttvecFolderTree
            // 
            this.mttvecFolderTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mttvecFolderTree.CheckBoxes = true;
            this.mttvecFolderTree.Location = new Point(184, 6);
            this.mttvecFolderTree.Name = "mttvecFolderTree";
            this.mttvecFolderTree.Size = new Size(336, 327);
            this.mttvecFolderTree.TabIndex = 0;
            this.mttvecFolderTree.AfterCheck += new TreeViewEventHandler(this.mttvecFolderTree_AfterCheck);
            // 
            // mtsbtnListAll
            // 
            this.mtsbtnListAll.Cursor = Cursors.Default;
            this.mtsbtnListAll.ImageAlign = ContentAlignment.BottomLeft;
            this.mtsbtnListAll.Location = new Point(7, 7);
            this.mtsbtnListAll.Name = "mtsbtnListAll";
            this.mtsbtnListAll.Size = new Size(171, 25);
            this.mtsbtnListAll.TabIndex = 5;
            this.mtsbtnListAll.Text = "List all processed";
            this.mtsbtnListAll.Click += new EventHandler(this.mtsbtnListAll_Click);
            // 
            // mtsbtnClean
            // 
            this.mtsbtnClean.Cursor = Cursors.Default;
            this.mtsbtnClean.Enabled = false;
            this.mtsbtnClean.ImageAlign = ContentAlignment.BottomLeft;
            this.mtsbtnClean.Location = new Point(7, 36);
            this.mtsbtnClean.Name = "mtsbtnClean";
            this.mtsbtnClean.Size = new Size(171, 25);
            this.mtsbtnClean.TabIndex = 6;
            this.mtsbtnClean.Text = "Clean";
            this.mtsbtnClean.Click += new EventHandler(this.mtsbtnClean_Click);
            // 
            // mtsbtnClose
            // 
            this.mtsbtnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.mtsbtnClose.Cursor = Cursors.Default;
            this.mtsbtnClose.ImageAlign = ContentAlignment.BottomLeft;
            this.mtsbtnClose.Location = new Point(430, 345);
            this.mtsbtnClose.Name = "mtsbtnClose";
            this.mtsbtnClose.Size = new Size(90, 25);
            this.mtsbtnClose.TabIndex = 7;
            this.mtsbtnClose.Text = "Close";
            this.mtsbtnClose.Click += new EventHandler(this.mtsbtnClose_Click);
            // 
            // mtslblBottomLine
            // 
            this.mtslblBottomLine.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mtslblBottomLine.BackColor = Color.FromArgb(100, 100, 100);
            this.mtslblBottomLine.Location = new Point(8, 339);
            this.mtslblBottomLine.Name = "mtslblBottomLine";
            this.mtslblBottomLine.Size = new Size(513, 2);
            this.mtslblBottomLine.TabIndex = 17;
            // 
            // mtsbtnSelectFolder
            // 
            this.mtsbtnSelectFolder.Cursor = Cursors.Default;
            this.mtsbtnSelectFolder.Enabled = false;
            this.mtsbtnSelectFolder.ImageAlign = ContentAlignment.BottomLeft;
            this.mtsbtnSelectFolder.Location = new Point(7, 196);
            this.mtsbtnSelectFolder.Name = "mtsbtnSelectFolder";
            this.mtsbtnSelectFolder.Size = new Size(146, 25);
            this.mtsbtnSelectFolder.TabIndex = 18;
            this.mtsbtnSelectFolder.Text = "Select folder";
            this.mtsbtnSelectFolder.Visible = false;
            this.mtsbtnSelectFolder.Click += new EventHandler(this.mtsbtnSelectFolder_Click);
            // 
            // mtslblLeftLine
            // 
            this.mtslblLeftLine.BackColor = Color.FromArgb(100, 100, 100);
            this.mtslblLeftLine.Location = new Point(8, 228);
            this.mtslblLeftLine.Name = "mtslblLeftLine";
            this.mtslblLeftLine.Size = new Size(146, 2);
            this.mtslblLeftLine.TabIndex = 19;
            this.mtslblLeftLine.Visible = false;
            // 
            // mtsbtnCleanAllRecords
            // 
            this.mtsbtnCleanAllRecords.Cursor = Cursors.Default;
            this.mtsbtnCleanAllRecords.ImageAlign = ContentAlignment.BottomLeft;
            this.mtsbtnCleanAllRecords.Location = new Point(7, 67);
            this.mtsbtnCleanAllRecords.Name = "mtsbtnCleanAllRecords";
            this.mtsbtnCleanAllRecords.Size = new Size(171, 25);
            this.mtsbtnCleanAllRecords.TabIndex = 20;
            this.mtsbtnCleanAllRecords.Text = "Clean all records";
            this.mtsbtnCleanAllRecords.Click += new EventHandler(this.mtsbtnCleanAllRecords_Click);
            // 
            // FrmResetFolderWatcherDir
            // 
            this.AutoScaleDimensions = new SizeF(7f, 14f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(526, 374);
            this.Controls.Add(this.mtsbtnCleanAllRecords);
            this.Controls.Add(this.mtslblLeftLine);
            this.Controls.Add(this.mtsbtnSelectFolder);
            this.Controls.Add(this.mtslblBottomLine);
            this.Controls.Add(this.mtsbtnClose);
            this.Controls.Add(this.mtsbtnClean);
            this.Controls.Add(this.mtsbtnListAll);
            this.Controls.Add(this.mttvecFolderTree);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmResetFolderWatcherDir";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FrmResetFolderWatcherDir";
            this.FormClosing += new FormClosingEventHandler(this.FrmResetFolderWatcherDir_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One directory segment in the merged tree: Name is the segment, Path is the full
        /// directory up to it, and children holds the next-level segments in insertion order.
        /// </summary>
        private class FolderNode
        {
            public string Name;
            public string Path;
            public List<FrmResetFolderWatcherDir.FolderNode> children;

            public FolderNode(string name, string full)
            {
                Name = name;
                Path = full;
                children = new List<FrmResetFolderWatcherDir.FolderNode>();
            }

            /// <summary>
            /// Returns the full directory rather than the single segment shown as the tree item
            /// text.
            /// </summary>
            public override string ToString()
            {
                return Path;
            }
        }
    }
}
