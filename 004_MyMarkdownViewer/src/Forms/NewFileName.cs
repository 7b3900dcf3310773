/*
 * Asks the user for a new Markdown file's name and exposes it through FileName. The caller reads
 * FileName after the dialog closes. OK stores the entered text with ".md" appended when it is
 * missing. Cancel, whether clicked or triggered by Escape through CancelButton, sets FileName to
 * an empty string.
 */
using MyLib.WF.Component;
using System;

namespace MyMarkdownViewer.Forms
{
    /// <summary>
    /// 新規：ファイル名
    /// </summary>
    public class NewFileName : FormEx
    {
        private ButtonEx cCancel;
        private ButtonEx cOK;
        private TextBoxEx cFileName;

        /// <summary>
        /// ファイル名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NewFileName()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewFileName_Shown(object sender, EventArgs e)
        {
            // Focus is set in Shown rather than Load because the text box only accepts focus once
            // the form is visible.
            cFileName.Focus();
        }

        /// <summary>
        /// 「OK」ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cOK_Click(object sender, EventArgs e)
        {
            FileName = cFileName.Text;
            // The check is case-sensitive, so "notes" becomes "notes.md", "notes.md" stays
            // unchanged, and "notes.MD" becomes "notes.MD.md". An empty box yields ".md".
            if(!FileName.EndsWith(".md"))
            {
                FileName += ".md";
            }
        }

        /// <summary>
        /// 「Cancel」ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cCancel_Click(object sender, EventArgs e)
        {
            // Closing the form from the title bar runs neither handler, so FileName keeps whatever
            // it held before, which is null if it was never set.
            FileName = "";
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewFileName));
            this.cCancel = new MyLib.WF.Component.ButtonEx(this.components);
            this.cOK = new MyLib.WF.Component.ButtonEx(this.components);
            this.cFileName = new MyLib.WF.Component.TextBoxEx(this.components);
            this.SuspendLayout();
            // 
            // cCancel
            // 
            this.cCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cCancel.Location = new System.Drawing.Point(165, 58);
            this.cCancel.Name = "cCancel";
            this.cCancel.Size = new System.Drawing.Size(75, 23);
            this.cCancel.TabIndex = 11;
            this.cCancel.Text = "Cancel";
            this.cCancel.UseVisualStyleBackColor = true;
            this.cCancel.Click += new System.EventHandler(this.cCancel_Click);
            // 
            // cOK
            // 
            this.cOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cOK.Location = new System.Drawing.Point(84, 58);
            this.cOK.Name = "cOK";
            this.cOK.Size = new System.Drawing.Size(75, 23);
            this.cOK.TabIndex = 10;
            this.cOK.Text = "OK";
            this.cOK.UseVisualStyleBackColor = true;
            this.cOK.Click += new System.EventHandler(this.cOK_Click);
            // 
            // cFileName
            // 
            this.cFileName.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cFileName.Location = new System.Drawing.Point(9, 12);
            this.cFileName.Name = "cFileName";
            this.cFileName.Size = new System.Drawing.Size(232, 23);
            this.cFileName.TabIndex = 12;
            // 
            // NewFileName
            // 
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.cCancel;
            this.ClientSize = new System.Drawing.Size(253, 90);
            this.Controls.Add(this.cFileName);
            this.Controls.Add(this.cCancel);
            this.Controls.Add(this.cOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewFileName";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "タイトルを指定";
            this.Shown += new System.EventHandler(this.NewFileName_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
