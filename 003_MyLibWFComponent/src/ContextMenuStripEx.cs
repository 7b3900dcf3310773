using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// ContextMenuStrip拡張
    /// </summary>
    public class ContextMenuStripEx : ContextMenuStrip
    {
    }
}
