/*
 * Copies a DragEventArgs's data, key state, position and effects into a subclass that also carries
 * a settable file list, which neither the constructor nor factory fills, so it starts null.
 */
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// ドラッグ&amp;ドロップ引数拡張
    /// </summary>
    public class DragEventArgsEx : DragEventArgs
    {
        /// <summary>
        /// ドロップされたファイルのパス
        /// </summary>
        public string[] Files { get; set; }


        public DragEventArgsEx(DragEventArgs e)
            : base(e.Data, e.KeyState, e.X, e.Y, e.AllowedEffect, e.Effect)
        {
        }


        /// <summary>
        /// DragEventArgsから生成する
        /// </summary>
        public static DragEventArgsEx factory(DragEventArgs e)
        {
            return new DragEventArgsEx(e);
        }
    }
}
