/*
 * A MenuStrip with nothing added; the container constructor also registers the new menu strip with
 * the given container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MyLib.WF.Component
{
    /// <summary>
    /// MenuStrip拡張
    /// </summary>
    public class MenuStripEx : MenuStrip
    {
        public MenuStripEx()
        {
        }


        public MenuStripEx(IContainer container)
        {
            container.Add(this);
        }
    }
}
