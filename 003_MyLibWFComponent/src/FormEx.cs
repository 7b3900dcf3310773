/*
 * Turns file drags onto the form into two events that carry the dragged paths. The constructors
 * hook the form's DragEnter and DragDrop. On DragEnter the FilesDragEnter subscriber gets the file
 * list, and its return value decides whether the copy effect is allowed; on DragDrop the list goes
 * to FilesDragDrop. Both handlers act only when the drag carries DataFormats.FileDrop data, and
 * WinForms raises these events only while AllowDrop is true. The form also offers protected
 * helpers that show confirm, error and information message boxes over itself.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// Form拡張
    /// </summary>
    public class FormEx : Form
    {
        /// <summary>
        /// ﾌｧｲﾙのﾄﾞﾗｯｸﾞﾌｪｲｽﾞ
        /// </summary>
        public delegate bool FilesDragEnterEventHandler(object sender, DragEventArgsEx args);

        /// <summary>
        /// ﾌｧｲﾙのﾄﾞﾗｯｸﾞﾄﾞﾛｯﾌﾟ
        /// </summary>
        public delegate void FilesDragDropEventHandler(object sender, DragEventArgsEx args);


        /// <summary>
        /// ﾌｧｲﾙのﾄﾞﾗｯｸﾞ通知
        /// </summary>
        public event FilesDragEnterEventHandler FilesDragEnter;


        /// <summary>
        /// ﾌｧｲﾙのﾄﾞﾗｯｸﾞﾄﾞﾛｯﾌﾟ通知
        /// </summary>
        public event FilesDragDropEventHandler FilesDragDrop;


        private IContainer components = null;


        public FormEx()
        {
            InitializeComponent();
            initialize();
        }


        /// <summary>
        /// Adding the form to the container lets the container dispose it along with its other
        /// components.
        /// </summary>
        public FormEx(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            initialize();
        }


        /// <summary>
        /// ﾄﾞﾗｯｸﾞ&ﾄﾞﾛｯﾌﾟのﾄﾞﾗｯｸﾞ
        /// </summary>
        private void FormEx_DragEnter(object sender, DragEventArgs e)
        {
            // None is the default, so a drag without files, or one with no subscriber, shows the
            // no-drop cursor.
            DragDropEffects filter = DragDropEffects.None;
            DragEventArgsEx args = DragEventArgsEx.factory(e);
            if ((null != FilesDragEnter) &&
                e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (null != FilesDragEnter)
                {
                    setFileList(e, args);
                    // The subscriber returns true to accept the files; false keeps the effect at
                    // None.
                    if (FilesDragEnter(sender, args))
                    {
                        filter = DragDropEffects.Copy;
                    }
                }

            }
            // With None, WinForms does not raise DragDrop for this drag, so FilesDragDrop runs
            // only for drags that FilesDragEnter accepted.
            e.Effect = filter;
        }


        /// <summary>
        /// ドラッグ&ドロップのドロップ
        /// </summary>
        private void FormEx_DragDrop(object sender, DragEventArgs e)
        {
            DragEventArgsEx args = DragEventArgsEx.factory(e);
            // FilesDragDrop is raised only when FilesDragEnter also has a subscriber, as checked
            // here.
            if ((null != FilesDragEnter) &&
                e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (null != FilesDragDrop)
                {
                    setFileList(e, args);
                    FilesDragDrop(sender, args);
                }
            }
        }


        /// <summary>
        /// 確認ﾀﾞｲｱﾛｸﾞ
        /// </summary>
        /// <returns>YESならTrue</returns>
        protected bool ShowConfirmDialog(string text)
        {
            bool ret = false;
            DialogResult result = MessageBox.Show(
                 this, text, "confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Only Yes gives true; No and closing the box give false.
            if (DialogResult.Yes == result)
            {
                ret = true;
            }
            return ret;
        }


        /// <summary>
        /// エラーダイアログ
        /// </summary>
        protected void ShowErrorDialog(string text)
        {
            MessageBox.Show(this, text, "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }


        /// <summary>
        /// ガイドダイアログ
        /// </summary>
        protected void ShowGuideDialog(string text)
        {
            MessageBox.Show(this, text, "information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        /// <summary>
        /// Called by both constructors after InitializeComponent, so every instance gets the drag
        /// handlers.
        /// </summary>
        private void initialize()
        {
            this.DragEnter += new DragEventHandler(FormEx_DragEnter);
            this.DragDrop += new DragEventHandler(FormEx_DragDrop);
        }


        private void setFileList(DragEventArgs e, DragEventArgsEx args)
        {
            // With autoConvert false, FileDrop data comes back as the string array of full paths
            // of the dragged files.
            args.Files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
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
