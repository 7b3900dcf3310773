/*
 * Runs the main viewer window. Every way of opening content (dropping on the form, dropping on the
 * browser pane, the open dialogs, the recent-files menu and picking a file in the side tree) ends
 * in one of three routines chosen by the kind of path. A folder is listed in the side tree. A
 * markdown file goes through FileManager in two asynchronous steps, whose callbacks chain from
 * markdown preparation to HTML generation and then navigate the browser. An archive is extracted
 * to a folder, and that folder is then listed. The open file, its cache file, the open folder and
 * the archive flag are fields shared by the callbacks and by the reload, editor and CSS handlers.
 * SetWaitStyle disables the form at the start of each asynchronous step, and the last callback of
 * each chain, or any failure branch, enables it again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using MyLib.Util;
using MyLib.WF.Component;
using MyLib;
using MyLib.File;

using MyMarkdownViewer.Util;
using MyMarkdownViewer.Component;
using MyMarkdownViewer.Data;

namespace MyMarkdownViewer
{
    /// <summary>
    /// markdown viewerメインフォーム
    /// </summary>
    public partial class MarkdownViewer : FormEx
    {
        /// <summary>
        /// Holds the format for the zoom label in the status bar. For example, a ZoomRate of 125
        /// gives "zoom : 125%". This text replaces the designer's initial label on the first zoom
        /// action.
        /// </summary>
        private static class Constant
        {
            public const string ZoomFormat = "zoom : {0}%";
        }

        /// <summary>
        /// Assigned in InitializeForm, so any handler that uses it must not run before the form's
        /// Load event.
        /// </summary>
        private FileManager _fileManager = null;

        /// <summary>
        /// Collects every generated HTML page so FormClosed can delete them. An entry is added on
        /// each successful generation, so reloading the same note adds it again.
        /// </summary>
        private List<FileOperator> _temporaryHtml = new List<FileOperator>();

        /// <summary>
        /// True while the shown content comes from an extracted archive. OnPreparedHTMLFile reads
        /// it to choose the window title and to decide whether Open Editor is enabled. Every
        /// non-archive open path sets it back to false first.
        /// </summary>
        private bool _isMMV = false;
        /// <summary>
        /// The markdown file shown last. Reload and Open Editor reconvert it. It is replaced only
        /// when preparation succeeds.
        /// </summary>
        private FileOperator _currentMdFile = null;
        /// <summary>
        /// The cache file paired with the current markdown file. The CSS handler regenerates HTML
        /// only when both this and the current markdown file are set.
        /// </summary>
        private FileOperator _currentCacheFile = null;
        /// <summary>
        /// The folder listed in the side tree. While it is null, ConvertToHtml clears the tree, so
        /// a file opened by itself does not leave a stale list behind.
        /// </summary>
        private DirectoryOperator _currentDirectory = null;
        /// <summary>
        /// The file whose name (for an archive) or full path (otherwise) becomes the window title.
        /// </summary>
        private MyLib.File.FileOperator _source = null;
        /// <summary>
        /// Stays false until InitializeForm finishes. This keeps the selection changes made while
        /// filling the CSS list at startup from saving settings or regenerating pages.
        /// </summary>
        private bool _isLoad = false;

        public MarkdownViewer()
        {
            // Only builds the designer controls. Settings, menus and the file manager are set up
            // later in InitializeForm, which the Load event runs.
            InitializeComponent();
        }


        #region 画面処理

        private void MarkdownViewer_Load(object sender, EventArgs e)
        {
            LogUtil.Enter();
            InitializeForm();
            LogUtil.Exit();
        }


        /// <summary>
        /// Accepts a drag as soon as one dropped item is a folder or has the markdown or archive
        /// extension. It stops at the first match, and an empty list is refused.
        /// </summary>
        private bool MarkdownViewer_FilesDragEnter(object sender, DragEventArgsEx args)
        {
            bool result = false;

            foreach (string file in args.Files)
            {
                FileUtil info = FileUtil.Create(file);
                if(info.IsDirectory)
                {
                    // 一つでもフォルダがあったらtrueを返す
                    result = true;
                    break;
                }

                if (info.Extension.Equals(Extension.Markdown) || info.Extension.Equals(Extension.MarkdownArchive))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }


        /// <summary>
        /// Opens only the first usable item of a multi-item drop. For example, dropping [a.txt,
        /// b.md] skips a.txt, converts b.md and records b.md as recent. filePath is set back to
        /// empty after each unusable item, so a drop with no usable item records nothing. This path
        /// leaves the open folder as it is, so a dropped markdown file keeps the current tree.
        /// </summary>
        private void MarkdownViewer_FilesDragDrop(object sender, DragEventArgsEx args)
        {
            this._isMMV = false;

            string filePath = "";
            foreach (string file in args.Files)
            {
                filePath = file;
                FileUtil info = FileUtil.Create(file);

                if (info.IsDirectory)
                {
                    // ディレクトリのみを認めて一度きりのドラッグドロップに対して一回のみの処理を行う
                    this.ShowMdList((DirectoryOperator)info);
                    break;
                }
                else if (info.Extension.Equals(Extension.Markdown))
                {
                    this.ConvertToHtml((FileOperator)info);
                    break;
                }
                else if (info.Extension.Equals(Extension.MarkdownArchive))
                {
                    this.ExtractMMV((FileOperator)info);
                    break;
                }

                // 該当なし
                filePath = "";
            }

            // 最近開いたファイル一覧に追加
            if (0 < filePath.Length)
            {
                this.AddOpenRecent(filePath);
            }
        }


        /// <summary>
        /// フォーム閉じた後の処理
        /// <remarks>
        /// 表示用に生成した一時HTMLファイルを削除する
        /// </remarks>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MarkdownViewer_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Deletes each page registered in OnPreparedHTMLFile. These pages are only needed
            // while the window is open.
            foreach(FileOperator fo in this._temporaryHtml)
            {
                fo.Delete();
            }
        }


        /// <summary>
        /// クライアント領域左側に表示したファイルリストのファイル選択時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="file">選択されたファイル</param>
        private void cMDFileTree_MDFileSelected(object sender, FileOperator file)
        {
            // Keeps the current folder listing, because the tree that raised the event is that
            // folder's list.
            this.ConvertToHtml(file);
        }


        /// <summary>
        /// ファイルドロップ時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="file">ドロップしたファイル</param>
        private bool cViewer_FileDrop(object sender, string file)
        {
            // BlockFileDrop is set before each navigation the form starts itself. The first
            // FileDrop after such a navigation is ignored here, and the flag is cleared so later
            // real drops are handled.
            if(this.cViewer.BlockFileDrop)
            {
                /*** webブラウザへのドロップを無視するモード ***/
                LogUtil.Debug("now blocking file drop");
                this.cViewer.BlockFileDrop = false;
                return false;
            }

            this._isMMV = false;
            // Starts as true and becomes false only for an unsupported kind of file. False is also
            // returned while drops are blocked.
            bool result = true;
            try
            {
                // Clearing the folder before opening makes ConvertToHtml empty the tree for a
                // single dropped file.
                this._currentDirectory = null;

                FileUtil info = FileUtil.Create(file);

                if (info.IsDirectory)
                {
                    this.ShowMdList((DirectoryOperator)info);
                }
                else if (info.Extension.Equals(Extension.Markdown))
                {
                    this.ConvertToHtml((FileOperator)info);
                }
                else if (info.Extension.Equals(Extension.MarkdownArchive))
                {
                    this.ExtractMMV((FileOperator)info);
                }
                else
                {
                    result = false;
                }

                // 最近開いたファイル一覧に追加
                if (result)
                {
                    this.AddOpenRecent(file);
                }
            }
            catch (Exception e)
            {
                // Exceptions from opening are only written to the console, so the drop handler
                // never throws back into the browser control.
                Console.Out.WriteLine(e.Message);
            }

            return result;
        }


        /// <summary>
        /// HTTPリンククリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="url">URL</param>
        private bool cViewer_HttpLinkClick(object sender, string url)
        {
            // Becomes true only when the launch call returns without throwing. The value
            // RunApplication returns is not examined here.
            bool ret = false;
            try
            {
                // 既定のブラウザで開く
                MyLibUtil.RunApplication(url, false);
                ret = true;
            }
            catch (Exception ex)
            {
                MyLib.Util.LogUtil.Critical(ex);
            }

            return ret;
        }
        #endregion


        #region メニュー


        /// <summary>
        /// ファイルを開くメニュー -> OpenFileDialogからファイル選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cFile_OpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.FileName = "";
            ofd.Filter = string.Format("MDファイル(*.{0})|*.{0}|MMVファイル(*.{1})|*.{1}", Extension.Markdown, Extension.MarkdownArchive);
            ofd.FilterIndex = 0;
            ofd.Title = "開くファイルを選択してください";
            ofd.RestoreDirectory = true;
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            // Several files may be selected, but only ofd.FileName, the first selected file, is
            // opened.
            ofd.Multiselect = true;

            if (DialogResult.OK == ofd.ShowDialog())
            {
                // Setting the folder to null makes ConvertToHtml clear the side tree for a
                // single-file open.
                this._currentDirectory = null;

                this._isMMV = false;
                FileOperator fo = new FileOperator(ofd.FileName);
                // Any extension other than the archive one, including anything typed past the
                // filter, is handed to ConvertToHtml as markdown.
                if (fo.Extension.Equals(Extension.MarkdownArchive))
                {
                    this.ExtractMMV(fo);
                }
                else
                {
                    this.ConvertToHtml(fo);
                }

                // 最近開いたファイル一覧に追加
                this.AddOpenRecent(ofd.FileName);
            }
        }


        /// <summary>
        /// ファイルを開くメニュー -> FolderBrowserDialogからフォルダ選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cFile_OpenFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            fbd.Description = "フォルダを指定してください。";
            fbd.RootFolder = System.Environment.SpecialFolder.MyComputer;
            fbd.SelectedPath = Environment.CurrentDirectory;
            fbd.ShowNewFolderButton = false;

            if (DialogResult.OK == fbd.ShowDialog(this))
            {
                this._isMMV = false;
                // ShowMdList records the folder as current, so Reload Directory works on it
                // afterwards.
                this.ShowMdList(new DirectoryOperator(fbd.SelectedPath));

                this.AddOpenRecent(fbd.SelectedPath);
            }
        }

        /// <summary>
        /// ファイルを開くメニュー -> ファイル履歴から開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cFile_OpenRecent_Click(object sender, EventArgs e)
        {
            this._isMMV = false;
            // The menu item's Tag holds the full path stored when the recent menu was built. A
            // path gone since then opens nothing.
            FileUtil info;
            try
            {
                info = FileUtil.Create(((ToolStripMenuItem)sender).Tag.ToString());
            }
            catch (MyLib.UserException.FileNotFoundException ex)
            {
                LogUtil.Critical(ex);
                return;
            }

            if (info.IsDirectory)
            {
                this.ShowMdList((DirectoryOperator)info);
            }
            else if (info.Extension.Equals(Extension.Markdown))
            {
                this.ConvertToHtml((FileOperator)info);
            }
            else if (info.Extension.Equals(Extension.MarkdownArchive))
            {
                this.ExtractMMV((FileOperator)info);
            }
            else
            {
                Console.Out.WriteLine("do nothing");
                return;
            }

            // The path is recorded again only after a supported open, which also rebuilds the
            // recent menu.
            this.AddOpenRecent(((ToolStripMenuItem)sender).Tag.ToString());
        }


        /// <summary>
        /// 印刷するメニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cFile_Print_Click(object sender, EventArgs e)
        {
            this.cViewer.ShowPrintDialog();
        }


        private void cFile_Preview_Click(object sender, EventArgs e)
        {
            this.cViewer.ShowPrintPreviewDialog();
        }

        /// <summary>
        /// アプリを終了するメニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cFile_Exit_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing the main window ends Application.Run, and unlike Application.Exit under
                // Mono it raises FormClosed, which deletes the generated pages.
                this.Close();
            }
            catch (Exception ex)
            {
                MyLib.Util.LogUtil.Critical(ex);
            }
        }


        /// <summary>
        /// 表示の更新メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cDisplay_Reload_Click(object sender, EventArgs e)
        {
            if( null != this._currentMdFile)
            {
                // Scroll position is saved before the page is rebuilt. UpdateFileInfo refreshes
                // the file's details, so edits made on disk are picked up by the conversion.
                this.cViewer.SaveScrollTop();
                this._currentMdFile.UpdateFileInfo();
                this.ConvertToHtml(this._currentMdFile);
            }
        }


        private void cDisplay_ReloadDirectory_Click(object sender, EventArgs e)
        {
            // Nothing happens when no folder has been opened or a single file was opened since.
            if(null != this._currentDirectory)
            {
                this.ShowMdList(this._currentDirectory);
            }
        }

        /// <summary>
        /// サイドバー表示メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cDisplay_Sidebar_Click(object sender, EventArgs e)
        {
            // The designer does not set CheckOnClick on this item, so the check state is flipped
            // by hand. SetSidebarVisible then applies and saves it.
            this.cDisplay_Sidebar.Checked = !this.cDisplay_Sidebar.Checked;
            this.SetSidebarVisible(this.cDisplay_Sidebar.Checked, true);
        }


        /// <summary>
        /// ステータスバー表示メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cDisplay_Statusbar_Click(object sender, EventArgs e)
        {
            this.cDisplay_Statusbar.Checked = !this.cDisplay_Statusbar.Checked;
            this.SetStatusbarVisible(this.cDisplay_Statusbar.Checked, true);
        }


        /// <summary>
        /// The zoom items stay disabled until the first page is shown, so these handlers only run
        /// with a page in the browser.
        /// </summary>
        private void cDisplay_Zoom_Plus_Click(object sender, EventArgs e)
        {
            this.cViewer.SetZoomPlus();
            this.cZoomRate.Text = string.Format(Constant.ZoomFormat, this.cViewer.ZoomRate);
        }


        private void cDisplay_Zoom_Minus_Click(object sender, EventArgs e)
        {
            this.cViewer.SetZoomMunus();
            this.cZoomRate.Text = string.Format(Constant.ZoomFormat, this.cViewer.ZoomRate);
        }


        private void cDisplay_Zoom_Reset_Click(object sender, EventArgs e)
        {
            this.cViewer.SetZoomReset();
            this.cZoomRate.Text = string.Format(Constant.ZoomFormat, this.cViewer.ZoomRate);
        }

        private void cTool_OpenEditor_Click(object sender, EventArgs e)
        {
            // The menu item is enabled only after a non-archive page was shown, so _currentMdFile
            // is set here. When the launch call reports success, the note is converted again at
            // its current scroll position.
            if (MyLibUtil.RunApplication(this._currentMdFile.FilePath, false))
            {
                // 現在表示しているものを再読み込みする
                this.cViewer.SaveScrollTop();
                this._currentMdFile.UpdateFileInfo();
                this.ConvertToHtml(this._currentMdFile);
            }
            else
            {
                this.ShowErrorDialog("関連付けられたアプリケーションが見つかりません");
            }
        }


        private void cTool_Setting_Click(object sender, EventArgs e)
        {
            Forms.AppSetting frm = new Forms.AppSetting();

            if (DialogResult.OK == frm.ShowDialog(this))
            {
                LogUtil.Debug("setting changed.");
                // Only the hidden-folder option is applied at once. The tree uses it the next time
                // it lists a folder.
                this.cMDFileTree.ShowHiddenFiles = AppSettingsData.GetInstance().ShowHiddenFolder;
            }
        }


        private void cTool_CSS_Click(object sender, EventArgs e)
        {
            Forms.CssGroup frm = new Forms.CssGroup();

            frm.ShowDialog();
            if (DialogResult.OK == frm.DialogResult)
            {
                // Disabling the combo box makes its SelectedIndexChanged handler return at once
                // while the list is rebuilt and reselected below.
                this.cCssGroupList.Enabled = false;

                // 現在の選択を確認
                int selectedId = this.cCssGroupList.GetSelectedKey();
                // A negative id means none. The group picked in the dialog wins; otherwise the
                // earlier selection is restored. For example, with 3 selected before and -1 from
                // the dialog, group 3 is selected again.
                int newId = frm.SelectedCssGroupId;

                // リストを更新
                this.PrepareCssList();

                // リストから選択を外す
                this.cCssGroupList.SelectedIndex = -1;

                // 新しい選択
                if( 0 <= newId )
                {
                    this.cCssGroupList.SelectedByKey(newId);
                }
                else if(0 <= selectedId)
                {
                    this.cCssGroupList.SelectedByKey(selectedId);
                }
                
                this.cCssGroupList.Enabled = true;

                // できれば不用な再生成はしたくないが、この後のStyleSheet生成のために
                // ここから更新をかける必要がある
                this.cCssGroupList_SelectedIndexChanged(this.cCssGroupList, null );
            }

            frm.Dispose();
        }


        /// <summary>
        /// cssアイテム選択時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cCssGroupList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selections made while InitializeForm fills and sets the list arrive before loading
            // has finished and are ignored.
            if (false == this._isLoad) return;

            if (!this.cCssGroupList.Enabled)
            {
                // グループ一覧を操作中はスキップ
                return;
            }

            using (CssGroupItemTable cssGroupItemTable = new CssGroupItemTable())
            {
                // リソースのCSSファイルをつくる
                List<string> cssList;
                MyLib.WF.Component.ToolStripComboBoxEx.ComboBoxItem cssGroupItem = (MyLib.WF.Component.ToolStripComboBoxEx.ComboBoxItem)this.cCssGroupList.SelectedItem;
                // With no group selected, an empty style list is used and the saved group id is
                // left as it is.
                if (null == cssGroupItem)
                {
                    // 空のリストを渡す
                    cssList = new List<string>();
                }
                else
                {
                    cssList = cssGroupItemTable.GetCssList(cssGroupItem.Key);

                    AppSettingsData appSettingsData = AppSettingsData.GetInstance();
                    appSettingsData.CurrentCssGroupId = cssGroupItem.Key;
                    appSettingsData.Save();
                }
                // The head is rebuilt before regeneration so the new page uses the chosen styles.
                this._fileManager.CreateHead(cssList);

                // Without a shown file, only the head changes; it is used by the next conversion.
                if (null != this._currentMdFile && null != this._currentCacheFile)
                {
                    // ファイルが選択済みであれば表示を更新する
                    this._fileManager.PrepareHTMLFileAsynch(this, this._currentMdFile, this._currentCacheFile, new FileManager.OnPreparedHTMLFile(OnPreparedHTMLFile));
                }
            }
        }


        private void cMDFileTreeMenu_Opening(object sender, CancelEventArgs e)
        {
            // Add is offered only on folder nodes and Delete only on file nodes. The click
            // handlers rely on this when they use the selected node.
            MDTreeNode node = (MDTreeNode)this.cMDFileTree.SelectedNode;
            if (null == node)
            {
                // ノードが選択されていないときはすべて無効
                this.cMDFileTreeMenu_Add.Enabled = false;
                this.cMDFileTreeMenu_Delete.Enabled = false;
            }
            else
            {
                this.cMDFileTreeMenu_Add.Enabled = !node.IsFile;
                this.cMDFileTreeMenu_Delete.Enabled = node.IsFile;
            }
        }


        private void cMDFileTreeMenu_Add_Click(object sender, EventArgs e)
        {
            // フォーム起動
            Forms.NewFileName frm = new Forms.NewFileName();
            if (DialogResult.OK == frm.ShowDialog())
            {
                // An empty name does nothing. The new path joins the node's folder and the name
                // with a backslash.
                if (0 < frm.FileName.Length)
                {
                    // とりあえず空のファイルを新規作成
                    MDTreeNode node = (MDTreeNode)this.cMDFileTree.SelectedNode;
                    FileOperator fo = new FileOperator(node.GetDirectoryOperator().FilePath + "\\" + frm.FileName);
                    if (fo.Exists())
                    {
                        this.ShowErrorDialog("既にファイルが存在します");
                    }
                    else
                    {
                        // Opening for writing and closing at once leaves an empty file, which is
                        // then added under the selected folder node.
                        fo.OpenForWrite();
                        fo.Close();

                        this.cMDFileTree.AddChild(fo.FilePath);
                    }
                }
            }
        }


        private void cMDFileTreeMenu_Delete_Click(object sender, EventArgs e)
        {
            MDTreeNode node = (MDTreeNode)this.cMDFileTree.SelectedNode;

            // The file is removed from disk before its node is removed from the tree.
            node.GetFileOperator().Delete();
            this.cMDFileTree.RemoveChild(node);
        }

        #endregion

        #region コールバック

        /// <summary>
        /// マークダウンファイル準備後の処理
        /// </summary>
        /// <param name="mdFile">処理対象のマークダウンファイル</param>
        /// <param name="cacheFile">キャッシュファイル</param>
        private void OnPreparedMDFile(bool result, FileOperator mdFile, FileOperator cacheFile)
        {
            if (false == result)
            {
                Console.WriteLine("fail to convert");
                // This callback may arrive on a worker thread, so the failure UI is marshalled
                // onto the form's thread when needed. SetWaitStyle(false) must run on this path,
                // or the form would stay disabled.
                if (this.InvokeRequired)
                {
                    this.Invoke((System.Windows.Forms.MethodInvoker)(() =>
                    {
                        this.SetWaitStyle(false);
                        this.ShowErrorDialog("fail to prepare md file");
                    }));
                }
                else
                {
                    this.SetWaitStyle(false);
                    this.ShowErrorDialog("fail to prepare md file");
                }
            }
            else
            {
                // The current files and the file whose name or path becomes the window title are
                // replaced only on success, so a failed conversion leaves Reload, Open Editor and
                // the title with the previous note.
                this._source = mdFile;
                this._currentMdFile = mdFile;
                this._currentCacheFile = cacheFile;

                // The chain continues to HTML generation, and the form stays in wait style until
                // OnPreparedHTMLFile runs.
                this._fileManager.PrepareHTMLFileAsynch(this, this._currentMdFile, this._currentCacheFile, new FileManager.OnPreparedHTMLFile(OnPreparedHTMLFile));
            }
        }


        /// <summary>
        /// HTMLファイル準備後の処理
        /// </summary>
        /// <param name="result">生成結果</param>
        /// <param name="htmlFile">生成されたHTMLファイル</param>
        private void OnPreparedHTMLFile(bool result, FileOperator htmlFile)
        {
            if (result)
            {
                // 終了時に削除する一時ファイルとして登録
                this._temporaryHtml.Add(htmlFile);

                // Archive content is titled by name only, while other files show the full path.
                if (this._isMMV)
                {
                    this.Text = this._source.Name;
                }
                else
                {
                    this.Text = this._source.FilePath;
                }

                // 他ファイル配置の可能性があるため
                this.cTool_OpenEditor.Enabled = !(this._isMMV);

                // The navigation below is started by the form, so the browser's next FileDrop is
                // ignored.
                this.cViewer.BlockFileDrop = true;

                // HTMLファイルを読み込み
                this.cViewer.Navigate(htmlFile.FilePath);

                this.cDisplay_Zoom_Plus.Enabled = true;
                this.cDisplay_Zoom_Minus.Enabled = true;
                this.cDisplay_Zoom_Reset.Enabled = true;
                // Every newly shown page starts at the default zoom. PerformClick runs the reset
                // handler, which also updates the zoom label.
                this.cDisplay_Zoom_Reset.PerformClick();

                this.SetWaitStyle(false);
                this.cFile_Print.Enabled = true;
                this.cFile_Preview.Enabled = true;
            }
            else
            {
                this.SetWaitStyle(false);
                this.ShowErrorDialog("fail to prepare html file");
            }

            this.cStatusMessage.Text = "";
        }


        /// <summary>
        /// マークダウンのフォルダ準備後の処理
        /// </summary>
        /// <param name="result">処理結果</param>
        /// <param name="directory">対象のフォルダ</param>
        public void OnPreparedDirectory(bool result, DirectoryOperator directory)
        {
            // A failed extraction only ends the wait state and shows no message.
            if (result)
            {
                this.ShowMdList(directory);
            }
            this.SetWaitStyle(false);
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// フォーム初期化
        /// <remarks>
        /// コントロールの作成などを行う
        /// デザイナで設定した値 を変更する場合にはコンストラクタでは作られていないことに注意
        /// </remarks>
        /// </summary>
        private void InitializeForm()
        {
            // 一時ディレクトリ
            if (Directory.Exists(PathInfo.AppDataDir))
            {
            }
            else
            {
                // The application data folder is created on first run.
                Directory.CreateDirectory(PathInfo.AppDataDir);
            }

            // ファイル操作管理
            this._fileManager = FileManager.GetInstance();

            // 印刷系メニュー
            cFile_Print.Enabled = false;
            // Print, preview, editor and zoom items stay off until OnPreparedHTMLFile shows the
            // first page.
            cFile_Preview.Enabled = false;
            this.cTool_OpenEditor.Enabled = false;

            // ズーム系
            this.cDisplay_Zoom_Plus.Enabled = false;
            this.cDisplay_Zoom_Minus.Enabled = false;
            this.cDisplay_Zoom_Reset.Enabled = false;

            // 最近表示したファイル一覧
            this.PrepareOpenRecentMenuItem();

            // CSS一覧
            this.PrepareCssList();

            // バージョン表示
            this.cAppVersion.Text = "ver." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

            AppSettingsData s = AppSettingsData.GetInstance();

            // サイドバー
            this.SetSidebarVisible(s.ShowSidebar, false);

            // ステータスバー
            this.SetStatusbarVisible(s.ShowStatusbar, false);

            // 設定の反映
            this.cCssGroupList.SelectedByKey(s.CurrentCssGroupId);

            this.cMDFileTree.ShowHiddenFiles = AppSettingsData.GetInstance().ShowHiddenFolder;

            // Set last, so the CSS handler works only once every control is ready.
            this._isLoad = true;
        }


        /// <summary>
        /// ファイルメニューの最近表示したファイル一覧を更新
        /// </summary>
        private void PrepareOpenRecentMenuItem()
        {
            RecentlyOpenData data = RecentlyOpenData.GetInstance();

            // With no history the submenu is only disabled, and its old items are kept.
            if (0 == data.Files.Count)
            {
                this.cFile_Recent.Enabled = false;
            }
            else
            {
                this.cFile_Recent.Enabled = true;
                this.cFile_Recent.DropDownItems.Clear();

                // 消えているファイルは削除
                List<string> remove_files = new List<string>();

                for (int i = 0; i < data.Files.Count; ++i)
                {
                    // 現在のメニュー項目は末尾に追加
                    ToolStripMenuItem subItem = new ToolStripMenuItem();
                    // Each item keeps its full path in Tag, which cFile_OpenRecent_Click reads
                    // back.
                    subItem.Click += cFile_OpenRecent_Click;

                    try
                    {
                        FileUtil info = FileUtil.Create(data.Files[i]);

                        subItem.Text = info.Name;
                        subItem.Tag = data.Files[i];
                        this.cFile_Recent.DropDownItems.Add(subItem);
                    }
                    catch (MyLib.UserException.FileNotFoundException ex)
                    {
                        // ファイルが見つからなかったら削除対象にする
                        LogUtil.Debug("file {0} not found", data.Files[i]);
                        remove_files.Add(data.Files[i]);
                        LogUtil.Critical(ex);
                    }
                }

                // 無効な履歴の削除
                if (0 < remove_files.Count)
                {
                    foreach (string file in remove_files)
                    {
                        data.Files.Remove(file);
                    }
                    data.Save();
                }
            }
        }


        /// <summary>
        /// CSSグループ一覧を更新
        /// </summary>
        private void PrepareCssList()
        {
            using(CssGroupTable cssGroupTable = new CssGroupTable())
            {
                // Clearing and refilling the list changes its selection; callers that need to
                // silence the handler disable the combo box first.
                this.cCssGroupList.Items.Clear();

                cssGroupTable.OpenDatabase();
                if (cssGroupTable.GetCssGroupList())
                {
                    while (cssGroupTable.Read())
                    {
                        this.cCssGroupList.AddItem(cssGroupTable.CssGroupId, cssGroupTable.CssGroupName);
                    }

                    // 初期状態はアイテムの先頭を選択状態にする
                    if (0 < this.cCssGroupList.Items.Count)
                    {
                        this.cCssGroupList.SelectedIndex = 0;
                    }
                }
                else
                {
                    // On failure the list stays empty, so the CSS handler sees no selection and
                    // uses no styles.
                    this.ShowErrorDialog("fail to get css group list");
                }
                cssGroupTable.Close();
            }
        }

        /// <summary>
        /// noteファイル一覧表示
        /// </summary>
        /// <param name="dir">対象ディレクトリ</param>
        private void ShowMdList(DirectoryOperator dir)
        {
            // 一番最初のnavigateの処理は抑制する
            this.cViewer.BlockFileDrop = true;

            // ブランクページを設定
            this.cViewer.Navigate("");

            // サイドバーを強制表示
            this.SetSidebarVisible(true, true);

            // カレントを更新
            this._currentDirectory = dir;

            this.cMDFileTree.ShowList(dir);
        }

        private void SetSidebarVisible(bool visible, bool save = true)
        {
            // save defaults to true. InitializeForm passes false when it applies values it has
            // just read.
            if (save)
            {
                AppSettingsData settings = AppSettingsData.GetInstance();
                settings.ShowSidebar = visible;
                settings.Save();
            }

            this.cDisplay_Sidebar.Checked = visible;
            this.cMDFileTree.Visible = visible;
        }


        private void SetStatusbarVisible(bool visible, bool save = true)
        {
            if (save)
            {
                AppSettingsData settings = AppSettingsData.GetInstance();
                settings.ShowStatusbar = visible;
                settings.Save();
            }

            this.cDisplay_Statusbar.Checked = visible;
            this.cStatus.Visible = visible;
        }


        /// <summary>
        /// マークダウンファイルをHTMLファイルに変換
        /// </summary>
        /// <param name="file">変換するマークダウンファイル</param>
        private void ConvertToHtml(FileOperator file)
        {
            // 操作中はプログレスバー動かしておいて
            // 編集不用などにしておく
            this.SetWaitStyle(true);

            // Open paths that clear the folder first get an emptied tree; selecting from the tree
            // keeps its list.
            if(null == this._currentDirectory)
            {
                this.cMDFileTree.Nodes.Clear();
            }

            // The result arrives in OnPreparedMDFile, which starts HTML generation on success.
            this._fileManager.PrepareMDFileAsynch(file, new FileManager.OnPreparedMDFile(OnPreparedMDFile));
        }


        private void ExtractMMV(FileOperator file)
        {
            // The flag is set before the asynchronous extraction, so the pages later built from
            // the extracted folder are titled and handled as archive content.
            this._isMMV = true;

            // 操作中はプログレスバー動かしておいて
            // 編集不用などにしておく
            this.SetWaitStyle(true);

            // The extracted folder is listed in OnPreparedDirectory. The wait state started here
            // ends there.
            this._fileManager.PrepareMMVFileAsynch(this, file, new FileManager.OnPreparedDirectory(this.OnPreparedDirectory));
        }


        /// <summary>
        /// マークダウンファイル操作中かどうかを設定
        /// </summary>
        /// <param name="wait">操作中だったらtrue</param>
        private void SetWaitStyle(bool wait)
        {
            this.cProgress.Visible = wait;
            if (wait)
            {
                this.cStatusMessage.Text = "proceeding...";
            }
            else
            {
                this.cStatusMessage.Text = "";
            }

            // マウスカーソルは砂時計
            if (wait)
            {
                Application.UseWaitCursor = true;
            }
            else
            {
                Application.UseWaitCursor = false;
            }

            // Disabling the whole form blocks input until a callback calls this with false. Every
            // path that starts waiting must end with that call.
            this.Enabled = !wait;
            // Pumps pending messages so the progress bar, message and wait cursor appear before
            // the long work starts.
            Application.DoEvents();
        }


        /// <summary>
        /// 最近表示したリストに追加
        /// </summary>
        /// <param name="file"></param>
        private void AddOpenRecent(string file)
        {
            RecentlyOpenData data = RecentlyOpenData.GetInstance();
            data.AddFile(file);
            data.Save();

            // The menu is rebuilt right after saving so it shows the new entry, and this rebuild
            // also removes paths that no longer exist.
            this.PrepareOpenRecentMenuItem();
        }

        #endregion
    }
}
