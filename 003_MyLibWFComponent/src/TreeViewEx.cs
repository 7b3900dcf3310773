using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// TreeView拡張
    /// </summary>
    public class TreeViewEx : TreeView
    {
    }
}
