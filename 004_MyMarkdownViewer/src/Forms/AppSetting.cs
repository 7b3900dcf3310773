/*
 * Lets the user view and change the stored application settings, and clear the cached-document and
 * unpacked-archive stores. On load, InitializeForm fills the three combo boxes with fixed integer
 * choices, selects the values held by the shared AppSettingsData instance, and enables each Delete
 * button only when its directory exists. OK copies the controls back into that same instance and
 * saves it. Cancel has no handler, so nothing is written. Each Delete button empties its database
 * table inside a transaction, removes its directory, then disables itself.
 */
using MyLib.Data;
using MyLib.File;
using MyLib.Util;
using MyLib.WF.Component;
using MyMarkdownViewer.Data;
using MyMarkdownViewer.Util;
using System;

namespace MyMarkdownViewer.Forms
{
    /// <summary>
    /// アプリケーション設定画面
    /// </summary>
    public class AppSetting : FormEx
    {
        /// <summary>
        /// Each combo box item uses the same integer as both key and display text, so
        /// GetSelectedKey hands back the count itself.
        /// </summary>
        private ComboBoxEx cMaxCacheCount;
        private LabelEx labelEx1;
        private ButtonEx cOK;
        private ButtonEx cCancel;
        private LabelEx labelEx2;
        private LabelEx labelEx3;
        private LabelEx labelEx4;
        private LabelEx labelEx5;
        private ComboBoxEx cMaxExpandCount;
        private ComboBoxEx cMaxRecentFilesCount;
        /// <summary>
        /// cCacheDelete clears the CacheDataTable rows and PathInfo.CacheDir, while cCacheExpand
        /// clears the ExpandDataTable rows and PathInfo.ExpandDir.
        /// </summary>
        private ButtonEx cCacheDelete;
        private ButtonEx cCacheExpand;
        private CheckBoxEx cShowHiddenFolder;
        private LabelEx labelEx6;
        private LabelEx labelEx7;
        private CheckBoxEx cHTMLEscape;

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AppSetting()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 画面ロード処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AppSetting_Load(object sender, EventArgs e)
        {
            this.InitializeForm();
        }

        /// <summary>
        /// 「OK」ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cOK_Click(object sender, EventArgs e)
        {
            // The designer gives cOK DialogResult.OK, so the form closes once this handler returns
            // and the save has already run by then.
            AppSettingsData data = AppSettingsData.GetInstance();
            data.MaxCacheCount = this.cMaxCacheCount.GetSelectedKey();
            data.MaxExpandCount = this.cMaxExpandCount.GetSelectedKey();
            data.MaxRecentFilesCount = this.cMaxRecentFilesCount.GetSelectedKey();
            data.ShowHiddenFolder = cShowHiddenFolder.Checked;
            data.HTMLEscape = cHTMLEscape.Checked;
            data.Save();
        }

        /// <summary>
        /// 「Delete」ボタン押下処理（キャッシュ）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cCacheDelete_Click(object sender, EventArgs e)
        {
            using (CacheDataTable table = new CacheDataTable())
            {
                try
                {
                    // The table is opened before the transaction begins, and every row is deleted
                    // and committed before the directory is touched.
                    table.OpenDatabase();
                    table.BeginTrans();
                    table.DeleteAll();
                    table.CommitTrans();
                    DirectoryOperator dir = new DirectoryOperator(PathInfo.CacheDir);
                    dir.Delete();
                }
                catch (Exception ex)
                {
                    // If any step throws, the exception is logged and RollbackTrans is called
                    // before the using block disposes the table, and the button stays enabled.
                    LogUtil.Critical(ex);
                    table.RollbackTrans();
                    return;
                }
            }

            // The button stays disabled until the form is loaded again, when InitializeForm checks
            // the directory once more.
            this.cCacheDelete.Enabled = false;
        }

        /// <summary>
        /// 「Delete」ボタン押下処理（一時ファイル）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cCacheExpand_Click(object sender, EventArgs e)
        {
            using (ExpandDataTable table = new ExpandDataTable())
            {
                // Follows the same steps as the cache delete, and handles a failure in the same way.
                try
                {
                    table.OpenDatabase();
                    table.BeginTrans();
                    table.DeleteAll();
                    table.CommitTrans();

                    DirectoryOperator dir = new DirectoryOperator(PathInfo.ExpandDir);
                    dir.Delete();
                }
                catch (Exception ex)
                {
                    LogUtil.Critical(ex);
                    table.RollbackTrans();
                    return;
                }
            }

            this.cCacheExpand.Enabled = false;
        }

