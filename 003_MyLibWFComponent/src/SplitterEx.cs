/*
 * A Splitter with nothing added; the container constructor also registers the new splitter with
 * the given container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// Splitter拡張
    /// </summary>
    public class SplitterEx : Splitter
    {
        public SplitterEx()
        {
        }


        public SplitterEx(IContainer container)
        {
            container.Add(this);
        }
    }
}
