/*
 * Shows a single shared modal wait dialog on a separate thread, so the calling thread can keep
 * working while it is open. ShowWaitDialog starts ShowWaitDialogProc through the delegate's
 * BeginInvoke; that method creates the instance if needed and runs ShowDialog there. When called
 * from another thread, the static close and message methods marshal onto the dialog's thread with
 * Invoke. All of these methods share the static field and check it through IsInvalid before each
 * use.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// WaitDialog
    /// </summary>
    public partial class WaitDialog : Form
    {
        /// <summary>
        /// Matches SetMessage's signature, so it can be passed to Control.Invoke along with the
        /// message.
        /// </summary>
        private delegate void Func(string val);

        /// <summary>
        /// volatile so the polling loop in ShowWaitDialog sees the instance assigned by the worker
        /// thread.
        /// </summary>
        private static volatile WaitDialog _waitDialog = null;


        /// <summary>
        /// constructor
        /// </summary>
        private WaitDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// WaitDialog を開く
        /// </summary>
        public static void ShowWaitDialog()
        {
            Action showWaitDialog = ShowWaitDialogProc;
            IAsyncResult result = showWaitDialog.BeginInvoke(null, null);
            // Busy-waits until the worker thread has assigned the instance and created its handle,
            // so a Close or SetMessage call right after this one reaches the shown dialog.
            while (true)
            {
                if (!IsInvalid() && _waitDialog.IsHandleCreated)
                {
                    break;
                }
            }
        }


        /// <summary>
        /// WaitDialog を閉じる
        /// </summary>
        public static void CloseWaitDialog()
        {
            if (IsInvalid())
            {
                return;
            }
            else if (_waitDialog.InvokeRequired)
            {
                // Reruns this method on the dialog's thread, where InvokeRequired is false and
                // Close runs.
                _waitDialog.Invoke(new Action(CloseWaitDialog));
            }
            else
            {
                _waitDialog.Close();
            }
        }


        /// <summary>
        /// WaitDialog のメッセージをセットする。
        /// </summary>
        public static void SetMessage(string message)
        {
            if (IsInvalid())
            {
                return;
            }
            else if (_waitDialog.InvokeRequired)
            {
                // The message is passed as Invoke's argument to the rerun of this method.
                _waitDialog.Invoke(new Func(SetMessage),message);
            }
            else
            {
                _waitDialog.cMessage.Text = message;
            }
        }


        /// <summary>
        /// シングルトンを取得
        /// </summary>
        public static WaitDialog GetInstance()
        {
            // Null until the first ShowWaitDialog has created the instance.
            return _waitDialog;
        }


        /// <summary>
        /// インスタンス生成
        /// </summary>
        private static void ShowWaitDialogProc()
        {
            if (IsInvalid())
            {
                _waitDialog = new WaitDialog();
            }
            // ShowDialog blocks this worker thread and runs its message loop until the dialog is
            // closed.
            _waitDialog.ShowDialog();
        }

        
        /// <summary>
        /// インスタンスが無効か
        /// </summary>
        private static bool IsInvalid()
        {
            bool ret = false;
            if (null == _waitDialog || _waitDialog.IsDisposed)
            {
                ret = true;
            }
            return ret;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