        /// <summary>
        /// 画面初期化処理
        /// </summary>
        private void InitializeForm()
        {
            // Both cache limits share one list that includes 0, while the recent-files list starts
            // at 5. Items are added before any selection so SelectedByKey can find the stored
            // value.
            int[] counts = { 0, 10, 20, 30, 40, 50 };
            int[] recentCounts = { 5, 10, 15 };

            foreach(int count in counts)
            {
                this.cMaxCacheCount.AddItem(count, $"{count}");
                this.cMaxExpandCount.AddItem(count, $"{count}");
            }

            foreach (int count in recentCounts)
            {
                this.cMaxRecentFilesCount.AddItem(count, $"{count}");
            }

            AppSettingsData data = AppSettingsData.GetInstance();
            this.cMaxCacheCount.SelectedByKey(data.MaxCacheCount);
            this.cMaxExpandCount.SelectedByKey(data.MaxExpandCount);
            this.cMaxRecentFilesCount.SelectedByKey(data.MaxRecentFilesCount);
            this.cShowHiddenFolder.Checked = data.ShowHiddenFolder;
            this.cHTMLEscape.Checked = data.HTMLEscape;

            // A button is enabled only when its directory exists at load time, so there is nothing
            // to offer for deletion otherwise.
            this.cCacheDelete.Enabled = new DirectoryOperator(PathInfo.CacheDir).Exists();
            this.cCacheExpand.Enabled = new DirectoryOperator(PathInfo.ExpandDir).Exists();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppSetting));
            this.cMaxCacheCount = new MyLib.WF.Component.ComboBoxEx();
            this.labelEx1 = new MyLib.WF.Component.LabelEx(this.components);
            this.cOK = new MyLib.WF.Component.ButtonEx(this.components);
            this.cCancel = new MyLib.WF.Component.ButtonEx(this.components);
            this.labelEx2 = new MyLib.WF.Component.LabelEx(this.components);
            this.labelEx3 = new MyLib.WF.Component.LabelEx(this.components);
            this.labelEx4 = new MyLib.WF.Component.LabelEx(this.components);
            this.labelEx5 = new MyLib.WF.Component.LabelEx(this.components);
            this.cMaxExpandCount = new MyLib.WF.Component.ComboBoxEx();
            this.cMaxRecentFilesCount = new MyLib.WF.Component.ComboBoxEx();
            this.cCacheDelete = new MyLib.WF.Component.ButtonEx(this.components);
            this.cCacheExpand = new MyLib.WF.Component.ButtonEx(this.components);
            this.cShowHiddenFolder = new MyLib.WF.Component.CheckBoxEx(this.components);
            this.labelEx6 = new MyLib.WF.Component.LabelEx(this.components);
            this.labelEx7 = new MyLib.WF.Component.LabelEx(this.components);
            this.cHTMLEscape = new MyLib.WF.Component.CheckBoxEx(this.components);
            this.SuspendLayout();
            // 
            // cMaxCacheCount
            // 
            this.cMaxCacheCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cMaxCacheCount.FormattingEnabled = true;
            this.cMaxCacheCount.Location = new System.Drawing.Point(203, 45);
            this.cMaxCacheCount.Name = "cMaxCacheCount";
            this.cMaxCacheCount.Size = new System.Drawing.Size(121, 20);
            this.cMaxCacheCount.TabIndex = 2;
            // 
            // labelEx1
            // 
            this.labelEx1.AutoSize = true;
            this.labelEx1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelEx1.Location = new System.Drawing.Point(12, 20);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(48, 13);
            this.labelEx1.TabIndex = 0;
            this.labelEx1.Text = "Cache";
            // 
            // cOK
            // 
            this.cOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cOK.Location = new System.Drawing.Point(286, 253);
            this.cOK.Name = "cOK";
            this.cOK.Size = new System.Drawing.Size(75, 23);
            this.cOK.TabIndex = 8;
            this.cOK.Text = "OK";
            this.cOK.UseVisualStyleBackColor = true;
            this.cOK.Click += new System.EventHandler(this.cOK_Click);
            // 
            // cCancel
            // 
            this.cCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cCancel.Location = new System.Drawing.Point(367, 253);
            this.cCancel.Name = "cCancel";
            this.cCancel.Size = new System.Drawing.Size(75, 23);
            this.cCancel.TabIndex = 9;
            this.cCancel.Text = "Cancel";
            this.cCancel.UseVisualStyleBackColor = true;
            // 
            // labelEx2
            // 
            this.labelEx2.AutoSize = true;
            this.labelEx2.Location = new System.Drawing.Point(40, 45);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(117, 12);
            this.labelEx2.TabIndex = 1;
            this.labelEx2.Text = "Number of Markdown ";
            // 
            // labelEx3
            // 
            this.labelEx3.AutoSize = true;
            this.labelEx3.Location = new System.Drawing.Point(40, 79);
            this.labelEx3.Name = "labelEx3";
            this.labelEx3.Size = new System.Drawing.Size(135, 12);
            this.labelEx3.TabIndex = 3;
            this.labelEx3.Text = "Number of Archive(MMV)";
            // 
            // labelEx4
            // 
            this.labelEx4.AutoSize = true;
            this.labelEx4.Location = new System.Drawing.Point(40, 143);
            this.labelEx4.Name = "labelEx4";
            this.labelEx4.Size = new System.Drawing.Size(127, 12);
            this.labelEx4.TabIndex = 6;
            this.labelEx4.Text = "Number of Recent Files";
            // 
            // labelEx5
            // 
            this.labelEx5.AutoSize = true;
            this.labelEx5.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelEx5.Location = new System.Drawing.Point(12, 117);
            this.labelEx5.Name = "labelEx5";
            this.labelEx5.Size = new System.Drawing.Size(52, 13);
            this.labelEx5.TabIndex = 5;
            this.labelEx5.Text = "Others";
            // 
            // cMaxExpandCount
            // 
            this.cMaxExpandCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cMaxExpandCount.FormattingEnabled = true;
            this.cMaxExpandCount.Location = new System.Drawing.Point(203, 76);
            this.cMaxExpandCount.Name = "cMaxExpandCount";
            this.cMaxExpandCount.Size = new System.Drawing.Size(121, 20);
            this.cMaxExpandCount.TabIndex = 4;
            // 
            // cMaxRecentFilesCount
            // 
            this.cMaxRecentFilesCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cMaxRecentFilesCount.FormattingEnabled = true;
            this.cMaxRecentFilesCount.Location = new System.Drawing.Point(203, 140);
            this.cMaxRecentFilesCount.Name = "cMaxRecentFilesCount";
            this.cMaxRecentFilesCount.Size = new System.Drawing.Size(121, 20);
            this.cMaxRecentFilesCount.TabIndex = 7;
            // 
            // cCacheDelete
            // 
            this.cCacheDelete.Location = new System.Drawing.Point(348, 43);
            this.cCacheDelete.Name = "cCacheDelete";
            this.cCacheDelete.Size = new System.Drawing.Size(75, 23);
            this.cCacheDelete.TabIndex = 10;
            this.cCacheDelete.Text = "Delete";
            this.cCacheDelete.UseVisualStyleBackColor = true;
            this.cCacheDelete.Click += new System.EventHandler(this.cCacheDelete_Click);
            // 
            // cCacheExpand
            // 
            this.cCacheExpand.Location = new System.Drawing.Point(348, 76);
            this.cCacheExpand.Name = "cCacheExpand";
            this.cCacheExpand.Size = new System.Drawing.Size(75, 23);
            this.cCacheExpand.TabIndex = 11;
            this.cCacheExpand.Text = "Delete";
            this.cCacheExpand.UseVisualStyleBackColor = true;
            this.cCacheExpand.Click += new System.EventHandler(this.cCacheExpand_Click);
            // 
            // cShowHiddenFolder
            // 
            this.cShowHiddenFolder.AutoSize = true;
            this.cShowHiddenFolder.Location = new System.Drawing.Point(203, 184);
            this.cShowHiddenFolder.Name = "cShowHiddenFolder";
            this.cShowHiddenFolder.Size = new System.Drawing.Size(15, 14);
            this.cShowHiddenFolder.TabIndex = 12;
            this.cShowHiddenFolder.UseVisualStyleBackColor = true;
            // 
            // labelEx6
            // 
            this.labelEx6.AutoSize = true;
            this.labelEx6.Location = new System.Drawing.Point(40, 184);
            this.labelEx6.Name = "labelEx6";
            this.labelEx6.Size = new System.Drawing.Size(107, 12);
            this.labelEx6.TabIndex = 13;
            this.labelEx6.Text = "Show Hidden Folder";
            // 
            // labelEx7
            // 
            this.labelEx7.AutoSize = true;
            this.labelEx7.Location = new System.Drawing.Point(40, 218);
            this.labelEx7.Name = "labelEx7";
            this.labelEx7.Size = new System.Drawing.Size(76, 12);
            this.labelEx7.TabIndex = 15;
            this.labelEx7.Text = "HTML Escape";
            // 
            // cHTMLEscape
            // 
            this.cHTMLEscape.AutoSize = true;
            this.cHTMLEscape.Location = new System.Drawing.Point(203, 218);
            this.cHTMLEscape.Name = "cHTMLEscape";
            this.cHTMLEscape.Size = new System.Drawing.Size(15, 14);
            this.cHTMLEscape.TabIndex = 14;
            this.cHTMLEscape.UseVisualStyleBackColor = true;
            // 
            // AppSetting
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(454, 288);
            this.Controls.Add(this.labelEx7);
            this.Controls.Add(this.cHTMLEscape);
            this.Controls.Add(this.labelEx6);
            this.Controls.Add(this.cShowHiddenFolder);
            this.Controls.Add(this.cCacheExpand);
            this.Controls.Add(this.cCacheDelete);
            this.Controls.Add(this.cMaxRecentFilesCount);
            this.Controls.Add(this.cMaxExpandCount);
            this.Controls.Add(this.labelEx5);
            this.Controls.Add(this.labelEx4);
            this.Controls.Add(this.labelEx3);
            this.Controls.Add(this.labelEx2);
            this.Controls.Add(this.cCancel);
            this.Controls.Add(this.cOK);
            this.Controls.Add(this.labelEx1);
            this.Controls.Add(this.cMaxCacheCount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.AppSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
