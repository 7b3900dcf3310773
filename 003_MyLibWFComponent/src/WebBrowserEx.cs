/*
 * Extends the WinForms browser control with navigation events, stepped zoom and scroll restore.
 * Each navigation is offered to a subscriber first: http and https URLs go to HttpLinkClick, any
 * other URL goes to FileDrop as a local path, and a true return cancels the navigation. Zoom holds
 * an index into ZoomStyle.Rate and is applied as a CSS zoom style on the page body. SaveScrollTop
 * records the page's scroll offset, and the next DocumentCompleted puts it back once, so it is
 * called before a reload.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// WebBrowser拡張
    /// </summary>
    public class WebBrowserEx : WebBrowser
    {
        /// <summary>
        /// ズーム設定
        /// </summary>
        private static class ZoomStyle
        {
            /// <summary>
            /// フォーマット
            /// </summary>
            public const string Format = "zoom:{0}%";

            /// <summary>
            /// デフォルトインデックス
            /// </summary>
            public const int Default = 7;

            /// <summary>
            /// ズーム設定値
            /// </summary>
            public readonly static int[] Rate = new int[] 
            { 25,33,50,67,75,80,90,100,110,125,150,175,200,250,300,400,500 };
        }

        /// <summary>
        /// ファイルドロップ通知
        /// </summary>
        /// <returns>trueで対応済み扱いになる</returns>
        public delegate bool FilesDropEventHandler(object sender, string file);


        /// <summary>
        /// リンククリック通知
        /// </summary>
        /// <returns>trueでキャンセル扱いになる</returns>
        public delegate bool HttpLinkClickEventHandler(object sender, string url);


        /// <summary>
        /// ファイルドロップ通知
        /// </summary>
        public event FilesDropEventHandler FileDrop;


        /// <summary>
        /// リンククリック通知
        /// </summary>
        public event HttpLinkClickEventHandler HttpLinkClick;


        /// <summary>
        /// ファイルドロップ動作を禁止する
        /// </summary>
        public bool BlockFileDrop { get; set; }


        /// <summary>
        /// 表示の拡大
        /// </summary>
        public int Zoom { get; private set; }


        /// <summary>
        /// 拡大サイズ
        /// </summary>
        public int ZoomRate { get { return ZoomStyle.Rate[Zoom]; } }


        /// <summary>
        /// -1 means no saved position; SaveScrollTop sets it and DocumentCompleted consumes it.
        /// </summary>
        private int _scrollTop = -1;


        private System.ComponentModel.IContainer components = null;


        public WebBrowserEx()
        {
            InitializeComponent();
            Initialize();
        }


        public WebBrowserEx(IContainer container)
        {
            // The container disposes the control along with its other components.
            container.Add(this);
            InitializeComponent();
            Initialize();
        }


        public void WebBrowserEx_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // The prefix test matches both http and https.
            if (e.Url.AbsoluteUri.StartsWith("http"))
            {
                if((null != HttpLinkClick) &&
                  HttpLinkClick(this, e.Url.AbsoluteUri))
                {
                    // With no subscriber, or a false return, the browser navigates normally.
                    e.Cancel = true;
                }
            }
            else
            {
                // Any non-http URL reaches FileDrop as LocalPath, which for a file URL is the file
                // system path.
                if ((null != FileDrop) &&
                   FileDrop(this, e.Url.LocalPath))
                {
                    e.Cancel = true;
                }
            }
        }


        public void WebBrowserEx_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Only a positive offset is restored; 0 is the top, where a fresh page starts anyway.
            if(0 < _scrollTop)
            {
                Document.GetElementsByTagName("HTML")[0].ScrollTop = _scrollTop;
                // Reset so the position is restored once, not on every later page load.
                _scrollTop = -1;
            }
        }


        /// <summary>
        /// ズーム設定をリセットする
        /// </summary>
        public void SetZoomReset()
        {
            SetZoom(ZoomStyle.Default);
        }


        /// <summary>
        /// 表示を拡大する
        /// </summary>
        public void SetZoomPlus()
        {
            // The value is not clamped here; SetZoom clamps it.
            SetZoom(this.Zoom + 1);
        }


        /// <summary>
        /// 表示を縮小する
        /// </summary>
        public void SetZoomMunus()
        {
            // At index 0 the result -1 is clamped back to 0 by SetZoom.
            SetZoom(this.Zoom - 1);
        }


        /// <summary>
        /// スクロール位置を保存する
        /// </summary>
        public void SaveScrollTop()
        {
            try
            {
                // Element 0 of the HTML tags is the root element, whose ScrollTop is the page
                // offset; with no loaded document this throws, and the catch marks no saved
                // position.
                _scrollTop = Document.GetElementsByTagName("HTML")[0].ScrollTop;
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                _scrollTop = -1;
            }
        }


        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            // Index 7 selects 100 in ZoomStyle.Rate, so the control starts at 100%.
            this.Zoom = ZoomStyle.Default;
            this.Navigating += new WebBrowserNavigatingEventHandler(WebBrowserEx_Navigating);
            this.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(WebBrowserEx_DocumentCompleted);
        }


        /// <summary>
        /// ズームを設定する
        /// </summary>
        private void SetZoom(int zoom)
        {
            // Clamps into the table: from index 16 (500%), a step up gives 17, which is set back
            // to 16.
            this.Zoom = zoom;
            if (Zoom < 0)
            {
                Zoom = 0;
            }
            else if (ZoomStyle.Rate.Length <= Zoom)
            {
                Zoom = ZoomStyle.Rate.Length - 1;
            }
            // The index is still stored, so a later zoom call steps from it.
            if (null == Document)
            {//表示直後ではzoomをセットしない。
                return;
            }
            try
            {
                // For index 10 this writes "zoom:150%"; a missing body throws, and the catch
                // leaves the stored index changed but the page unchanged.
                Document.Body.Style = string.Format(ZoomStyle.Format, ZoomStyle.Rate[Zoom]);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        protected override void Dispose(bool disposing)
        {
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
    }
}
