/*
 * Shows a directory tree of Markdown files and reports picked files through MDFileSelected.
 * ShowList builds the whole tree at once: AddChildren recurses through every subdirectory and
 * skips hidden names unless ShowHiddenFiles is set. Selecting a node runs AfterSelect, which
 * raises MDFileSelected for files and toggles directories open or closed. A right mouse button
 * press selects the node under the pointer while the _skipSelectedEvent flag makes AfterSelect
 * return early, so a right-click selection does not open a file or toggle a directory.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Security.Permissions;
using MyLib.WF.Component;
using MyLib.File;

namespace MyMarkdownViewer.Component
{
    /// <summary>
    /// Markdown用ファイルのツリー
    /// </summary>
    public class MDTreeView : TreeViewEx
    {
        /// <summary>
        /// ファイルが選択された時のイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="file"></param>
        public delegate void MDFileSelectedEventHandler(object sender, FileOperator file);

        /// <summary>
        /// ファイルが選択された
        /// </summary>
        public event MDFileSelectedEventHandler MDFileSelected;

        //===============================================================
        #region プロパティ

        /// <summary>
        /// 隠しファイルを表示する
        /// </summary>
        public bool ShowHiddenFiles { get; set; }
        #endregion

        //===============================================================
        #region コンテキスト
        /// <summary>
        /// ファイルを選択オブジェクトをスキップする
        /// </summary>
        private bool _skipSelectedEvent = false;
        #endregion

        //===============================================================
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MDTreeView() : base()
        {
            InitializeComponent();
            Initialize();
        }
        /// <summary>
        /// Holds components owned by this control; InitializeComponent creates it and Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="container"></param>
        public MDTreeView(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            // The container added above now owns this control and disposes it when the container
            // itself is disposed.
            InitializeComponent();
            Initialize();
        }
        #endregion

        //===============================================================
        #region アクション

        /// <summary>
        /// 項目がクリックされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MDTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }

        /// <summary>
        /// 項目が展開された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MDTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// ツリー項目が展開される前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MDTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
        }

        /// <summary>
        /// ツリー項目が選択された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MDTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Set only by TreeViewEx_MouseDown around a right-click selection; the flag is cleared
            // here so the next normal selection is handled again.
            if (_skipSelectedEvent)
            {
                _skipSelectedEvent = false;
                return;
            }

            // Precondition: every node in the tree is an MDTreeNode, as ShowList, AddChild and
            // AddChildren add; for any other node type the as cast yields null.
            var node = e.Node as MDTreeNode;

            if (node.IsFile)
            {
                // ファイルならイベントを呼び出す
                if (MDFileSelected != null)
                {
                    // Only file nodes raise the event; selecting a directory goes to the branch
                    // below instead.
                    MDFileSelected(this, node.GetFileOperator());
                }
            }
            else
            {
                // ディレクトリなら開く
                // 展開中なら閉じる
                if (node.IsExpanded)
                {
                    // Selecting an already expanded directory closes it and all its descendants,
                    // so selection works as an open and close toggle.
                    node.Collapse(true);
                    return;
                }

                // 子ノードが1件もなかったら
                // ファイル一覧を作成
                if (node.Nodes.Count == 0)
                {
                    // ShowList already loaded children recursively, so this only re-reads
                    // directories that showed no children, such as an empty folder or one whose
                    // entries were all hidden.
                    AddChildren(node);
                }

                node.Expand();
            }
        }

        /// <summary>
        /// 右クリックで項目を選択する
        /// イベントは実行しない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TreeViewEx_MouseDown(object sender, MouseEventArgs e)
        {
            // The flag is set before assigning SelectedNode because that assignment raises
            // AfterSelect synchronously when the selection changes; it is reset afterwards because
            // no AfterSelect runs when the node under the pointer is already selected.
            if (e.Button == MouseButtons.Right)
            {
                _skipSelectedEvent = true;
                this.SelectedNode = this.GetNodeAt(e.X, e.Y);
                _skipSelectedEvent = false;
            }
        }
        #endregion

        //===============================================================
        #region パブリック

        /// <summary>
        /// ディレクトリを一覧表示する
        /// </summary>
        /// <param name="rootDir"></param>
        public void ShowList(DirectoryOperator rootDir)
        {
            // With hidden files off, a hidden-named root makes this return before Nodes.Clear, so
            // the tree keeps what it showed before.
            if (!ShowHiddenFiles)
            {
                if (rootDir.IsHiddenName)
                {
                    return;
                }
            }

            Nodes.Clear();

            MDTreeNode root = new MDTreeNode(rootDir);
            Nodes.Add(root);
            AddChildren(root);

            // Assigning the new root as the selection raises AfterSelect, whose directory branch
            // expands the root.
            SelectedNode = root;
        }

        /// <summary>
        /// 選択ノードの子オブジェクトを追加する
        /// </summary>
        /// <param name="filePath"></param>
        public MDTreeNode AddChild(string filePath)
        {
            // Precondition: SelectedNode is set, because the new node is added under it. Only
            // files are added; a directory path returns null before any node is made.
            FileUtil file = FileUtil.Create(filePath);
            if (file.IsDirectory)
            {
                // ディレクトリは非対応
                return null;
            }

            MDTreeNode node = new MDTreeNode(file);
            SelectedNode.Nodes.Add(node);
            return node;
        }

        /// <summary>
        /// 引数で指定したノードを削除する
        /// </summary>
        /// <param name="node"></param>
        public void RemoveChild(MDTreeNode node)
        {
            // Removes the node from whichever parent holds it, nested or at the top level.
            node.Remove();
        }
        #endregion

        //===============================================================
        #region システム

        /// <summary>
        /// ノードの子要素を追加する
        /// </summary>
        /// <param name="parent"></param>
        private void AddChildren(MDTreeNode parent)
        {
            // Parent must be a directory node, since GetDirectoryOperator returns null for a file.
            // ParseChildren must run before Children is read, and it receives a one-item list
            // holding the Markdown extension constant.
            DirectoryOperator dir = parent.GetDirectoryOperator();
            dir.ParseChildren(false, new List<string>() { Util.Extension.Markdown });

            foreach (FileUtil file in dir.Children)
            {
                if (!ShowHiddenFiles)
                {
                    if (file.IsHiddenName)
                    {
                        continue;
                    }
                }

                MDTreeNode child = new MDTreeNode(file);
                parent.Nodes.Add(child);

                // Recursion goes through every visible subdirectory, so one ShowList call reads
                // the whole tree below the root before it returns.
                if (file.IsDirectory)
                {
                    AddChildren(child);
                }
            }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Initialize()
        {
            // イベントを設定する
            this.NodeMouseClick += new TreeNodeMouseClickEventHandler(MDTreeView_NodeMouseClick);
            this.BeforeExpand += new TreeViewCancelEventHandler(MDTreeView_BeforeExpand);
            this.AfterExpand += new TreeViewEventHandler(MDTreeView_AfterExpand);
            this.AfterSelect += new TreeViewEventHandler(MDTreeView_AfterSelect);
            // MouseDown is what sets _skipSelectedEvent for right-clicks; without this handler,
            // right-click selections would open files the way left-clicks do.
            this.MouseDown += new MouseEventHandler(this.TreeViewEx_MouseDown);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components exists only after InitializeComponent, which both constructors call; the
            // null check covers disposal before that point.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
