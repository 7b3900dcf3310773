namespace MyMarkdownViewer
{
    partial class MarkdownViewer
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkdownViewer));
            this.cMenu = new MyLib.WF.Component.MenuStripEx(this.components);
            this.cFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cFile_OpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cFile_OpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.cFile_Recent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cFile_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.cFile_Preview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cFile_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.cDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.cDisplay_Reload = new System.Windows.Forms.ToolStripMenuItem();
            this.cDisplay_ReloadDirectory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cDisplay_Zoom_Plus = new System.Windows.Forms.ToolStripMenuItem();
            this.cDisplay_Zoom_Minus = new System.Windows.Forms.ToolStripMenuItem();
            this.cDisplay_Zoom_Reset = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cDisplay_Sidebar = new System.Windows.Forms.ToolStripMenuItem();
            this.cDisplay_Statusbar = new System.Windows.Forms.ToolStripMenuItem();
            this.cTool = new System.Windows.Forms.ToolStripMenuItem();
            this.cTool_OpenEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.cTool_Setting = new System.Windows.Forms.ToolStripMenuItem();
            this.cTool_CSS = new System.Windows.Forms.ToolStripMenuItem();
            this.cCssGroupList = new MyLib.WF.Component.ToolStripComboBoxEx();
            this.cMDFileTree = new MyMarkdownViewer.Component.MDTreeView(this.components);
            this.cMDFileTreeMenu = new MyLib.WF.Component.ContextMenuStripEx();
            this.cMDFileTreeMenu_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.cMDFileTreeMenu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.cTreeViewIcon = new System.Windows.Forms.ImageList(this.components);
            this.cViewer = new MyLib.WF.Component.WebBrowserEx(this.components);
            this.cSplitter = new MyLib.WF.Component.SplitterEx(this.components);
            this.cStatus = new System.Windows.Forms.StatusStrip();
            this.cAppVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.cProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.cStatusMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.cDummy = new System.Windows.Forms.ToolStripStatusLabel();
            this.cZoomRate = new System.Windows.Forms.ToolStripStatusLabel();
            this.cMenu.SuspendLayout();
            this.cMDFileTreeMenu.SuspendLayout();
            this.cStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // cMenu
            // 
            this.cMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cFile,
            this.cDisplay,
            this.cTool,
            this.cCssGroupList});
            this.cMenu.Location = new System.Drawing.Point(0, 0);
            this.cMenu.Name = "cMenu";
            this.cMenu.Size = new System.Drawing.Size(650, 27);
            this.cMenu.TabIndex = 0;
            this.cMenu.Text = "menuStripEx1";
            // 
            // cFile
            // 
            this.cFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cFile_OpenFile,
            this.cFile_OpenFolder,
            this.cFile_Recent,
            this.toolStripSeparator1,
            this.cFile_Print,
            this.cFile_Preview,
            this.toolStripSeparator2,
            this.cFile_Exit});
            this.cFile.Name = "cFile";
            this.cFile.Size = new System.Drawing.Size(51, 23);
            this.cFile.Text = "File(&F)";
            // 
            // cFile_OpenFile
            // 
            this.cFile_OpenFile.Name = "cFile_OpenFile";
            this.cFile_OpenFile.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.cFile_OpenFile.Size = new System.Drawing.Size(213, 22);
            this.cFile_OpenFile.Text = "Open File";
            this.cFile_OpenFile.Click += new System.EventHandler(this.cFile_OpenFile_Click);
            // 
            // cFile_OpenFolder
            // 
            this.cFile_OpenFolder.Name = "cFile_OpenFolder";
            this.cFile_OpenFolder.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.O)));
            this.cFile_OpenFolder.Size = new System.Drawing.Size(213, 22);
            this.cFile_OpenFolder.Text = "Open Folder";
            this.cFile_OpenFolder.Click += new System.EventHandler(this.cFile_OpenFolder_Click);
            // 
            // cFile_Recent
            // 
            this.cFile_Recent.Name = "cFile_Recent";
            this.cFile_Recent.Size = new System.Drawing.Size(213, 22);
            this.cFile_Recent.Text = "Open Recent";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(210, 6);
            // 
            // cFile_Print
            // 
            this.cFile_Print.Name = "cFile_Print";
            this.cFile_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.cFile_Print.Size = new System.Drawing.Size(213, 22);
            this.cFile_Print.Text = "Print";
            this.cFile_Print.Click += new System.EventHandler(this.cFile_Print_Click);
            // 
            // cFile_Preview
            // 
            this.cFile_Preview.Name = "cFile_Preview";
            this.cFile_Preview.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.P)));
            this.cFile_Preview.Size = new System.Drawing.Size(213, 22);
            this.cFile_Preview.Text = "Preview";
            this.cFile_Preview.Click += new System.EventHandler(this.cFile_Preview_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(210, 6);
            // 
            // cFile_Exit
            // 
            this.cFile_Exit.Name = "cFile_Exit";
            this.cFile_Exit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.cFile_Exit.Size = new System.Drawing.Size(213, 22);
            this.cFile_Exit.Text = "Exit(X)";
            this.cFile_Exit.Click += new System.EventHandler(this.cFile_Exit_Click);
            // 
            // cDisplay
            // 
            this.cDisplay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cDisplay_Reload,
            this.cDisplay_ReloadDirectory,
            this.toolStripSeparator3,
            this.cDisplay_Zoom_Plus,
            this.cDisplay_Zoom_Minus,
            this.cDisplay_Zoom_Reset,
            this.toolStripSeparator4,
            this.cDisplay_Sidebar,
            this.cDisplay_Statusbar});
            this.cDisplay.Name = "cDisplay";
            this.cDisplay.Size = new System.Drawing.Size(57, 23);
            this.cDisplay.Text = "Display";
            // 
            // cDisplay_Reload
            // 
            this.cDisplay_Reload.Name = "cDisplay_Reload";
            this.cDisplay_Reload.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.cDisplay_Reload.Size = new System.Drawing.Size(233, 22);
            this.cDisplay_Reload.Text = "Reload";
            this.cDisplay_Reload.Click += new System.EventHandler(this.cDisplay_Reload_Click);
            // 
            // cDisplay_ReloadDirectory
            // 
            this.cDisplay_ReloadDirectory.Name = "cDisplay_ReloadDirectory";
            this.cDisplay_ReloadDirectory.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.R)));
            this.cDisplay_ReloadDirectory.Size = new System.Drawing.Size(233, 22);
            this.cDisplay_ReloadDirectory.Text = "Reload Directory";
            this.cDisplay_ReloadDirectory.Click += new System.EventHandler(this.cDisplay_ReloadDirectory_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(230, 6);
            // 
            // cDisplay_Zoom_Plus
            // 
            this.cDisplay_Zoom_Plus.Name = "cDisplay_Zoom_Plus";
            this.cDisplay_Zoom_Plus.ShortcutKeyDisplayString = "Ctrl +";
            this.cDisplay_Zoom_Plus.ShortcutKeys = ((System.Windows.Forms.Keys)(((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.F17) 
            | System.Windows.Forms.Keys.Control)));
            this.cDisplay_Zoom_Plus.Size = new System.Drawing.Size(233, 22);
            this.cDisplay_Zoom_Plus.Text = "Zoom(+)";
            this.cDisplay_Zoom_Plus.Click += new System.EventHandler(this.cDisplay_Zoom_Plus_Click);
            // 
            // cDisplay_Zoom_Minus
            // 
            this.cDisplay_Zoom_Minus.Name = "cDisplay_Zoom_Minus";
            this.cDisplay_Zoom_Minus.ShortcutKeyDisplayString = "Ctrl -";
            this.cDisplay_Zoom_Minus.ShortcutKeys = ((System.Windows.Forms.Keys)(((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.ShiftKey) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.F17) 
            | System.Windows.Forms.Keys.Control)));
            this.cDisplay_Zoom_Minus.Size = new System.Drawing.Size(233, 22);
            this.cDisplay_Zoom_Minus.Text = "Zoom(-)";
            this.cDisplay_Zoom_Minus.Click += new System.EventHandler(this.cDisplay_Zoom_Minus_Click);
            // 
            // cDisplay_Zoom_Reset
            // 
            this.cDisplay_Zoom_Reset.Name = "cDisplay_Zoom_Reset";
            this.cDisplay_Zoom_Reset.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.ShiftKey | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.cDisplay_Zoom_Reset.Size = new System.Drawing.Size(233, 22);
            this.cDisplay_Zoom_Reset.Text = "Zoom(Reset)";
            this.cDisplay_Zoom_Reset.Click += new System.EventHandler(this.cDisplay_Zoom_Reset_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(230, 6);
            // 
            // cDisplay_Sidebar
            // 
            this.cDisplay_Sidebar.Checked = true;
            this.cDisplay_Sidebar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cDisplay_Sidebar.Name = "cDisplay_Sidebar";
            this.cDisplay_Sidebar.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.B)));
            this.cDisplay_Sidebar.Size = new System.Drawing.Size(233, 22);
            this.cDisplay_Sidebar.Text = "Sidebar";
            this.cDisplay_Sidebar.Click += new System.EventHandler(this.cDisplay_Sidebar_Click);
            // 
            // cDisplay_Statusbar
            // 
            this.cDisplay_Statusbar.Checked = true;
            this.cDisplay_Statusbar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cDisplay_Statusbar.Name = "cDisplay_Statusbar";
            this.cDisplay_Statusbar.Size = new System.Drawing.Size(233, 22);
            this.cDisplay_Statusbar.Text = "Statusbar";
            this.cDisplay_Statusbar.Click += new System.EventHandler(this.cDisplay_Statusbar_Click);
            // 
            // cTool
            // 
            this.cTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cTool_OpenEditor,
            this.cTool_Setting,
            this.cTool_CSS});
            this.cTool.Name = "cTool";
            this.cTool.Size = new System.Drawing.Size(55, 23);
            this.cTool.Text = "Tool(&T)";
            // 
            // cTool_OpenEditor
            // 
            this.cTool_OpenEditor.Name = "cTool_OpenEditor";
            this.cTool_OpenEditor.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.cTool_OpenEditor.Size = new System.Drawing.Size(182, 22);
            this.cTool_OpenEditor.Text = "Open Editor";
            this.cTool_OpenEditor.Click += new System.EventHandler(this.cTool_OpenEditor_Click);
            // 
            // cTool_Setting
            // 
            this.cTool_Setting.Name = "cTool_Setting";
            this.cTool_Setting.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.S)));
            this.cTool_Setting.Size = new System.Drawing.Size(182, 22);
            this.cTool_Setting.Text = "Setting";
            this.cTool_Setting.Click += new System.EventHandler(this.cTool_Setting_Click);
            // 
            // cTool_CSS
            // 
            this.cTool_CSS.Name = "cTool_CSS";
            this.cTool_CSS.Size = new System.Drawing.Size(182, 22);
            this.cTool_CSS.Text = "CSS";
            this.cTool_CSS.Click += new System.EventHandler(this.cTool_CSS_Click);
            // 
            // cCssGroupList
            // 
            this.cCssGroupList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cCssGroupList.Name = "cCssGroupList";
            this.cCssGroupList.Size = new System.Drawing.Size(121, 23);
            this.cCssGroupList.SelectedIndexChanged += new System.EventHandler(this.cCssGroupList_SelectedIndexChanged);
            // 
            // cMDFileTree
            // 
            this.cMDFileTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cMDFileTree.ContextMenuStrip = this.cMDFileTreeMenu;
            this.cMDFileTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.cMDFileTree.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cMDFileTree.ImageIndex = 0;
            this.cMDFileTree.ImageList = this.cTreeViewIcon;
            this.cMDFileTree.Location = new System.Drawing.Point(0, 27);
            this.cMDFileTree.Name = "cMDFileTree";
            this.cMDFileTree.SelectedImageIndex = 0;
            this.cMDFileTree.ShowHiddenFiles = false;
            this.cMDFileTree.Size = new System.Drawing.Size(156, 383);
            this.cMDFileTree.TabIndex = 2;
            this.cMDFileTree.MDFileSelected += new MyMarkdownViewer.Component.MDTreeView.MDFileSelectedEventHandler(this.cMDFileTree_MDFileSelected);
            // 
            // cMDFileTreeMenu
            // 
            this.cMDFileTreeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMDFileTreeMenu_Add,
            this.cMDFileTreeMenu_Delete});
            this.cMDFileTreeMenu.Name = "cMDFileTreeMenu";
            this.cMDFileTreeMenu.Size = new System.Drawing.Size(153, 70);
            this.cMDFileTreeMenu.Opening += new System.ComponentModel.CancelEventHandler(this.cMDFileTreeMenu_Opening);
            // 
            // cMDFileTreeMenu_Add
            // 
            this.cMDFileTreeMenu_Add.Name = "cMDFileTreeMenu_Add";
            this.cMDFileTreeMenu_Add.Size = new System.Drawing.Size(152, 22);
            this.cMDFileTreeMenu_Add.Text = "Add";
            this.cMDFileTreeMenu_Add.Click += new System.EventHandler(this.cMDFileTreeMenu_Add_Click);
            // 
            // cMDFileTreeMenu_Delete
            // 
            this.cMDFileTreeMenu_Delete.Name = "cMDFileTreeMenu_Delete";
            this.cMDFileTreeMenu_Delete.Size = new System.Drawing.Size(152, 22);
            this.cMDFileTreeMenu_Delete.Text = "Delete";
            this.cMDFileTreeMenu_Delete.Click += new System.EventHandler(this.cMDFileTreeMenu_Delete_Click);
            // 
            // cTreeViewIcon
            // 
            this.cTreeViewIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("cTreeViewIcon.ImageStream")));
            this.cTreeViewIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.cTreeViewIcon.Images.SetKeyName(0, "file.ico");
            this.cTreeViewIcon.Images.SetKeyName(1, "file_selected.ico");
            this.cTreeViewIcon.Images.SetKeyName(2, "folder.ico");
            this.cTreeViewIcon.Images.SetKeyName(3, "folder_selected.ico");
            // 
            // cViewer
            // 
            this.cViewer.BlockFileDrop = false;
            this.cViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cViewer.Location = new System.Drawing.Point(159, 27);
            this.cViewer.MinimumSize = new System.Drawing.Size(20, 20);
            this.cViewer.Name = "cViewer";
            this.cViewer.Size = new System.Drawing.Size(491, 383);
            this.cViewer.TabIndex = 3;
            this.cViewer.FileDrop += new MyLib.WF.Component.WebBrowserEx.FilesDropEventHandler(this.cViewer_FileDrop);
            this.cViewer.HttpLinkClick += new MyLib.WF.Component.WebBrowserEx.HttpLinkClickEventHandler(this.cViewer_HttpLinkClick);
            // 
            // cSplitter
            // 
            this.cSplitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cSplitter.Location = new System.Drawing.Point(156, 27);
            this.cSplitter.Name = "cSplitter";
            this.cSplitter.Size = new System.Drawing.Size(3, 383);
            this.cSplitter.TabIndex = 4;
            this.cSplitter.TabStop = false;
            // 
            // cStatus
            // 
            this.cStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cAppVersion,
            this.cProgress,
            this.cStatusMessage,
            this.cDummy,
            this.cZoomRate});
            this.cStatus.Location = new System.Drawing.Point(0, 410);
            this.cStatus.Name = "cStatus";
            this.cStatus.Size = new System.Drawing.Size(650, 22);
            this.cStatus.TabIndex = 5;
            this.cStatus.Text = "statusStrip1";
            // 
            // cAppVersion
            // 
            this.cAppVersion.Name = "cAppVersion";
            this.cAppVersion.Size = new System.Drawing.Size(61, 17);
            this.cAppVersion.Text = "ver. 0.0.0.0";
            // 
            // cProgress
            // 
            this.cProgress.MarqueeAnimationSpeed = 50;
            this.cProgress.Name = "cProgress";
            this.cProgress.Size = new System.Drawing.Size(100, 16);
            this.cProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.cProgress.Visible = false;
            // 
            // cStatusMessage
            // 
            this.cStatusMessage.Name = "cStatusMessage";
            this.cStatusMessage.Size = new System.Drawing.Size(10, 17);
            this.cStatusMessage.Text = " ";
            // 
            // cDummy
            // 
            this.cDummy.Name = "cDummy";
            this.cDummy.Size = new System.Drawing.Size(489, 17);
            this.cDummy.Spring = true;
            this.cDummy.Text = " ";
            // 
            // cZoomRate
            // 
            this.cZoomRate.Name = "cZoomRate";
            this.cZoomRate.Size = new System.Drawing.Size(75, 17);
            this.cZoomRate.Text = "Zoom : 100%";
            // 
            // MarkdownViewer
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(650, 432);
            this.Controls.Add(this.cViewer);
            this.Controls.Add(this.cSplitter);
            this.Controls.Add(this.cMDFileTree);
            this.Controls.Add(this.cMenu);
            this.Controls.Add(this.cStatus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.cMenu;
            this.Name = "MarkdownViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MarkdownViewer";
            this.FilesDragEnter += new MyLib.WF.Component.FormEx.FilesDragEnterEventHandler(this.MarkdownViewer_FilesDragEnter);
            this.FilesDragDrop += new MyLib.WF.Component.FormEx.FilesDragDropEventHandler(this.MarkdownViewer_FilesDragDrop);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MarkdownViewer_FormClosed);
            this.Load += new System.EventHandler(this.MarkdownViewer_Load);
            this.cMenu.ResumeLayout(false);
            this.cMenu.PerformLayout();
            this.cMDFileTreeMenu.ResumeLayout(false);
            this.cStatus.ResumeLayout(false);
            this.cStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private MyLib.WF.Component.MenuStripEx cMenu;
        private Component.MDTreeView cMDFileTree;
        private MyLib.WF.Component.WebBrowserEx cViewer;
        private MyLib.WF.Component.SplitterEx cSplitter;
        private System.Windows.Forms.ToolStripMenuItem cFile;
        private System.Windows.Forms.ToolStripMenuItem cFile_OpenFile;
        private System.Windows.Forms.ToolStripMenuItem cFile_OpenFolder;
        private System.Windows.Forms.ToolStripMenuItem cFile_Recent;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem cFile_Print;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem cFile_Exit;
        private System.Windows.Forms.ToolStripMenuItem cDisplay;
        private System.Windows.Forms.ToolStripMenuItem cDisplay_Reload;
        private System.Windows.Forms.ToolStripMenuItem cTool;
        private System.Windows.Forms.ToolStripMenuItem cTool_OpenEditor;
        private System.Windows.Forms.ToolStripMenuItem cTool_Setting;
        private System.Windows.Forms.ToolStripMenuItem cTool_CSS;
        private MyLib.WF.Component.ToolStripComboBoxEx cCssGroupList;
        private System.Windows.Forms.StatusStrip cStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem cDisplay_Zoom_Plus;
        private System.Windows.Forms.ToolStripMenuItem cDisplay_Zoom_Minus;
        private System.Windows.Forms.ToolStripMenuItem cDisplay_Zoom_Reset;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem cDisplay_Sidebar;
        private System.Windows.Forms.ToolStripMenuItem cDisplay_Statusbar;
        private System.Windows.Forms.ToolStripStatusLabel cStatusMessage;
        private System.Windows.Forms.ImageList cTreeViewIcon;
        private System.Windows.Forms.ToolStripMenuItem cFile_Preview;
        private System.Windows.Forms.ToolStripProgressBar cProgress;
        private System.Windows.Forms.ToolStripStatusLabel cDummy;
        private System.Windows.Forms.ToolStripStatusLabel cZoomRate;
        private System.Windows.Forms.ToolStripStatusLabel cAppVersion;
        private System.Windows.Forms.ToolStripMenuItem cDisplay_ReloadDirectory;
        private MyLib.WF.Component.ContextMenuStripEx cMDFileTreeMenu;
        private System.Windows.Forms.ToolStripMenuItem cMDFileTreeMenu_Add;
        private System.Windows.Forms.ToolStripMenuItem cMDFileTreeMenu_Delete;
    }
}
