/*
 * A Label with nothing added; the container constructor also registers the new label with the
 * given container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// Label拡張
    /// </summary>
    public class LabelEx : Label
    {
        public LabelEx()
        {
        }


        public LabelEx(IContainer container)
        {
            container.Add(this);
        }
    }
}
