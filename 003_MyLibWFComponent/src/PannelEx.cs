/*
 * A Panel with nothing added; the container constructor also registers the new panel with the
 * given container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// Panel拡張
    /// </summary>
    public class PannelEx : Panel
    {
        public PannelEx()
        {
        }


        public PannelEx(IContainer container)
        {
            container.Add(this);
        }
    }
}
